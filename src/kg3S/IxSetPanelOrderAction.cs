namespace kg3S
{
    /// <summary>
    /// Panel order action; the only setting is whether to bring the panel to front.
    /// </summary>
    public class IxSetPanelOrderAction : Rgcl.lgcu<Quaratia.DocumentModel.Interaction.IxSetPanelOrderAction>
    {
        public bool BringToFront { get { return Ggca().X1An(OcJ9()); } set { Ggca().c1Ae(OcJ9(), value); } }
    }
}
