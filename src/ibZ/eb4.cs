namespace ibZ
{
    /// <summary>
    /// Show type entry of the fade action's show type list: a label whose text names the show
    /// type for the action it is listed under, and which keeps the show type for the caller.
    /// </summary>
    public class eb4 : V0H.TextLabel
    {
        private readonly Quaratia.DocumentModel.Interaction.ShowType showType;

        public eb4(Quaratia.DocumentModel.Interaction.ShowType showType, Quaratia.DocumentModel.Interaction.FadeActionType action)
            : base(Quaratia.DocumentModel.Interaction.IxFadeWidgetAction.GetShowTypeText(showType, action))
        {
            this.showType = showType;
        }

        public Quaratia.DocumentModel.Interaction.ShowType iMGd()
        {
            return this.showType;
        }
    }
}
