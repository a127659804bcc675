/*
 * Binds a TargetNode to a diagram reference, which supplies the node's source name, its target
 * Guid through PanelState.vngU, and the diagram it refers to.
 */
using System;

namespace BZn {
    public class DiagramTargetNode : AZb.TargetNode {
        private readonly UreI.mre9 diagramReference;
        public override Guid GetTargetId() => ((global::Quaratia.Diagram.Interface.PanelState)diagramReference).vngU();
        public override string GetSourceName() => diagramReference.Name;

        public EIy.G9z GetReferencedDiagram() => diagramReference?.Diagram as EIy.G9z;
        /// <summary>
        /// Returns TypeName only when the referenced diagram is a G9z, and null otherwise.
        /// </summary>
        public override string gFmJ() {
            if (diagramReference == null) return null;
            if ((diagramReference?.Diagram as EIy.G9z) is EIy.G9z enm) return enm.TypeName;
            return null;
        }

        public override void IFmB(string value) {
        }
        public DiagramTargetNode(UreI.mre9 reference) {
            diagramReference = reference; 
        }
    }
}
