using System.Collections.Generic;
using System.Linq;

namespace mryS
{
    /// <summary>
    /// The parts of build B's document (build A's uODH.DOD9): the style sheet, the note field
    /// sets, and the adaptive view sets with the view the document is shown in.
    /// </summary>
    public abstract partial class bryn
    {
        /// <summary>The baseline view, used when no adaptive view set is active.</summary>
        public static readonly dln.ulx An2D = new dln.ulx((SzW.rz2)null, (olb.ElV)null) { Default = true };

        private List<olb.ElV> adaptiveViewSets = new List<olb.ElV>();

        private olb.ElV adaptiveViewSet;

        private bool editAllAdaptive;

        private dln.ulx currentAdaptiveView;

        partial void CreateParts()
        {
            StyleSheet = new Xre0.zreQ(this);
            DiagramObjectAnnotationFieldSet = new hrNL.erNt(this);
            PageFragmentAnnotationFieldSet = new hrNL.erNt(this);
        }

        public Xre0.zreQ StyleSheet { get; set; }

        public hrNL.erNt DiagramObjectAnnotationFieldSet { get; set; }

        public hrNL.erNt PageFragmentAnnotationFieldSet { get; set; }

        /// <summary>Assigning null stores an empty list, so this is never null.</summary>
        public IEnumerable<olb.ElV> AdaptiveViewSets
        {
            get { return adaptiveViewSets; }
            set { adaptiveViewSets = value == null ? new List<olb.ElV>() : value.ToList(); }
        }

        /// <summary>
        /// The first view of the current set that is its default; the baseline view when there is
        /// no set.
        /// </summary>
        public dln.ulx DefaultAdaptiveView
        {
            get { return adaptiveViewSet != null ? adaptiveViewSet.AdaptiveViews.FirstOrDefault(view => view.Default) ?? An2D : An2D; }
        }

        /// <summary>
        /// Whether edits apply to every adaptive view: always so with no set or a set without
        /// views, since there is only one layout then.
        /// </summary>
        public bool EditAllAdaptive
        {
            get { return editAllAdaptive || adaptiveViewSet == null || !adaptiveViewSet.AdaptiveViews.Any(); }
            set { editAllAdaptive = value; }
        }

        /// <summary>The view the document is shown in (null for the default view).</summary>
        public dln.ulx CurrentAdaptiveView
        {
            get { return currentAdaptiveView; }
            set { currentAdaptiveView = value; }
        }
    }
}
