/*
 * Writes one rich-text object's styling and text to an output. Each WriteRichText call starts
 * fresh css and textStyles holders and gives the object a new id from a running counter. It fills
 * both holders through the same id, then passes the bounding rectangle, the built css string and
 * the text-style result to the output. GetClassNames and GetStyleName turn the object's style ids
 * into names through the dictionary given to the constructor.
 */
namespace Quaratia.DocumentModel.Utility
{
    using Quaratia.DocumentModel.Objects;
    using Ecx;
    using HxxX;
    using IVT;
    using Nxuv;
    using OBh;
    using OBk;
    using wxDc;
    using YJv;
    using System;
    using System.Collections.Generic;

    public class RichTextStyleWriter
    {
        private string currentId;
        /// <summary>
        /// Only NextId changes this, with a post-increment, so ids from one writer never repeat
        /// across calls.
        /// </summary>
        private int idCounter;
        private dBc css;
        private HBN textStyles;
        internal string containerId;
        private readonly Dictionary<Guid, string> styleNames;

        public RichTextStyleWriter(string containerId, Dictionary<Guid, string> styleNames)
        {
            this.idCounter = 0;
            this.containerId = containerId;
            this.styleNames = styleNames;
        }

        public void NextId()
        {
            // Post-increment: with idCounter at 0 this formats 0 and leaves the counter at 1.
            this.currentId = string.Format(wxDc.FxDB.bJku(295988), this.idCounter++);
        }

        public void WriteRichText(RichTextObject textObject, vxu2 output)
        {
            // New holders on every call keep styles from an earlier object out of this one.
            this.css = new dBc();
            this.textStyles = new HBN();
            var bounds = textObject.BoundingRect;
            // The difference between the object's Rect and the bounding rectangle's Location,
            // handed to v02H so the text is placed relative to the bounds.
            var offset = textObject.Rect - bounds.Location;
            // Must come before O022 and GetClassNames, which both read currentId.
            this.NextId();
            this.textStyles.O022(this.currentId, textObject, true);
            this.css.M0NB(true);
            this.css.b0Na(HVG.tTxS(new string[] { wxDc.FxDB.bJku(254482), wxDc.FxDB.bJku(254482), Rcs.a0n1, wxDc.FxDB.bJku(264866) }));
            this.css.b0Na(wxDc.FxDB.bJku(296000) + Rcs.i0nI);
            this.css.b0Na(HVG.tTxS(new string[] { wxDc.FxDB.bJku(254482), wxDc.FxDB.bJku(254482), this.containerId, wxDc.FxDB.bJku(264904) }));
            this.css.e0NJ();
            this.css.A0N4();
            // GetClassNames runs after O022 has filled textStyles, so its E0fI check sees this
            // object's styles.
            this.css.p0cz(this.currentId, this.GetClassNames(textObject), null, null, true, null, false, null);
            Rcs.y0Sr(textObject, this.currentId, this.css, this.textStyles);
            this.css.h0Nw();
            this.css.D0NO();
            this.textStyles.v02H(this.currentId, offset, textObject);
            output.dWOL(bounds, this.css.B0N7().ToString());
            output.RWOz(this.textStyles.u0fk());
        }

        /// <summary>
        /// Example: an object that is not contained, with default style named "a", a base style
        /// named "b", and E0fI true, yields "a", "b" and currentId joined by the separator. A
        /// contained object yields at most currentId.
        /// </summary>
        private string GetClassNames(oJ2 textObject)
        {
            List<string> classNames = new List<string>();
            if (!textObject.IsContained)
            {
                classNames.Add(this.GetStyleName(textObject.DefaultStyle));
                // A direct cast, so a base style of any other type throws here; a null base style
                // is skipped.
                lxxp style = (lxxp)textObject.MyStyle.BaseStyle;
                if (style != null)
                {
                    classNames.Add(this.GetStyleName(style));
                }
            }
            if (this.textStyles.E0fI())
            {
                classNames.Add(this.currentId);
            }
            return string.Join(wxDc.FxDB.bJku(3272), classNames);
        }

        /// <summary>
        /// An id missing from styleNames gives an empty string, which GetClassNames still adds to
        /// its list.
        /// </summary>
        public string GetStyleName(lxxp style)
        {
            if (this.styleNames.ContainsKey(style.Id))
            {
                return this.styleNames[style.Id];
            }
            return "";
        }
    }
}
