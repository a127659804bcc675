namespace GA0
{
    /// <summary>
    /// Base of build B's action pages whose rows are T nodes: the path picker builds each row with
    /// xjNj, and the panel that HFwl builds is shown below the picker and pointed at the current
    /// row whenever the editors refresh. Build A's twin is qgcH.dgcs, build C's hGS.LGi.
    /// </summary>
    public abstract class zAm<T> : QuaratiaRPTools.Extend.Window.ActionPathEditor where T : tkB.ActionPathNode, new()
    {
        private readonly xAo.HAa<T> panel;

        protected zAm(mRL.NRt diagram, Quaratia.DocumentModel.Interaction.IxAction action, iej.eew context)
            : base(context, diagram, action, xjNj)
        {
            panel = HFwl(context);
            mContent.lYUx(panel, true);
        }

        protected abstract xAo.HAa<T> HFwl(iej.eew context);

        protected override void UpdateEditors()
        {
            // The panel is pointed at the current row before the base refresh runs; a refresh
            // while the base constructor runs comes before the panel is built and skips it.
            panel?.YjNI((T)Editor.fZq());
            base.UpdateEditors();
        }

        /// <summary>
        /// Builds a fresh T for a picker row and binds it to the diagram object, the picker's
        /// action and its tree.
        /// </summary>
        public static jVJ.OVo xjNj(Nrec.ereL diagramObject, jVJ.OVo parentNode, cMl.EMj editor)
        {
            T node = new T();
            node.SetScope(editor.nGAY().KOxR());
            node.DiagramObject = diagramObject;
            node.Action = editor.fG97();
            node.SetTree(editor.nGAY());
            return node;
        }
    }
}
