using System.Linq;
using Quaratia.Platform;

namespace GYk
{
    /// <summary>
    /// A font mapping of a publish: ties a font name to a family and, optionally, to one typeface
    /// given by weight, style and stretch (the readable twin is ProtoFontMapping).
    /// </summary>
    public class SYN : pxsC.gxsT
    {
        /// <summary>New mappings start with empty strings, so the empty checks skip those parts.</summary>
        public SYN(gzw.qzn owner, string name) : base(owner)
        {
            Font = name;
            FontFamily = "";
            TypefaceName = "";
            FontStyle = "";
            FontWeight = "";
        }

        public override string TypeName
        {
            get { return "FontMapping"; }
        }

        public string Font { get; set; }

        public string FontFamily { get; set; }

        public bool UseTypeface { get; set; }

        public string TypefaceName { get; set; }

        public int TypefaceWeight { get; set; }

        public AxFontStyle TypefaceStyle { get; set; }

        public int TypefaceStretch { get; set; }

        public string FontWeight { get; set; }

        public string FontStyle { get; set; }

        /// <summary>
        /// The mapping of the publish settings for the typeface's family: the first one whose
        /// typeface matches weight, stretch and style, else the first one without a typeface, else
        /// null. -1 and None mean "take it from the typeface".
        /// </summary>
        public static SYN W0Kr(object settings, xxAk.dxAN typeface, int typefaceWeight = -1, AxFontStyle typefaceStyle = AxFontStyle.None)
        {
            if (settings == null)
                return null;
            if (typefaceWeight == -1)
                typefaceWeight = typeface.Weight;
            if (typefaceStyle == AxFontStyle.None)
                typefaceStyle = typeface.Style;
            SYN fallback = null;
            foreach (SYN mapping in ((qca.fcu)settings).o0rv().Where(m => m.Font == typeface.Family))
            {
                if (mapping.UseTypeface && mapping.TypefaceWeight == typefaceWeight && mapping.TypefaceStretch == typeface.Stretch && mapping.TypefaceStyle == typefaceStyle)
                    return mapping;
                if (!mapping.UseTypeface && fallback == null)
                    fallback = mapping;
            }
            return fallback;
        }
    }
}
