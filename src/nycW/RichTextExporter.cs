/*
 * Turns one rich-text object into markup and style rules and hands both to an fM1T document. Each
 * WriteRichText call starts a new builder and style collector, takes a new style id from a counter
 * kept by the exporter, writes header metadata and the object's content, and then passes the
 * markup and the collected styles to the document. Class names come from the object's styles,
 * mapped through the dictionary given at construction.
 */
using System;
using System.Collections.Generic;
using eI6b;
using oM1j;
using pA5n = global::Geometry.Rect;
using UO8i;
using wySi;
using Sy0I;
using zyup;

namespace nycW
{
    public class RichTextExporter
    {
        public RichTextExporter(string metadataText, Dictionary<Guid, string> styleNameMap)
        {
            styleCounter = 0;
            metadata = metadataText;
            styleNames = styleNameMap;
        }

        /// <summary>
        /// The post-increment yields cs0, cs1, cs2 and so on, so ids are distinct within one
        /// exporter instance.
        /// </summary>
        public void NextStyleId()
        {
            currentStyleId = string.Format("cs{0}", styleCounter++);
        }

        public void WriteRichText(Quaratia.DocumentModel.Objects.RichTextObject richText, fM1T document)
        {
            builder = new sySb();
            styleCollector = new Fy0V();
            pA5n bounds = richText.BoundingRect;
            // This offset of the object's rect from its bounding rect's location is passed to the
            // collector after the content is written.
            pA5n rect = richText.Rect - bounds.Location;
            NextStyleId();
            // The style must be registered before GetClassNames runs, because that method reads
            // the collector to decide whether to add the current id.
            styleCollector.Dy0L(currentStyleId, richText, true);
            builder.zySS(true);
            builder.TySC(FileHelpers.FileUtils.CombineUrl(new[]
            {
                "<customMetadata>",
                "<customMetadata>",
                Myu2.tylO,
                "</customMetadata>"
            }));
            builder.TySC("<b>" + Myu2.pylF);
            builder.TySC(FileHelpers.FileUtils.CombineUrl(new[]
            {
                "<customMetadata>",
                "<customMetadata>",
                metadata,
                "</customMetadata>"
            }));
            builder.CySu();
            builder.wySa();
            builder.nySm(currentStyleId, GetClassNames(richText), null, null, true, null,
                false, null);
            Myu2.dyKW(richText, currentStyleId, builder, styleCollector);
            builder.aySh();
            builder.NySk();
            styleCollector.Py0A(currentStyleId, rect, richText);
            document.zM1n(bounds, builder.fyuI().ToString());
            document.lM1e(styleCollector.vy04());
        }

        /// <summary>
        /// Contained elements contribute no default or own style name; the names that are collected
        /// are joined with no separator.
        /// </summary>
        private string GetClassNames(FI6j element)
        {
            List<string> list = new List<string>();
            if (!element.IsContained)
            {
                list.Add(GetStyleName(element.DefaultStyle));
                zO8b style = element.MyStyle.eOz1();
                if (style != null)
                {
                    list.Add(GetStyleName(style));
                }
            }
            if (styleCollector.EyWr())
            {
                list.Add(currentStyleId);
            }
            return string.Join("", list);
        }

        public string GetStyleName(zO8b style)
        {
            // A style id that is not in the map yields an empty string instead of throwing.
            bool unknown = !styleNames.ContainsKey(style.Id);
            if (unknown)
            {
                return "";
            }
            return styleNames[style.Id];
        }

        private string currentStyleId;
        private int styleCounter;
        private sySb builder;
        private Fy0V styleCollector;
        internal string metadata;
        private readonly Dictionary<Guid, string> styleNames;
    }
}
