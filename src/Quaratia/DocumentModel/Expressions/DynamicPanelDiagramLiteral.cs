/*
 * A literal that names one diagram of a DynamicPanel by pairing the panel's CF6.oFZ path with the
 * diagram's Guid. Text and index are looked up again on every read: the path is resolved with
 * j0JW(null), cast to DynamicPanel, and asked for the diagram with that Guid. LiteralValue packs
 * and unpacks the two values as a ValuePair, path first. The Guid-only and store-only constructors
 * leave the path null and the node Guid empty.
 */
using Localizer = global::Quaratia.Localization.Localizer;
namespace Quaratia.DocumentModel.Expressions
{
    using Quaratia.DocumentModel.Objects;
    using System;

    public class DynamicPanelDiagramLiteral : LiteralExpr 
    {
        #region Private Members

        private Guid m_NodeId;
        private CF6.oFZ m_PanelPath;

        #endregion

        #region Constructors

        public DynamicPanelDiagramLiteral(gzw.qzn s, Guid id) : base(s, id)
        {
        }

        public DynamicPanelDiagramLiteral(gzw.qzn s, CF6.oFZ path, Guid nodeId) : base(s)
        {
            DynamicPanelPath = path;
            m_NodeId = nodeId;
        }

        public DynamicPanelDiagramLiteral(gzw.qzn s) : base(s)
        {
        }

        #endregion

        #region Properties

        public override string LiteralTextValue
        {
            get
            {
                // A path that resolves to nothing or to a non-panel object, and a Guid the panel
                // does not know, both give the same localized missing text.
                var dp = DynamicPanelPath.j0JW(null) as DynamicPanel;
                if (dp == null) return Localizer.Instance.GetText("Element_Missing");
                var node = dp.GetPanelDiagram(m_NodeId);
                if (node != null)
                    return node.Name;
                return Localizer.Instance.GetText("Element_Missing");
            }
        }

        public CF6.oFZ DynamicPanelPath
        {
            get
            {
                return m_PanelPath;
            }
            private set
            {
                m_PanelPath = value;
            }
        }

        public override Object LiteralValue
        {
            get
            {
                // A new pair is built on every read, so changing the returned pair does not change
                // this literal.
                return new ValueTypes.ValuePair<CF6.oFZ, Guid>(DynamicPanelPath, m_NodeId);
            }
            set
            {
                // Value must be a pair of widget path and Guid, otherwise the cast throws.
                var tuple = (ValueTypes.ValuePair<CF6.oFZ, Guid>)value;
                DynamicPanelPath = tuple.First;
                m_NodeId = tuple.Second;
            }
        }

        public int PanelIndex
        {
            get
            {
                // An unresolved path gives index 0; otherwise the panel's own index for m_NodeId
                // is returned.
                var dp = DynamicPanelPath.j0JW(null) as DynamicPanel;
                if (dp != null)
                    return dp.GetPanelStateDiagramIndex(m_NodeId);
                return 0;
            }
        }

        public override string TypeName
        {
            get
            {
                return "DynamicPanelDiagram";
            }
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return LiteralTextValue;
        }

        #endregion
    }
}
