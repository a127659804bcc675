using Quaratia.DocumentModel.Interaction;

namespace p9P
{
    /// <summary>
    /// Build B's render state for one pass over a diagram: the target drawn to, the mask switches
    /// and the flags the editor sets before objects are drawn. Build A holds the same class as
    /// cyNs.RenderContext, build C as Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext.
    /// </summary>
    public class e94
    {
        private readonly lrbk.FrbA document;
        private bool maskMasters;
        private bool adornments;
        private bool overlayA;
        private bool overlayB;
        private bool conditionStates;
        private bool allLayers;
        private bool isolationOverride;
        private DrxM.prxs? clipBounds;
        private double contentScale;
        private double scale;
        public c9M.A9s ogec;

        /// <summary>
        /// The evaluator argument is taken for the callers' shape; nothing here reads it. Both
        /// scales start at 1.0.
        /// </summary>
        public e94(lrbk.FrbA document, bool maskHiddenObjects = false, bool maskDynamicPanels = false, IxEvaluator evaluator = null)
        {
            Lraj.eraw.uYtZJ6();
            this.document = document;
            MaskHiddenObjects = maskHiddenObjects;
            MaskDynamicPanels = maskDynamicPanels;
            contentScale = 1.0;
            scale = 1.0;
        }

        public bool MaskHiddenObjects { get; set; }

        public bool MaskDynamicPanels { get; set; }

        public bool MaskRepeaters { get; set; }

        public bool MaskHyperlinks { get; set; }

        public bool MaskImageMaps { get; set; }

        /// <summary>The surface drawing goes to.</summary>
        public lrbk.FrbA UgIt()
        {
            return document;
        }

        /// <summary>The surface the target wraps; overlays are drawn here.</summary>
        public lrbk.FrbA JgEr()
        {
            return UgIt().pF57();
        }

        public void JgE2(bool value)
        {
            maskMasters = value;
        }

        public bool CgEO()
        {
            return adornments;
        }

        public void WgEJ(bool value)
        {
            adornments = value;
        }

        public bool cgEu()
        {
            return overlayA;
        }

        public void rgEk(bool value)
        {
            overlayA = value;
        }

        public bool TgEF()
        {
            return overlayB;
        }

        public void IgEw(bool value)
        {
            overlayB = value;
        }

        public bool UgEW()
        {
            return conditionStates;
        }

        public void UgEs(bool value)
        {
            conditionStates = value;
        }

        public bool sgEV()
        {
            return allLayers;
        }

        public void IgED(bool value)
        {
            allLayers = value;
        }

        public bool hgET()
        {
            return isolationOverride;
        }

        public void YgEZ(bool value)
        {
            isolationOverride = value;
        }

        public void fgEm(DrxM.prxs? value)
        {
            clipBounds = value;
        }

        public void WgEL(double value)
        {
            contentScale = value;
        }

        public void EgEK(double value)
        {
            scale = value;
        }

        /// <summary>
        /// Paint options for fills drawn to this pass's target.
        /// </summary>
        public erxY.zrxi LgIN()
        {
            return new erxY.zrxi(UgIt());
        }
    }
}
