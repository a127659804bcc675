using System;
using System.Linq;
using Quaratia.Platform;

namespace pyHf
{
    /// <summary>
    /// Build A's font mapping of the prototype settings (D1Fz.b1Fp.f192): ties a font name to a
    /// family and, optionally, to one typeface given by weight, style and stretch. Build C holds the
    /// same class as GYk.SYN, the readable twin is Functions.Style.Fonts.ProtoFontMapping.
    /// </summary>
    public class hyHQ : wORE.RORG
    {
        /// <summary>New mappings start with empty strings, so the empty checks skip those parts.</summary>
        public hyHQ(cOam.GOad owner, string name) : base(owner)
        {
            Font = name;
            FontFamily = "";
            TypefaceName = "";
            FontStyle = "";
            FontWeight = "";
        }

        /// <summary>The stored-object factory (UyyK.Pyyu) creates it by id.</summary>
        public hyHQ(cOam.GOad owner, Guid id) : base(owner, id)
        {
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
        /// The mapping of the prototype settings for the typeface's family: the first one whose
        /// typeface matches weight, stretch and style, else the first one without a typeface, else
        /// null. -1 and None mean "take it from the typeface".
        /// </summary>
        public static hyHQ MyHv(object settings, eAhI.tAhV typeface, int typefaceWeight = -1, AxFontStyle typefaceStyle = AxFontStyle.None)
        {
            if (settings == null)
                return null;
            if (typefaceWeight == -1)
                typefaceWeight = typeface.Weight;
            if (typefaceStyle == AxFontStyle.None)
                typefaceStyle = typeface.Style;
            hyHQ fallback = null;
            foreach (hyHQ mapping in ((D1Fz.b1Fp)settings).f192().Where(m => m.Font == typeface.Family))
            {
                if (mapping.UseTypeface && mapping.TypefaceWeight == typefaceWeight && mapping.TypefaceStretch == typeface.Stretch && mapping.TypefaceStyle == typefaceStyle)
                    return mapping;
                if (!mapping.UseTypeface && fallback == null)
                    fallback = mapping;
            }
            return fallback;
        }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }
    }
}
