/*
 * Holds a diagram's ruler guides in a list kept sorted by Value, plus a separate selection list,
 * and reports additions and removals in batches through two weak events. Every add path ends in
 * AddRulerGuides, which places each guide by binary search and raises one RulerGuidesAdded for the
 * batch. Every removal path ends in RemoveRulerGuides, which raises RulerGuidesRemoved. Selecting
 * guides also adds them to the main list, and clearing the selection removes them from it. After
 * loading, guides matched by IsSameAs are dropped and each remaining guide's Type is set from
 * ShowSelectionLine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaratia.Data;
using Quaratia.DocumentModel;
using Quaratia.Utility;

namespace Quaratia
{
    [DebuggerDisplay("Count: {_RulerGuides.Count} ")]
    public class RulerGuideSessionData : SessionData
    {
        private WeakEvent<RefreshRulerGuideEventArgs> rulerGuidesAdded;
        private WeakEvent<RefreshRulerGuideEventArgs> rulerGuidesRemoved;

        private bool showSelectionLine;

        // Ordered list (by value) of ruler guides.
        private readonly List<RulerGuide> _RulerGuides = new List<RulerGuide>();
        private readonly List<RulerGuide> _SelectedRulerGuides = new List<RulerGuide>();

        public event EventHandler<RefreshRulerGuideEventArgs> RulerGuidesAdded
        {
            // The weak event is created on first subscription, so raising or unsubscribing before
            // then does nothing.
            add
            {
                if (rulerGuidesAdded == null)
                {
                    rulerGuidesAdded = new WeakEvent<RefreshRulerGuideEventArgs>();
                }
                rulerGuidesAdded.Add(value, true);
            }
            remove { rulerGuidesAdded?.Remove(value); }
        }
        protected void OnRulerGuidesAdded(RefreshRulerGuideEventArgs args)
        {
            rulerGuidesAdded?.Raise(this, args);
        }


        public event EventHandler<RefreshRulerGuideEventArgs> RulerGuidesRemoved
        {
            add
            {
                if (rulerGuidesRemoved == null)
                {
                    rulerGuidesRemoved = new WeakEvent<RefreshRulerGuideEventArgs>();
                }
                rulerGuidesRemoved.Add(value, true);
            }
            remove { rulerGuidesRemoved?.Remove(value); }
        }
        protected void OnRulerGuidesRemoved(RefreshRulerGuideEventArgs args)
        {
            rulerGuidesRemoved?.Raise(this, args);
        }

		public RulerGuideSessionData(DiagramManager manager) : base(manager)
        {
        }

        public RulerGuideSessionData(DiagramManager manager, Guid id)
            : base(manager, id)
        {
        }

        public override string TypeName
        {
            get { return "RulerGuideSessionData"; }
        }

        public bool ShowSelectionLine
        {
            get { return showSelectionLine; }
            set { showSelectionLine = value; }
        }


        public IEnumerable<RulerGuide> RulerGuides
        { 
            get { return _RulerGuides; }
        }

        /// <summary>
        /// Binary search for the first index whose Value is greater than the guide's, so a guide
        /// with an equal value goes after the existing ones. Example: for values 1, 3, 5 and a new
        /// 3, mid 1 moves first to 2, then mid 2 (value 5) sets last to 2, then mid equals last and
        /// the guide is inserted at 2. On an empty list it inserts at 0 at once. The loop ends only
        /// through the mid == last case, which is reached when first meets last.
        /// </summary>
        private void Insert(RulerGuide guide)
        {
            int first = 0;
            int last = _RulerGuides.Count;
            while (first <= last)
            {
                int mid = (first + last) / 2;
                if (mid == last)
                {
                    _RulerGuides.Insert(first, guide);
                    guide.SetOwner(this);
                    return;
                }
                else if (guide.Value < _RulerGuides[mid].Value)
                {
                    last = mid;
                }
                else
                {
                    first = mid + 1;
                }
            }
        }


        public bool IsSelected(RulerGuide guide)
        {
            return _SelectedRulerGuides.Contains(guide);
        }

        /// <summary>
        /// Selected guides also go into the main sorted list and raise RulerGuidesAdded, so
        /// selecting a guide also places it in that list.
        /// </summary>
        public void SelectRulerGuides(IEnumerable<RulerGuide> guides)
        {
            guides = guides.CreateCopy();
            _SelectedRulerGuides.AddRange(guides);

            this.AddRulerGuides(guides);
        }

        /// <summary>
        /// Removes the selected ruler guides and clears the selection
        /// </summary>
        public void ClearSelectRulerGuide()
        {
            // Removal must come before Clear, because the selection list itself is what gets
            // passed in.
            this.RemoveRulerGuides(_SelectedRulerGuides);

            _SelectedRulerGuides.Clear();

        }

        public IEnumerable<RulerGuide> CreateRulerGuides(IEnumerable<RulerGuideDefinition> definitions)
        {
            List<RulerGuide> guides = definitions.Select(CreateRulerGuide).CreateCopy();
            this.AddRulerGuides(guides);
            return guides;
        }

        public void AddRulerGuide(RulerGuide guide)
        {
            this.AddRulerGuides(EnumerableExtensions.EnumerateSequence(guide));
        }

        public void AddRulerGuides(IEnumerable<RulerGuide> guides)
        {
            guides = guides.CreateCopy();
            foreach (RulerGuide guide in guides)
                this.Insert(guide);

            // One event carries the whole batch and is raised only after every guide has been
            // placed.
            this.OnRulerGuidesAdded(new RefreshRulerGuideEventArgs(guides));

        }

        public void RemoveRulerGuides(IEnumerable<RulerGuide> guides)
        {
            guides = guides.CreateCopy();
            // A guide that is not in the list is skipped by List.Remove, but it is still reported
            // in the event.
            foreach (RulerGuide guide in guides)
                _RulerGuides.Remove(guide);

            this.OnRulerGuidesRemoved(new RefreshRulerGuideEventArgs(guides));
        }

        public void RemoveRulerGuide(RulerGuide guide)
        {
            this.RemoveRulerGuides(EnumerableExtensions.EnumerateSequence(guide));
        }

        public void ClearRulerGuides()
        {
            // The live list is passed in here; RemoveRulerGuides loops over its CreateCopy result
            // while removing from _RulerGuides.
            this.RemoveRulerGuides(this.RulerGuides);
        }

        public bool ContainsRulerGuide(Guid id)
        {
            return this.RulerGuides.Any(guide => guide.RulerGuideId == id);
        }

        protected override void OnLoadComplete()
        {
            var newList = new List<RulerGuide>();
            // Looping over a CreateCopy result lets duplicates be removed from _RulerGuides during
            // the loop; the first guide of each IsSameAs group is kept.
            foreach (var item in _RulerGuides.CreateCopy())
            {
                if (newList.Any(g => item.IsSameAs(g)))
                {
                    _RulerGuides.Remove(item);
                    continue;
                }
                newList.Add(item);
            }
            foreach (var item in newList)
            {
                // When ShowSelectionLine is true the guides become Document guides; when it is
                // false they become Generated guides.
                item.Type = this.ShowSelectionLine ? GuideType.Document : GuideType.Generated;
            }
            base.OnLoadComplete();
        }

        public RulerGuide GetRulerGuideById(Guid id)
        {
            return this.RulerGuides.FirstOrDefault(guide => guide.RulerGuideId == id);
        }

        private RulerGuide CreateRulerGuide(RulerGuideDefinition definition)
        {
            // A new guide takes the ShowSelectionLine value that is current when it is created.
            return new RulerGuide(this.Manager, definition, this.ShowSelectionLine);
        }
    }
}
