/*
 * Keeps one default view plus an ordered list of further views for a page or widget. Replacing the
 * list through AdaptiveViews runs it through SetAndValidateAdaptiveViews, points each view back at
 * this set, and raises AdaptiveViewCountChanged with the old and new counts. Enumeration and the
 * name and Guid lookups check the default view first, then the list. The two static methods
 * compare sets either loosely, by views matching position by position, or strictly, by Id and full
 * view equality.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace iOnT
{
    // Represents an Set of Adative Views of a page or widget
    public class AdaptiveViewSet : wORE.RORG, IEnumerable<COnD.eOn7>
    {
        /// <summary>
        /// Subscribers are held through lIy9.WeakEvent rather than an ordinary delegate field; the
        /// add accessor passes true on every subscription.
        /// </summary>
        private readonly lIy9.WeakEvent<q15X.M150<int>> _countChangedHandlers = new lIy9.WeakEvent<q15X.M150<int>>();
        private Guid _id;
        private readonly List<COnD.eOn7> _adaptiveViews = new List<COnD.eOn7>();
        private COnD.eOn7 _defaultAdaptiveView;
        private Quaratia.Platform.PanelScrollbars _scrollbars;

        public event EventHandler<q15X.M150<int>> AdaptiveViewCountChanged
        {
            add { _countChangedHandlers.Add(value, true); }
            remove { _countChangedHandlers.Remove(value); }
        }

        public Guid Id {
            get { return _id; }
            set { _id = value; }
        }

        public int Count()
        {
            if (_adaptiveViews == null)
            {
                return -1;
            }

            return _adaptiveViews.Count();
        }

        public string GetViewNames()
        {
            // The default view contributes its aOeq() value, while the listed views contribute
            // Name, each preceded by the separator from ULf1.
            string viewNames = DefaultAdaptiveView.aOeq();
            foreach (var iter in AdaptiveViews)
                viewNames = viewNames + lLQ0.ELQe.ULf1(415174) + iter.Name;
            return viewNames;
        }

        public COnD.eOn7 DefaultAdaptiveView {
            get { return _defaultAdaptiveView; }
            // The value must be non-null, since its ParentAdaptiveViewSet is assigned at once.
            set {
                _defaultAdaptiveView = value;
                _defaultAdaptiveView.ParentAdaptiveViewSet = this;
            }
        }

        public Quaratia.Platform.PanelScrollbars GetScrollbars()
        {
            return _scrollbars;
        }
        public void SetScrollbars(Quaratia.Platform.PanelScrollbars value)
        {
            _scrollbars = value;
        }

        /// <summary>
        /// A fresh set gets a new Guid, vertical-as-needed scrollbars and a default view flagged
        /// Default, created before any other view so validation can use it.
        /// </summary>
        public AdaptiveViewSet(cOam.GOad world) : base(world)
        {
            Id = Guid.NewGuid();
            SetScrollbars(Quaratia.Platform.PanelScrollbars.VerticalAsNeeded);
            DefaultAdaptiveView = new COnD.eOn7(FORD(), this) { Default = true };
        }

        /// <summary>
        /// This constructor assigns no default view, scrollbars or _id, so these must be set before
        /// calling members that read DefaultAdaptiveView.
        /// </summary>
        public AdaptiveViewSet(cOam.GOad world, Guid id) : base(world, id)
        {
        }

        public IEnumerable<COnD.eOn7> GetAllViews()
        {
            yield return DefaultAdaptiveView;
            foreach (var adaptiveView in AdaptiveViews)
            {
                yield return adaptiveView;
            }
        }

        public IEnumerable<COnD.eOn7> AdaptiveViews
        {
            get { return _adaptiveViews; }
            set
            {
                // The old count is taken before replacement, so replacing two views with three
                // raises the event with (2, 3); the event fires even when the count does not
                // change.
                int oldValue = -1;
                if(this !=null)
                {
                    oldValue = Count();
                }
                
                // After validation the list holds what pOvo returned, so the new count reflects
                // that result rather than the raw input.
                SetAndValidateAdaptiveViews(value);
                foreach (var view in _adaptiveViews)
                {
                    view.ParentAdaptiveViewSet = this;
                }
                int newValue = -1;
                if (this != null)
                {
                    newValue = Count();
                }
                _countChangedHandlers.Raise(this, new q15X.M150<int>(oldValue, newValue));
            }
        }

        private void SetAndValidateAdaptiveViews(IEnumerable<COnD.eOn7> value)
        {
            List<COnD.eOn7> newValue;
            newValue = eVaz.mVap.lVD1(value);

            _adaptiveViews.Clear();
            _adaptiveViews.AddRange(new COvE.KOvG(DefaultAdaptiveView, newValue).pOvo());
        }

        public IEnumerable<COnD.eOn7> GetChildViews(COnD.eOn7 parentView)
        {
            foreach (var adaptiveView in AdaptiveViews)
            {
                // A view is yielded only when its HOe3() result is the same object as parentView;
                // the default view is never yielded.
                var ov = adaptiveView.HOe3();
                if (ov != parentView)
                {
                    continue;
                }
                yield return adaptiveView;
            }
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(307588); }
        }

        protected override void yLCi()
        {
            // The current list is revalidated against the default view before the base step runs.
            SetAndValidateAdaptiveViews(_adaptiveViews);
            base.yLCi();
        }
        
        public bool IsSmallest(COnD.eOn7 view)
        {
            var smallest = view;

            // True when the view compares lower than every other listed view; the default view is
            // not considered, and an empty list gives true. For views A and B, IsSmallest(A) skips
            // A itself and needs A.CompareTo(B) < 0.
            return AdaptiveViews.All(v => v == smallest || smallest.CompareTo(v) < 0);
        }

        public IEnumerator<COnD.eOn7> GetEnumerator()
        {
            yield return DefaultAdaptiveView;
            foreach (var v in AdaptiveViews) yield return v;
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // Get the View from the AdaptiveViewSet by its name
        public COnD.eOn7 GetView(string viewName)
        {
            // The default view is matched by aOeq(); other views are searched by iOvB with its
            // flag set to true.
            if (DefaultAdaptiveView.aOeq() == viewName)
                return DefaultAdaptiveView;
            return cOvH.nOv9.iOvB(AdaptiveViews, viewName, true);
        }

        public COnD.eOn7 FindView(Guid aViewGuid, string backupViewName = null)
        {
            COnD.eOn7 adaptiveView;
            //Retrieve the adaptiveView with the guid
            if (aViewGuid == DefaultAdaptiveView.Id)
                return DefaultAdaptiveView;
            // A Guid lookup comes first; the name search runs only when it finds nothing.
            adaptiveView = cOvH.nOv9.aOvi(AdaptiveViews, aViewGuid, false);

            if (adaptiveView != null)
                return adaptiveView;
            return cOvH.nOv9.iOvB(AdaptiveViews, backupViewName, true);
        }

        public COnD.eOn7 GetAppliedView(lOnM.AOnA appliedID)
        {
            // The applied id's ROnF is used as the Guid and DOns as the fallback name.
            return FindView(appliedID.ROnF, appliedID.DOns);
        }

        public static bool AreEquivalent(object obj, object obj2)
        {
            int i;
            List<COnD.eOn7> otherAdaptiveViews;
            List<COnD.eOn7> theseAdaptiveViews;
            if ((wORE.RORG)obj == null)
            {
                return false; //This object isn't equal to a null object

            }
            if ((wORE.RORG)obj2 == null)
            {
                return false; //Comparing Adaptive View sets, but with uninitialized Adaptive View Set
            }
            // Matching Ids end the comparison early; the default views are never compared here.
            if (((AdaptiveViewSet)obj).Id == ((AdaptiveViewSet)obj2).Id)
            {
                return true; //Same Id means same set
            }
            theseAdaptiveViews = eVaz.mVap.lVD1(((AdaptiveViewSet)obj).AdaptiveViews);
            otherAdaptiveViews = eVaz.mVap.lVD1(((AdaptiveViewSet)obj2).AdaptiveViews);
            if (eVaz.mVap.Count(theseAdaptiveViews) != eVaz.mVap.Count(otherAdaptiveViews))
            {
                return false; //Adaptive Views count must be equal
            }
            // Positions match by Id or by Name, so [id1 "Tablet"] and [id2 "Tablet"] count as
            // equivalent.
            for (i = 0; i < theseAdaptiveViews.Count; i++)
            {
                if (theseAdaptiveViews[i].Id != otherAdaptiveViews[i].Id)
                {
                    if (theseAdaptiveViews[i].Name != otherAdaptiveViews[i].Name)
                    {
                        return false; // Adaptive views must match by ID or by name
                    }
                }
            }
            return true;
        }

        public static bool AreEqual(object obj, object obj2)
        {
            int i;
            if ((wORE.RORG)obj == null)
            {
                if ((wORE.RORG)obj2 == null)
                {
                    return true;
                }
                return false;
            }
            if ((wORE.RORG)obj2 == null)
            {
                return false;
            }
            // Unlike AreEquivalent, different Ids always fail here, even when the views match.
            if (((AdaptiveViewSet)obj).Id != ((AdaptiveViewSet)obj2).Id)
            {
                return false; //Id must match id
            }
            if (!((AdaptiveViewSet)obj).DefaultAdaptiveView.IOnJ(((AdaptiveViewSet)obj2).DefaultAdaptiveView))
            {
                return false; //Default views must match
            }

            // Both arguments are passed as whole sets, so this enumeration includes each default
            // view before the listed ones.
            if (!eVaz.mVap.QVDI((IEnumerable<COnD.eOn7>)obj, (IEnumerable<COnD.eOn7>)obj2, false))
            {
                return false;
            }
            // Every listed view must pass IOnJ against the view at the same position in the other
            // set.
            for (i = 0; i < ((AdaptiveViewSet)obj).AdaptiveViews.Count(); i++)
            {
                if(((AdaptiveViewSet)obj).AdaptiveViews.ElementAt(i).IOnJ(((AdaptiveViewSet)obj2).AdaptiveViews.ElementAt(i)))
                {
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
    }
}
