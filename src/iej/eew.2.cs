namespace iej
{
    /// <summary>The part of eew that opens floating windows (Nod.Bo3).</summary>
    public partial class eew
    {
        /// <summary>
        /// Opens the tool box container in a floating window of this client, at the bounds moved
        /// back by the offset, and focuses it (build C: iCve).
        /// </summary>
        public void vFKa(rbJ.jbo container, DrxM.prxs bounds, bool restoreLocation = false, irxv.srxh offset = default(irxv.srxh))
        {
            Nod.Bo3 window = Nod.Bo3.pqn(container, floatingWindows, new DrxM.prxs(bounds.Location - offset, bounds.Size));
            window.Show();
            window.Focus();
        }

        /// <summary>
        /// Shows the repeater data view in its own floating window at the bounds; unlike a tool
        /// box, the focus goes back to the diagram editor (build C: ShowCallout).
        /// </summary>
        public void DFKf(XBw.FloatingEditorFrame content, DrxM.prxs bounds)
        {
            Nod.Bo3 window = Nod.Bo3.Create(content, floatingWindows, bounds);
            window.Show();
            Editor.Focus();
        }
    }
}
