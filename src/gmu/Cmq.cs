/*
 * Holds one default Pma view plus an ordered list of further views, each pointed back at this set
 * through ParentAdaptiveViewSet. Replacing the list rebuilds it through Awf around the default
 * view and raises a weak count-changed event with the old and new counts. Enumeration yields the
 * default view first and then the list, while Count() covers the list alone. Views are looked up
 * by display name, by Guid with a name fallback, or by parent view, and two static comparisons
 * test sets for loose or strict likeness.
 */
using gwn;
using pxsC;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using u2I;
using gzw;
using Quaratia.Platform;
using global::Events;
using am7;
using WwO;
using Jm8;
using Wgh;

namespace gmu
{
    public class Cmq : gxsT, IEnumerable<Pma>
    {
        /// <summary>
        /// Raised only by the AdaptiveViews setter; vsXT adds handlers and NsX0 removes them.
        /// </summary>
        private readonly global::Events.WeakEvent<d25<int>> countChangedHandlers = new global::Events.WeakEvent<d25<int>>();

        public void vsXT(EventHandler<d25<int>> a)
        {
            this.countChangedHandlers.Add(a, true);
        }

        public void NsX0(EventHandler<d25<int>> a)
        {
            this.countChangedHandlers.Remove(a);
        }

        private Guid id;
        public Guid Id { get => id; set => id = value; }
        private readonly List<Pma> adaptiveViews = new List<Pma>();

        public int Count()
        {
            if (adaptiveViews == null)
                return -1;
            return adaptiveViews.Count();
        }

        public string zspp()
        {
            // Example: a default display name "Base" and listed views named "Tablet" and "Phone"
            // give "Base;Tablet;Phone"; the default contributes DisplayName() while the others
            // contribute Name.
            var sb = DefaultAdaptiveView.DisplayName();
            foreach (Pma view in AdaptiveViews) sb += ";" + view.Name;

            return sb;
        }

        private Pma defaultAdaptiveView;
        public Pma DefaultAdaptiveView
        {
            get => defaultAdaptiveView;
            // The value must be non-null, since the setter dereferences it to link it back to this
            // set.
            set
            {
                defaultAdaptiveView = value;
                defaultAdaptiveView.ParentAdaptiveViewSet = this;
            }
        }

        private PanelScrollbars scrollbars;
        public PanelScrollbars bspL() { return scrollbars; }
        public void Aspz(PanelScrollbars a)
        {
            scrollbars = a;
        }

        /// <summary>
        /// Only this constructor creates the default view and a fresh Id; the overload below leaves
        /// both unset here, so members that dereference DefaultAdaptiveView, such as zspp and FspS,
        /// need it assigned first.
        /// </summary>
        public Cmq(qzn a) : base(a)
        {
            Id = Guid.NewGuid();
            Aspz(PanelScrollbars.VerticalAsNeeded);
            var defAdapView = new Pma(Vmsi(), this);
            defAdapView.Default = true;
            DefaultAdaptiveView = defAdapView;
        }

        public Cmq(qzn a, Guid b) : base(a, b) { }

        public IEnumerable<Pma> dsXt()
        {
            yield return DefaultAdaptiveView;
            foreach (var view in AdaptiveViews)
                yield return view;
        }

        public IEnumerable<Pma> AdaptiveViews
        {
            get => adaptiveViews;
            set
            {
                // Counts exclude the default view, so replacing two listed views with three raises
                // d25(2, 3).
                int num = -1;
                if (this != null)
                    num = Count();
                ksp5(value);
                foreach (var pmaView in adaptiveViews)
                    pmaView.ParentAdaptiveViewSet = this;
                int num2 = -1;
                if (this != null)
                    num2 = Count();
                countChangedHandlers.Raise(this, new d25<int>(num, num2));
            }
        }

        private void ksp5(IEnumerable<Pma> a)
        {
            // a is read before Clear because OnLoadComplete passes adaptiveViews itself as a.
            var views = a.ITqD();
            adaptiveViews.Clear();
            adaptiveViews.AddRange(new Awf(DefaultAdaptiveView, views).ViewList);
        }

        public IEnumerable<Pma> Kspe(Pma a)
        {
            foreach (var view in AdaptiveViews)
            {
                if (view.GetParentView() == a)
                    yield return view;
            }
        }

        public override string TypeName { get => "AdaptiveViewSet"; }

        protected override void OnLoadComplete()
        {
            // Runs the loaded list through the same Awf rebuild as the setter, but without
            // relinking parents or raising the count event.
            ksp5(adaptiveViews);
            base.OnLoadComplete();
        }

        /// <summary>
        /// True when every listed view is a itself or a.CompareTo(view) is negative; an empty list
        /// gives true, and the default view is not checked.
        /// </summary>
        public bool cspc(Pma a)
        {
            return AdaptiveViews.All(view =>
            {
                if (view == a)
                    return true;
                return a.CompareTo(view) < 0;
            });
        }

        /// <summary>
        /// Same order as dsXt, so foreach over the set sees one more item than Count() reports.
        /// </summary>
        public IEnumerator<Pma> GetEnumerator()
        {
            yield return DefaultAdaptiveView;
            foreach (var view in AdaptiveViews)
                yield return view;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public Pma AspN(string a)
        {
            var name = DefaultAdaptiveView.DisplayName();
            if (name == a)
                return DefaultAdaptiveView;
            // The default view is matched by its DisplayName value, not by Name; all other views go
            // through Find.
            return AdaptiveViews.Find(a, true);
        }

        /// <summary>
        /// Checks the default view's Id first, then listed views by Id, and only then falls back to
        /// the name b, which is null unless passed.
        /// </summary>
        public Pma FspS(Guid a, string b = null)
        {
            if (a == DefaultAdaptiveView.Id)
                return DefaultAdaptiveView;
            var view = AdaptiveViews.Find(a, false);
            if (view != null)
                return view;
            return AdaptiveViews.Find(b, true);
        }

        public Pma pspn(lmQ a)
        {
            return FspS(a.Id, a.Name);
        }

        public static bool uspU(object a, object b)
        {
            // Beyond this null check both arguments must be Cmq instances, since they are cast to
            // Cmq below.
            if ((gxsT)a == null)
                return false;
            if ((gxsT)b == null)
                return false;
            // Equal Ids return true at once; otherwise listed views are compared by position, and
            // the default views are never compared.
            if (((Cmq)a).Id == ((Cmq)b).Id)
                return true;

            var first = ((Cmq)a).AdaptiveViews.ITqD();
            var second = ((Cmq)b).AdaptiveViews.ITqD();
            if (first.Count() != second.Count())
                return false;

            for (int num = 0; num < first.Count; num++)
            {
                // A pair fails only when both Id and Name differ, so two views with different Ids
                // but the same Name, such as "Phone", still match.
                if (first[num].Id != second[num].Id && first[num].Name != second[num].Name)
                    return false;
            }
            return true;
        }

        public static bool CspY(object a, object b)
        {
            if ((gxsT)a == null)
                return (gxsT)b == null;
            if ((gxsT)b == null)
                return false;

            var first = (Cmq)a;
            var second = (Cmq)b;
            if (first.Id != second.Id)
                return false;
            // Unlike uspU, this requires equal ids and also compares the default view and every
            // listed view with IsSameAs.
            if (!first.DefaultAdaptiveView.IsSameAs(second.DefaultAdaptiveView))
                return false;
            if (!zgc.LTqb<Pma>((IEnumerable<Pma>)a, (IEnumerable<Pma>)b, false))
                return false;

            // The loop bound comes from first alone, and second is read at the same positions.
            for (int num = 0; num < zgc.Count((object)first.AdaptiveViews); num++)
            {
                if (!zgc.uT4I<Pma>(first.AdaptiveViews, num).IsSameAs(zgc.uT4I<Pma>(second.AdaptiveViews, num)))
                    return false;
            }
            return true;
        }
    }
}
