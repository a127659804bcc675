using System.Runtime.InteropServices;

namespace ILNR
{
    /// <summary>
    /// The Win32 CHARFORMAT structure that EM_GETCHARFORMAT fills in (build A's name); uqop.Iqo2
    /// reads the effects, height, colour and face name of one character through it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct vLNC
    {
        /// <summary>cbSize: the structure's own byte size, set before the query.</summary>
        public int gLN6;
        /// <summary>dwMask: which of the fields below the control fills in.</summary>
        public int wLN5;
        /// <summary>dwEffects: bit 1 bold, 2 italic, 4 underline.</summary>
        public int YLN4;
        /// <summary>yHeight, in twentieths of a point.</summary>
        public int BLN8;
        public int yOffset;
        /// <summary>crTextColor: red, green and blue in the low three bytes.</summary>
        public int rLN2;
        public byte bCharSet;
        public byte bPitchAndFamily;
        /// <summary>szFaceName.</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lLcx;
    }
}
