using System.Runtime.InteropServices;

namespace XrpW
{
    /// <summary>
    /// The rich edit CHARFORMAT structure that EM_GETCHARFORMAT fills in (Unicode face name).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct wrp2
    {
        // cbSize: the size of this structure in bytes.
        public int YI0C;
        // dwMask: which of the fields below are valid (CFM_*).
        public int HI0t;
        // dwEffects: CFE_BOLD 1, CFE_ITALIC 2, CFE_UNDERLINE 4 ...
        public int dI0z;
        // yHeight in twips.
        public int jICr;
        // yOffset: the baseline offset in twips.
        public int yOffset;
        // crTextColor: a COLORREF (red in the low byte).
        public int dIC7;
        public byte bCharSet;
        public byte bPitchAndFamily;
        // szFaceName: the font family name.
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string fIC2;
    }
}
