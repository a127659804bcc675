using System;
using System.Collections.Generic;
using System.Linq;

namespace mNcm
{
    public partial class nNcd : bNgR.TNgC
    {
        public readonly Quaratia.Constants.PName[] oNcZ = { lLQ0.ELQe.ULf1(137712).ISQY<Quaratia.Constants.PName>(), lLQ0.ELQe.ULf1(137716).ISQY<Quaratia.Constants.PName>(), lLQ0.ELQe.ULf1(137720).ISQY<Quaratia.Constants.PName>(), lLQ0.ELQe.ULf1(137724).ISQY<Quaratia.Constants.PName>(), lLQ0.ELQe.ULf1(137728).ISQY<Quaratia.Constants.PName>(), lLQ0.ELQe.ULf1(137732).ISQY<Quaratia.Constants.PName>(), lLQ0.ELQe.ULf1(137736).ISQY<Quaratia.Constants.PName>() };
        private readonly bool isAbsolute;
        protected readonly double QNcu;
        internal static readonly ValueTypes.ValuePair<string, string> CNcK = new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(137740), lLQ0.ELQe.ULf1(55768));
        internal static readonly ValueTypes.ValuePair<string, string> ONcl = new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(137764), lLQ0.ELQe.ULf1(55792));
        protected readonly ValueTypes.ValuePair<string, string>[] zNca;
        protected readonly ValueTypes.ValuePair<string, string>[] lNck;

        /// <summary>
        /// Show or hide multiple states for this object.
        /// </summary>
        /// <param name="visible">Show or Hide</param>
        /// <param name="names">Names of the objects</param>
        public override void qLlw(bool visible, params Quaratia.Constants.PName[] names)
        {
            // An empty names array changes nothing. A duplicate name just sets the same part
            // twice.
            foreach (var x in names)
            {
                // Every name is looked up with the same fixed arguments, false and -1, and the
                // result's Visible is set directly.
                YNg2(x, false, -1).Visible = visible;
            }
        }

        /// <summary>
        /// Checks if this control has to be absolete positioned
        /// </summary>
        protected bool RNce() { return isAbsolute; }

        /// <summary>
        /// Basic constructor
        /// </summary>
        /// <param name="width">Control width</param>
        /// <param name="size">Control size variant. "Regular" is default value.</param>
        /// <param name="isAbsolute">If true, this control has to be absolete positioned</param>
        public nNcd(double width = 72, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, bool isAbsolute = true)
            : this(size, isAbsolute, false, width, 150)
        {
            // These steps run in order after the chained constructor, which gets the default
            // height of 150. The parts registered with oNcZ sit between the blank YOFg entries.
            vOFS(new XOFN.YOFg(), true);
            vOFS(cNcB, true);
            // SelectItems is lazy, so OLlm runs for each of the seven names only when jOFZ
            // enumerates the result.
            jOFZ(SelectItems(oNcZ));
            vOFS(new XOFN.YOFg(), true);
        }

        /// <summary>
        /// Method that creates TVqU enumerable collection from string names
        /// </summary>
        /// <param name="names">string names as masterTypeName from RP</param>
        /// <returns>TVqU enumerable collection</returns>
        private IEnumerable<TVqU> SelectItems(params Quaratia.Constants.PName[] names)
        {
            // Deferred query: each enumeration calls OLlm again for every name.
            return names.Select(x => OLlm(x));
        }

        /// <summary>
        /// Creates the base sVFV blank class for this control
        /// </summary>
        /// <param name="name">masterTypeName</param>
        /// <param name="productionText">productionText tagged in RP</param>
        /// <param name="relativeLocation">Located relatively to the parent object?</param>
        /// <returns>sVFV</returns>
        protected sVFV DNco(Quaratia.Constants.PName name, string productionText, bool relativeLocation = false)
        {
            // Every blank part gets this control's QNcu value, so all parts built here share it.
            return new sVFV(name, AIVB.sIVi.UIVh(productionText), relativeLocation, QNcu);
        }

        /// <summary>
        /// Creates the JVLt of color schemes of this master type
        /// </summary>
        /// <param name="name">masterTypeName</param>
        /// <param name="normalColor">address of the normal color</param>
        /// <param name="hoverColor">address of the hover color</param>
        protected JVLt UNcQ(Quaratia.Constants.PName name, string normalColor, string hoverColor)
        {
            // Only packs the arguments; the colour strings are passed on unchanged.
            return new JVLt(name, normalColor, hoverColor);
        }

        /// <summary>
        /// Creates the DVLd of color schemes of this master type
        /// </summary>
        /// <param name="name">masterTypeName</param>
        /// <param name="normalColor">address of the normal color</param>
        /// <param name="hoverColor">address of the hover color</param>
        protected DVLd nNcf(Quaratia.Constants.PName name, string normalColor, string hoverColor)
        {
            return new DVLd(name, normalColor, hoverColor);
        }

        /// <summary>
        /// Returns the styles this master uses
        /// </summary>
        public IEnumerable<UPw.ColorFillSelector> vNcW { get { return eVaz.mVap.qVk1<EVFi>(rNcG).Select(x => x.oVFE); } }

        /// <summary>
        /// Creates the zVLk of the class children for this control
        /// </summary>
        /// <typeparam name="TType"></typeparam>
        /// <param name="name">name for the object</param>
        /// <param name="productionText">productionText tagged in RP</param>
        /// <param name="createChildren">creates the child object from the children dictionary</param>
        /// <param name="fixedWidth">If true, the child object gets a width of 140</param>
        protected zVLk<TType> ONcv<TType>(Quaratia.Constants.PName name, string productionText, Func<global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, TType>, Quaratia.Components.ComboBox> createChildren, bool fixedWidth)
        {
            global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, TType> dict = new global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, TType>();
            // The callback fills dict as it builds the children, so dict must be created first and
            // handed to zVLk only after the callback returns.
            var x = createChildren(dict);

            // Width and qOgx both get 140 so the two widths stay the same; when fixedWidth is
            // false the callback's own width is kept.
            if (fixedWidth)
            {
                x.Width = 140;
                x.DropDownWidth = 140;
            }
            Quaratia.Components.ComboBox childs = x;
            var y = dict;

            // Absolute-positioned controls align their children to the top; all others use the
            // default alignment. The width passed here is always 72, even when fixedWidth set the
            // children to 140.
            return new zVLk<TType>(name, AIVB.sIVi.UIVh(productionText), childs, y, 72, RNce() ? Quaratia.Platform.LayoutAlignment.Top : Quaratia.Platform.LayoutAlignment.Default);
        }
    }
}
