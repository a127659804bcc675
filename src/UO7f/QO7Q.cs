using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;

namespace UO7f
{
    /// <summary>
    /// Represents a collection of style definitions.
    /// </summary>
    public class QO7Q : MAOu.pAOZ<OOzw.gOzE>
    {
        public static readonly zVPW.PVPe<Quaratia.Constants.PName> pO7X;

        public QO7Q(cOam.GOad markupPackage) : base(markupPackage)
        {
            dLvA.DLvO.MTTr();
            // Every collection built from a markup package starts with a default style that has
            // the fixed default name and id.
            DefaultStyle = new OOzw.gOzE(markupPackage, vAUD.LAU7.xAOY, true)
            {
                Id = vAUD.LAU7.kAOB,
            };
        }


        public QO7Q(cOam.GOad markupPackage, Guid subPackageId) : base(markupPackage, subPackageId)
        {
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// Gets the type name of the collection.
        /// </summary>
        public override string TypeName => lLQ0.ELQe.ULf1(309236);

        /// <summary>
        /// Create a new collection holding the given styles and the default style.
        /// </summary>
        /// <param name="styles">The styles to add.</param>
        /// <returns>A new collection with the given styles and the default style.</returns>
        public iA1F.HA1L PO7v(params OOzw.gOzE[] styles) => new(eVaz.mVap.gV7p<OOzw.gOzE>(styles, new[] { DefaultStyle }));

        /// <summary>
        /// Add or update a style in this collection.
        /// </summary>
        /// <param name="style">The style to add or update.</param>
        public void KO7n(OOzw.gOzE style)
        {
            OOzw.gOzE existing;
            // The style is given this collection's owner before the lookup, on both the replace
            // and the add path.
            style.hORm(FORD());
            // Find matching style in current collection.
            existing = gAO6(style.Id);
            if (existing != null)
            {
                // Replace the existing style by its merged version.
                rAAq.Remove(existing);
                existing.GO4w(style, true, false);
                existing.Name = style.Name;
                WAAM.Add(existing);
            }
            else
            {
                // Add the new style.
                WAAM.Add(style);
            }
            // Runs after both paths, so it runs whether the style was added or replaced.
            KAOP();
        }


        /// <summary>
        /// Create a new style named after the given base style.
        /// </summary>
        /// <param name="baseStyle">The style whose name is used; may be null.</param>
        /// <returns>A new style that does not override.</returns>
        public override OOzw.gOzE YFr7(OOzw.gOzE baseStyle = null)
        {
            // With no base style, the name starts from a fixed text and is then made distinct by
            // lUiN.
            string baseName = baseStyle == null ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(417634)) : baseStyle.Name;
            string name = gUig.yUir.lUiN(baseName, AAOD(baseStyle), false, false);
            return new OOzw.gOzE(FORD(), name, true)
            {
                Overrides = false
            };
        }

        /// <summary>
        /// Search for a style with the same id or name in this collection.
        /// </summary>
        /// <param name="style">The style to look up.</param>
        /// <returns>The matching style in this collection, if any.</returns>
        public OOzw.gOzE xO7e(OOzw.gOzE style)
        {
            OOzw.gOzE existing;
            // Matching by id comes first. Name is the fallback only when no style has that id.
            if ((existing = GAO5(style.Id, false)) == null)
                existing = BAOJ(style.Name);

            return existing;
        }

        /// <summary>
        /// Merge styles into this collection.
        /// </summary>
        /// <param name="defaultStyle">The default style to merge into the default style; may be null.</param>
        /// <param name="baseStyles">The styles to merge.</param>
        public void dO70(OOzw.gOzE defaultStyle, IEnumerable<OOzw.gOzE> baseStyles)
        {
            // A null default style leaves the current default unchanged.
            if (defaultStyle != null)
                DefaultStyle.GO4w(defaultStyle, false, true);

            foreach (var otherStyle in baseStyles)
            {
                var existing = xO7e(otherStyle);

                // Overwrite style.
                if (existing != null)
                {
                    existing.GO4w(otherStyle, false, true);
                    continue;
                }

                // Inherit style and overwrite.
                var newStyle = OOzw.gOzE.Create(otherStyle.Props, otherStyle.Name, otherStyle.FORD());
                // The copy keeps the source id, so KO7n merges it into any style that later
                // matches that id.
                newStyle.JO8c = true;
                newStyle.vO4M(otherStyle.Id, false);
                KO7n(newStyle);
            }
        }

        /// <summary>
        /// Normalizes the default style and, for older versions, the image alignment and styling of each style.
        /// </summary>
        protected override void yLCi()
        {
            // Only files older than JIss force the default style to override. The name and id
            // below are reset for every version.
            if (LORJ() < xIFu.xIFS.JIss)
            {
                DefaultStyle.Overrides = true;
            }
            DefaultStyle.Name = vAUD.LAU7.xAOY;
            DefaultStyle.Id = vAUD.LAU7.kAOB;
            if (LORJ() < xIFu.xIFS.gIsG)
            {
                // Older files kept image alignment as two separate properties. They are folded
                // into ImageAlignment here.
                var value = ((Quaratia.DataModel.Properties.DataProperty<LayoutAlignment>)DefaultStyle[PName.IMAGE_HORIZONTAL_ALIGNMENT]).Value;
                LayoutAlignment value2 = ((Quaratia.DataModel.Properties.DataProperty<LayoutAlignment>)DefaultStyle[PName.IMAGE_VERTICAL_ALIGNMENT]).Value;
                BO7W(DefaultStyle, new global::Alignment.AlignmentPair(value, value2));
                foreach (var otherStyle in zAAI())
                {
                    // Runs after the default is converted, so a style with one side missing takes
                    // that side from the default's alignment.
                    BO7W(otherStyle, DefaultStyle.ImageAlignment);
                }
            }
            // The styling step runs when the file is older than either version.
            if (LORJ() < xIFu.xIFS.gIsG || LORJ() < xIFu.xIFS.pIsw)
            {
                MAOu.pAOZ<OOzw.gOzE>.VAAx(DefaultStyle, OOzw.gOzE.nOzl, true);
                foreach (var other in zAAI())
                {
                    MAOu.pAOZ<OOzw.gOzE>.VAAx(other, pO7X, false);
                }
            }
            base.yLCi();
        }

        /// <summary>
        /// If only one side is set, the other side comes from the alignment argument. If neither is
        /// set, ImageAlignment is left unchanged. Both separate properties are always cleared
        /// afterwards.
        /// </summary>
        public static void BO7W(object markupStyle, global::Alignment.AlignmentPair alignment)
        {
            Quaratia.DataModel.Properties.DataProperty<LayoutAlignment> valueProperty = (Quaratia.DataModel.Properties.DataProperty<LayoutAlignment>)((CO4U.gO41)markupStyle)[PName.IMAGE_HORIZONTAL_ALIGNMENT];
            Quaratia.DataModel.Properties.DataProperty<LayoutAlignment> valueProperty2 = (Quaratia.DataModel.Properties.DataProperty<LayoutAlignment>)((CO4U.gO41)markupStyle)[PName.IMAGE_VERTICAL_ALIGNMENT];
            if (XA19.eA1s.eA1T(valueProperty))
            {
                object receiver = markupStyle;
                global::Alignment.AlignmentPair value;
                if (XA19.eA1s.eA1T(valueProperty2))
                {
                    value = new global::Alignment.AlignmentPair(valueProperty.Value, valueProperty2.Value);
                }
                else
                {
                    value = new global::Alignment.AlignmentPair(valueProperty.Value, alignment.Vertical);
                }
                ((OOzw.gOzE)receiver).ImageAlignment = value;
            }
            else if (XA19.eA1s.eA1T(valueProperty2))
            {
                ((OOzw.gOzE)markupStyle).ImageAlignment = new global::Alignment.AlignmentPair(alignment.Horizontal, valueProperty2.Value);
            }
            ((CO4U.gO41)markupStyle)[PName.IMAGE_HORIZONTAL_ALIGNMENT] = null;
            ((CO4U.gO41)markupStyle)[PName.IMAGE_VERTICAL_ALIGNMENT] = null;
        }

        static QO7Q()
        {
            dLvA.DLvO.MTTr();
            // Built once per type from nOzl together with BASE_STYLE and SIZE. It is applied to
            // the non-default styles only.
            pO7X = eVaz.mVap.hVCN<Quaratia.Constants.PName>(eVaz.mVap.QVkB<Quaratia.Constants.PName>(OOzw.gOzE.nOzl, new[]
                {
                    Quaratia.Constants.PName.BASE_STYLE,
                    Quaratia.Constants.PName.SIZE
                }));
        }
    }
}
