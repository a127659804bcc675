using System.Collections.Generic;

namespace qgcH
{
    /// <summary>
    /// Base of the action pages whose rows are T items: the path picker builds each row with
    /// JgcY, and every editor registered through cgcT is pointed at the current row whenever the
    /// editors refresh. Build C's twin is hGS.LGi.
    /// </summary>
    public abstract class dgcs<T> : GN7z.hN7p where T : ggTZ.kgTX, new()
    {
        private readonly SIDp.xID2 diagram;

        private readonly List<kgcm.lgct<T>> editors = new List<kgcm.lgct<T>>();

        protected dgcs(SIDp.xID2 diagram, Quaratia.DocumentModel.Interaction.IxAction action, qsM.MsA client)
            : base(client, diagram, action, JgcY)
        {
            this.diagram = diagram;
        }

        protected abstract kgcm.lgct<T> BLK1(qsM.MsA client);

        protected SIDp.xID2 Diagram => diagram;

        protected virtual XOFN.YOFg wLKU(qsM.MsA client) => cgcT(BLK1(client));

        /// <summary>
        /// Editors must be registered here, or they never receive a row when the selection
        /// changes.
        /// </summary>
        protected kgcm.lgct<T> cgcT(kgcm.lgct<T> editor)
        {
            editors.Add(editor);
            return editor;
        }

        protected override void UpdateEditors()
        {
            // Every registered editor is pointed at the same current row before the base refresh
            // runs.
            T target = (T)(object)fNDg().Sus();
            foreach (kgcm.lgct<T> editor in editors)
            {
                editor.Rgc0(target);
            }
            base.UpdateEditors();
        }

        /// <summary>
        /// Builds a fresh T for a picker row and binds it to the diagram object, the picker's
        /// action and its tree.
        /// </summary>
        public static fD0.rDe JgcY(YAA2.NAAJ diagramObject, fD0.rDe parentNode, NNRb.uNRj editor)
        {
            T model = new T();
            model.ycJF(editor.uNa6().ic2c());
            model.DiagramObject = diagramObject;
            model.Action = editor.VNRY();
            model.tCu(editor.uNa6());
            return model;
        }
    }
}
