namespace txLv
{
    public static partial class FxL2
    {
        /// <summary>Enumerates values which specify the currently selected fill style for a graphics device context.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1028:EnumStorageShouldBeInt32", 
            Justification = "To preserve compatibility with WinGDI.h, use uint instead of int.")]
        public enum BrushStyle : uint
        {
            /// <summary><para>Specifies a solid brush style.</para></summary>
            BS_SOLID = 0,
    
            /// <summary><para>Specifies a transparent brush style.</para></summary>
            BS_HOLLOW = 1,
    
            /// <summary><para>Specifies a transparent brush style.</para></summary>
            BS_NULL = 1,
    
            /// <summary><para>Specifies a hatched brush style.</para></summary>
            BS_HATCHED = 2,
    
            /// <summary><para>Specifies a pattern brush-style.</para></summary>
            BS_PATTERN = 3,
    
            /// <summary><para>Specifies an indexed brush-style.</para></summary>
            BS_INDEXED = 4,
    
            /// <summary><para>Specifies a DIB pattern brush-style.</para></summary>
            BS_DIBPATTERN = 5,
    
            /// <summary><para>Specifies a DIB pattern brush-style with a packed bitmap information structure instead of a BITMAPINFO.</para></summary>
            BS_DIBPATTERNPT = 6,
    
            /// <summary><para>Specifies a pattern brush-style.</para></summary>
            BS_PATTERN8X8 = 7,
    
            /// <summary><para>Specifies a device-independent-bitmap (DIB) brush-style.</para></summary>
            BS_DIBPATTERN8X8 = 8,
    
            /// <summary><para>Specifies a monochrome brush-style.</para></summary>
            BS_MONOPATTERN = 9
        }

        /// <summary>Defines values for use with CreateHatchBrush.</summary>
        public enum HatchStyle 
            : int
        {
            /// <summary><para>Specifies a horizontal hatch i.e. ---.</para></summary>
            HS_HORIZONTAL = 0, 
            /// <summary><para>Specifies a vertical hatch i.e. | | | |.</para></summary>
            HS_VERTICAL, 
            /// <summary><para>Specifies a forward diagonal hatch i.e. \ \ \ \.</para></summary>
            HS_FDIAGONAL, 
            /// <summary><para>Specifies a backward diagonal hatch i.e. / / / /.</para></summary>
            HS_BDIAGONAL, 
            /// <summary><para>Specifies a cross hatch i.e. +++++.</para></summary>
            HS_CROSS, 
            /// <summary><para>Specifies a diagonal cross hatch i.e. xxxxx.</para></summary>
            HS_DIAGCROSS
        }
    }
}
