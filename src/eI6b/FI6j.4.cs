/*
 * Applies style text to this element or to its children, updates fills against a path, and manages
 * the element's interaction object (QL6A, backed by jIpE) along with the event types recorded in
 * tIpG. NI5Y is the central setter: it stores the object, registers this element with it,
 * optionally records its event types and refreshes, then raises the weak EIpw event and runs iL6F.
 * cL6O, DIJ4 and yL6U all feed into NI5Y or tIpG. The query methods read the same interaction
 * object, and most of them return false or the unfiltered list when it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace eI6b
{
    public abstract partial class FI6j : wORE.RORG, BIpd.yIpt, VIph.eIpm, YAA2.NAAJ
    {
        /// <summary>
        /// Does nothing unless Capabilities report StyleName support. When UI8e() is empty, the
        /// parsed style becomes MyStyle's base style. Otherwise the parsed style's values are
        /// written onto each item from WyUi(this). Both branches finish with rIPI(true, true).
        /// </summary>
        private void mI59(string styleData)
        {
            if (!StyleSupport.CapabilityExtensions.StyleName(Capabilities))
            {
                return;
            }

            if (eVaz.mVap.IsEmpty((object)UI8e()))
            {
                MyStyle.BaseStyle = StyleSheet.mAO1(styleData, false);
            }
            else
            {
                var defaultStyle = StyleSheet.DefaultStyle;
                var ourStyle     = StyleSheet.RAU6(styleData, true);
                foreach (var item in lyUF.QyUL.WyUi(this))
                {
                    var itemStyle = aIPK(item);
                    foreach (var property in itemStyle.GetProps(vAUD.LAU7.TAO9()))
                    {
                        var name = property.Name;
                        // Only a property that is the very same instance as the default style's
                        // entry is overwritten, so values an item set itself are kept. The
                        // property is also skipped when the parsed style has no value for the
                        // name, or when WA1W reports a match with it.
                        if (!object.ReferenceEquals(property, defaultStyle[name]) || ourStyle[name] == null || property.WA1W(ourStyle[name]))
                        {
                            continue;
                        }

                        itemStyle.SetValue(name, ourStyle[name].SFgy());
                    }
                }
            }

            rIPI(true, true);
        }

        /// <summary>
        /// Returns early when qOR6 yields no page. Otherwise the disposable returned by QVS4 stays
        /// alive until the method ends, so both calls below run inside its scope.
        /// </summary>
        internal void oI5H()
        {
            var page = qOR6();
            if (page == null)
            {
                return;
            }
            using var _ = YVS5.dVSP.QVS4(new bVak.tVal<bool>(eI5e), QIpL);
            pI6C(zyf6.dyfR.kyf4(page), true, false);
            fI65(zyf6.dyfR.NyfJ(page), true, false);
        }

        /// <summary>
        /// Runs lI5j on the content and then on each item from gOpR. Because path is passed by ref,
        /// a replacement made by one call is seen by every later call.
        /// </summary>
        private static void AI5T(object content, ref NA5v.GA5f path)
        {
            lI5j(content, ref path);
            foreach (var item in ((UO8i.zO8b)content).gOpR())
            {
                lI5j(item, ref path);
            }
        }

        private static void lI5j(object content, ref NA5v.GA5f path)
        {
            // The cast throws InvalidCastException for content that is not a zO8b.
            var graphic = (UO8i.zO8b)content;

            if (XA19.eA1s.eA1T(graphic.dO86()))
            {
                // When eA1T holds for dO86, the path becomes a rectangle that starts at the zero
                // vector and has the graphic's Size. This new path also carries over to the items
                // that follow in AI5T.
                path = (NA5v.GA5f)new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, graphic.Size);
            }

            // The fill is touched only when it is an xAkE whose uAkQ is not NaN. After DAkm is
            // applied, the fill is assigned back to Fill; the border fill below follows the same
            // steps.
            if (XA19.eA1s.eA1T(graphic.SOJo()) && graphic.SOJo().Value is qAkw.xAkE fill && !global::Utilities.Numerics.NumericExtensions.IsNaN(fill.uAkQ()))
            {
                fill.DAkm(path);
                graphic.Fill = fill;
            }

            if (XA19.eA1s.eA1T(graphic.rOJf()) && graphic.rOJf().Value is qAkw.xAkE borderFill && !global::Utilities.Numerics.NumericExtensions.IsNaN(borderFill.uAkQ()))
            {
                borderFill.DAkm(path);
                graphic.BorderFill = borderFill;
            }
        }
    
        public virtual System.Collections.Generic.IEnumerable<Quaratia.Constants.IxEventType> SupportedIxEventTypes {
            get {
                return kIpY;
            }
        }

        protected virtual System.Collections.Generic.IEnumerable<Quaratia.Constants.IxEventType> PrimaryInteractionEventTypes {
            get {
                return PIp3;
            }
        }

        public virtual System.Collections.Generic.IEnumerable<(Quaratia.Constants.IxEventType eventType, string label)> CommonInteractions {
            get {
                // A new empty array is returned on each call, so elements with no overriding
                // subclass report no common interactions.
                return new(Quaratia.Constants.IxEventType eventType, string label)[0];
            }
        }

        public virtual System.Collections.Generic.IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> CommonStyleEffects {
            get {
                return new Quaratia.Platform.ObjectPersistanceContext.IxStyleState[0];
            }
        }

        public System.Collections.Generic.IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> cI5b()
        {
            return eVaz.mVap.CVkx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(CommonStyleEffects, new LVaf.gVah<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, bool>(QI50));
        }

        /// <summary>
        /// Returns CommonInteractions unfiltered when there is no interaction object or its tree's
        /// MyyE is 0. Otherwise the event types picked by hyj are stored in filter.currentTypes,
        /// and CommonInteractions is filtered through filter.iay.
        /// </summary>
        public System.Collections.Generic.IEnumerable<(Quaratia.Constants.IxEventType eventType, string label)> kI5i()
        {
            var filter = new FI6j.akh();
            if (QL6A() == null || QL6A().Tree.MyyE() == 0)
            {
                return CommonInteractions;
            }

            var eventTypes = eVaz.mVap.Select<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType>(
                QL6A().GyVx(),
                new LVaf.gVah<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType>(FI6j.ajn.hwm.hyj));
            filter.currentTypes = eVaz.mVap.QVDO<Quaratia.Constants.IxEventType>(eventTypes);
            return eVaz.mVap.gVkc<(Quaratia.Constants.IxEventType eventType, string label)>(CommonInteractions, new LVaf.gVah<(Quaratia.Constants.IxEventType eventType, string label), bool>(filter.iay));
        }

        /// <summary>
        /// Walks the list that lVD1 builds from tIpG, while hI5B removes each type from tIpG as the
        /// walk goes on.
        /// </summary>
        public void yL6U()
        {
            using System.Collections.Generic.List<Quaratia.Constants.IxEventType>.Enumerator enumerator = eVaz.mVap.lVD1<Quaratia.Constants.IxEventType>(tIpG).GetEnumerator();
            while (enumerator.MoveNext())
            {
                Quaratia.Constants.IxEventType current = enumerator.Current;
                hI5B(current);
            }
        }

        public void hI5B(Quaratia.Constants.IxEventType eventType)
        {
            // Only a type that was actually present in tIpG, and is not Raised, is passed on to
            // YyVT. Absent or repeated types do nothing. QL6A() is not checked for null here.
            if (tIpG.Remove(eventType) && eventType != Quaratia.Constants.IxEventType.Raised)
            {
                QL6A().YyVT(eventType);
            }
        }

        /// <summary>
        /// Contained elements are skipped. When there is no interaction object, a new pyc8 is built
        /// from FORD() and this and is set without refresh. The event types selected by hyk are
        /// then added to tIpG.
        /// </summary>
        public virtual void cL6O()
        {
            if (IsContained)
            {
                return;
            }

            if (QL6A() == null)
            {
                NI5Y(new TycJ.pyc8(FORD(), (BIpd.yIpt)this), false, false);
            }

            tIpG.Add(eVaz.mVap.Select<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType>(
                QL6A().GyVx(),
                new LVaf.gVah<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType>(FI6j.ajn.hwm.hyk)));
        }

        public  TycJ.pyc8 QL6A() => jIpE;


        public void DIJ4(TycJ.pyc8 value) => NI5Y(value);


        public void NI5Y(TycJ.pyc8 item, bool refresh = true, bool force = false)
        {
            // Setting the same object again does nothing unless force is true.
            if (!force && QL6A() == item)
            {
                return;
            }

            jIpE = item;

            if (QL6A() != null)
            {
                QL6A().myV8(this);
                if (refresh)
                {
                    tIpG.Add(eVaz.mVap.Select<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType>(
                        QL6A().GyVx(),
                        new LVaf.gVah<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.Constants.IxEventType>(FI6j.ajn.hwm.hyl)));
                }
            }

            if (refresh)
            {
                rIPI(false, true);
            }

            // These two calls run even when the new item is null.
            SL6M(refresh);
            iL6F();
        }

        protected virtual void SL6M(bool refresh = true)
        {
            // EIpw is read into a local first, so the null check and the invocation use the same
            // instance.
            var invalidatePage = EIpw;
            invalidatePage?.vIyi(this, EventArgs.Empty);
        }

        public void AL6q(EventHandler handler)
        {
            // The weak event is created on the first subscription, so EIpw stays null until AL6q
            // is called.
            if (this.EIpw == null)
            {
                EIpw = new pIyO.SimpleWeakEvent();
            }

            EIpw.Add(handler, true);
        }

        public void FL6L(EventHandler handler)
        {
            // When no handler was ever added, EIpw is null and this does nothing.
            pIyO.SimpleWeakEvent handlers = EIpw;
            handlers?.Remove(handler);
        }

        public virtual void iL6F()
        {
            // Runs only when an interaction object exists and its DORa returns false. The actions
            // of all events, gathered through hym, each receive Data through WLPo.
            if (QL6A() != null && !QL6A().DORa())
            {
                var actions = eVaz.mVap.mVkR<Quaratia.DocumentModel.Interaction.IxEvent, Quaratia.DocumentModel.Interaction.IxAction>(
                    QL6A().GyVx(),
                    new LVaf.gVah<Quaratia.DocumentModel.Interaction.IxEvent, System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.IxAction>>(FI6j.ajn.hwm.hym),
                    false);
                foreach (var action in actions)
                {
                    action.WLPo(Data);
                }
            }
        }

        public bool xI53()
        {
            // True only when OI5E is true and bI5G is false. For example, OI5E true and bI5G true
            // gives false.
            if (OI5E())
            {
                return !bI5G();
            }

            return false;
        }

        public bool bI5G()
        {
            // Without an interaction object the result is false. With one, every event must
            // satisfy hyo.
            if (null != QL6A())
            {
                return eVaz.mVap.All<Quaratia.DocumentModel.Interaction.IxEvent>(
                    QL6A().GyVx(),
                    new LVaf.gVah<Quaratia.DocumentModel.Interaction.IxEvent, bool>(FI6j.ajn.hwm.hyo));
            }

            return false;
        }

        public bool OI5E()
        {
            // The tree must have an MyyE above zero; the children are then tested with nI5W
            // through AV7e.
            if (QL6A() != null && QL6A().Tree.MyyE() > 0)
            {
                return eVaz.mVap.AV7e<byyy.NyyI>(QL6A().Tree.Children, new LVaf.gVah<byyy.NyyI, bool>(nI5W));
            }

            return false;
        }

        public bool sI5w()
        {
            if (QL6A() == null)
            {
                return false;
            }

            // Checks the cases for OnClick, OnKeyDown, OnKeyUp, OnFocus and OnLostFocus in that
            // order and stops at the first type for which yV7Q holds.
            return eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(QL6A().RyVN(Quaratia.Constants.IxEventType.OnClick))
                || eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(QL6A().RyVN(Quaratia.Constants.IxEventType.OnKeyDown))
                || eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(QL6A().RyVN(Quaratia.Constants.IxEventType.OnKeyUp))
                || eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(QL6A().RyVN(Quaratia.Constants.IxEventType.OnFocus))
                || eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(QL6A().RyVN(Quaratia.Constants.IxEventType.OnLostFocus));
        }

        public virtual bool NaturalFocus => false;


        public bool nI5d()
        {
            if (QL6A() != null)
            {
                // True when the interaction object has a non-empty set of OnLoad cases. Without an
                // interaction object the result is false.
                return !eVaz.mVap.IsEmpty((object)QL6A().RyVN(Quaratia.Constants.IxEventType.OnLoad));
            }

            return false;
        }
    }
}
