/*
 * Keeps a list of ruler guides sorted by Value and announces each batch insert or removal through
 * weak-referenced added and removed events. Every insert path ends in InsertRulerGuides, which
 * places each guide by binary search and then raises one added event for the batch. Every removal
 * path ends in RemoveRulerGuides. A separate just-added list remembers the guides passed to
 * AddRulerGuides, so they can later be taken out together by RemoveJustAddedRulerGuides. After
 * loading, duplicate guides are dropped and each remaining guide's type is set from IsFlow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BYW {
	[DebuggerDisplay("Count: {_RulerGuides.Count} ")]
	public class RulerGuideSpecification : pxsC.gxsT {

		/// <summary>
		/// Constructor
		/// </summary>
		public RulerGuideSpecification(gzw.qzn q) : base(q) {
		}

		public RulerGuideSpecification(gzw.qzn q, Guid id) : base(q, id) {
		}

		public override string TypeName {
			get {
				return "Package Specification";
			}
		}

        /// <summary>
        /// Decides the guide type set on each guide after loading, and the flag passed to each
        /// guide built by CreateAndAddRulerGuides.
        /// </summary>
        public bool IsFlow { get; set; }

		private readonly List<TYi.RulerGuide> _RulerGuides = new List<TYi.RulerGuide>();

		/// <summary>
		/// Holds the guides from AddRulerGuides calls since the last RemoveJustAddedRulerGuides;
		/// guides added by the other insert methods are not recorded here.
		/// </summary>
		private readonly List<TYi.RulerGuide> _JustAddedGuides = new List<TYi.RulerGuide>();

		/// <summary>
		/// Both handler lists are created on the first subscription, so raising an event with no
		/// subscribers does nothing.
		/// </summary>
		private global::Events.WeakEvent<kYe.RulerGuidesEventArgs> _rulerGuidesAddedHandlers;

		private global::Events.WeakEvent<kYe.RulerGuidesEventArgs> _rulerGuidesRemovedHandlers;


		public IEnumerable<TYi.RulerGuide> RulerGuides {
			get {
				return _RulerGuides;
			}
		}

		/// <summary>
		/// Finds the first index whose Value is greater than the new guide's, so guides with equal
		/// values keep their insertion order. With values 1, 3, 3, 5, inserting a 3 ends with lo =
		/// 3, after both existing 3s. The guide is then pointed back at this collection.
		/// </summary>
		private void AddGuideSorted(TYi.RulerGuide r) {
			var lo = 0;
			var hi = _RulerGuides.Count;

			while (lo != hi) {
				var mid = (lo + hi) / 2;
				if (r.Value < _RulerGuides[mid].Value)
					hi = mid;
				else
					lo = mid + 1;
			}

			_RulerGuides.Insert(lo, r);
			r.SetCollection(this);
		}

        public event EventHandler<kYe.RulerGuidesEventArgs> RulerGuidesAdded {
            add {
                if (_rulerGuidesAddedHandlers == null)
                    _rulerGuidesAddedHandlers = new global::Events.WeakEvent<kYe.RulerGuidesEventArgs>();
                _rulerGuidesAddedHandlers.Add(value, true);
            }
            remove {
                _rulerGuidesAddedHandlers?.Remove(value);
            }
        }
        protected void OnRulerGuidesAdded(kYe.RulerGuidesEventArgs e) {
            _rulerGuidesAddedHandlers?.Raise(this, e);
        }

        public event EventHandler<kYe.RulerGuidesEventArgs> RulerGuidesRemoved {
            add {
                if (_rulerGuidesRemovedHandlers == null)
                    _rulerGuidesRemovedHandlers = new global::Events.WeakEvent<kYe.RulerGuidesEventArgs>();
                _rulerGuidesRemovedHandlers.Add(value, true);
            }
            remove {
                _rulerGuidesRemovedHandlers?.Remove(value);
            }
        }
        protected void OnRulerGuidesRemoved(kYe.RulerGuidesEventArgs e) {
            _rulerGuidesRemovedHandlers?.Raise(this, e);
        }


        public bool IsJustAdded(TYi.RulerGuide guide) {
            return _JustAddedGuides.Contains(guide);
        }

        /// <summary>
        /// Add a collection of RulerGuides.
        /// </summary>
        /// <param name="rulerGuides"></param>
        public void AddRulerGuides(IEnumerable<TYi.RulerGuide> rulerGuides) {
            // The input is enumerated once, so the same guide instances go into both lists and a
            // lazy query is not run twice.
            rulerGuides = rulerGuides.ToList();

            _JustAddedGuides.AddRange(rulerGuides);

            InsertRulerGuides(rulerGuides);
        }

        /// <summary>
        /// Remove the just added RulerGuides.
        /// </summary>
        public void RemoveJustAddedRulerGuides() {
            // RemoveRulerGuides copies the list before this Clear runs, so the removed event still
            // carries the guides.
            RemoveRulerGuides(_JustAddedGuides);

            _JustAddedGuides.Clear();
        }

        /// <summary>
        /// Unlike AddRulerGuides, this does not mark the guides as just added. The returned list
        /// holds the created guides in input order.
        /// </summary>
        public IEnumerable<TYi.RulerGuide> CreateAndAddRulerGuides(IEnumerable<rYS.RulerGuideInfo> rulerGuides) {

            var convertedRulerGuides = rulerGuides.Select(CreateRulerGuide).ToList();

            InsertRulerGuides(convertedRulerGuides);

            return convertedRulerGuides;
        }

        /// <summary>
        /// Add the specified RulerGuide.
        /// </summary>
        /// <param name="rulerGuide"></param>
        public void AddRulerGuide(TYi.RulerGuide rulerGuide) {
            InsertRulerGuides(new[] { rulerGuide });
        }

		public void InsertRulerGuides(IEnumerable<TYi.RulerGuide> rulerGuides) {
			// The same snapshot is iterated and handed to the event, so subscribers see exactly
			// the guides that were inserted, even if the source changes afterwards.
			rulerGuides = rulerGuides.ToList();

			foreach (var rulerGuide in rulerGuides) {
				AddGuideSorted(rulerGuide);
			}
			// One event is raised per call, after all guides are in place, even when the batch is
			// empty.
			OnRulerGuidesAdded(new kYe.RulerGuidesEventArgs(rulerGuides));
		}

        /// <summary>
        /// Remove the specified RulerGuides.
        /// </summary>
        /// <param name="rulerGuides"></param>
        public void RemoveRulerGuides(IEnumerable<TYi.RulerGuide> rulerGuides) {
            // The copy is required because RemoveAllRulerGuides passes the live list itself, and
            // removing items while enumerating that list would throw.
            rulerGuides = rulerGuides.ToList();

            // List.Remove drops only the first matching entry and ignores guides that are not
            // present, but the event still lists every guide passed in.
            foreach (var rulerGuide in rulerGuides)
                _RulerGuides.Remove(rulerGuide);

            OnRulerGuidesRemoved(new kYe.RulerGuidesEventArgs(rulerGuides));
        }

        /// <summary>
        /// Remove the specified RulerGuide.
        /// </summary>
        /// <param name="rulerGuide"></param>
        public void RemoveRulerGuide(TYi.RulerGuide rulerGuide) {
            RemoveRulerGuides(new[] { rulerGuide });
        }

        public void RemoveAllRulerGuides() {
            RemoveRulerGuides(RulerGuides);
        }

        public bool HasRulerGuide(Guid id) {
            return RulerGuides.Any(guide => guide.RulerGuideId == id);
        }

        public TYi.RulerGuide GetRulerGuideById(Guid id) {

            // Linear scan that returns the first match, or default when no guide has the id.
            return RulerGuides.FirstOrDefault(guide => guide.RulerGuideId == id);
        }

        protected override void OnLoadComplete() {

			// Remove duplicate guides, keeping the first one of each.
			var uniqueRulerGuides = new List<TYi.RulerGuide>();

			// Iterates a copy because guides are removed from _RulerGuides inside the loop. Each
			// guide is compared with IsSameAs against every guide kept so far.
			foreach (var guide in _RulerGuides.ToList()) {
				if (uniqueRulerGuides.Any(g => guide.IsSameAs(g)))
					_RulerGuides.Remove(guide);
				else
					uniqueRulerGuides.Add(guide);
            }

			//set the type based on the guide type preference
			foreach (TYi.RulerGuide guide in uniqueRulerGuides)
				guide.Type = IsFlow ? Quaratia.DocumentModel.GuideType.FlowFixedGuide : Quaratia.DocumentModel.GuideType.GenericGuide;

			// The base step runs only after duplicates are removed and types are set.
			base.OnLoadComplete();
		}

        private TYi.RulerGuide CreateRulerGuide(rYS.RulerGuideInfo rulerGuide) {
            return new TYi.RulerGuide(Vmsi(), rulerGuide, IsFlow);
        }
	}
}
