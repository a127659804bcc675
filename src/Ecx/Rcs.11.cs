namespace Ecx{
    /// <summary>
    /// Rcs's inline-link writer, out of build: it waits on IxTarget.GetHyperlinkForPrototype, which
    /// the readable IxTarget lacks (build A's S1qu; no build holds its body, and it needs strings
    /// the build hides).
    /// </summary>
    public static partial class Rcs{
        public static string v0Sp(this object source, object generator){
            cBB.QBo gen = (cBB.QBo)generator;
            Quaratia.DocumentModel.Objects.InlineLink link = (Quaratia.DocumentModel.Objects.InlineLink)((D2x.C2s)source).NvuA();
            string elementId = gen.CreatePathId(link);
            OBh.dBc output = new OBh.dBc();
            output.g0Nd = gen.Y0e9();
            Quaratia.DocumentModel.Interaction.IxLinkAction action = null;
            // A link action is looked up only when the generator allows it; otherwise the link is
            // written as plain text with no target.
            if(gen.IsInRepeater){
                action = link.SingleClickLinkAction;
            }
            // Dynamic links are also written without a hyperlink.
            if(action != null && !action.IsDynamicLink){
                output.l0Nh(elementId, wxDc.FxDB.bJku(323112), link.Name, link.ToolTip, action.Target.GetHyperlinkForPrototype(gen.K0eB(), false, false), wxDc.FxDB.bJku(323134));
            }else{
                output.l0Nh(elementId, wxDc.FxDB.bJku(319866), link.Name, link.ToolTip, null, null);
            }
            return output.B0N7().ToString();
        }
    }
}
