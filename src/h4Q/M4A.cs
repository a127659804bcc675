namespace h4Q
{
    /// <summary>
    /// The style editor of the style manager dialog (oLB.PLY, readable twin StyleDesignerControl's
    /// StyleDesignerEditor): the full style editor (z4y.G4b) with the two settings the dialog makes
    /// on it. The dialog reads and sets the edited style through PropertiesEditor.Style and hides
    /// rows through SetItemsVisible.
    /// </summary>
    public class M4A : z4y.G4b
    {
        public M4A()
            : base()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// True while a custom style is edited, false for the default style: only a custom style
        /// can leave a property to its base style, so only then are the override check boxes shown
        /// (twin: StyleDesignerEditor.IsCustomStyle).
        /// </summary>
        public void Phng(bool isCustomStyle)
        {
            ShowCheckBoxes = isCustomStyle;
        }

        /// <summary>
        /// Ties the editor to the style sheet whose styles it edits: the base-style row lists that
        /// sheet's styles (twin: StyleDesignerEditor.Attach).
        /// </summary>
        public void dhSN<T>(Quaratia.Types.Repositorydef.StyleReposity<T> styles) where T : XxxR.jxx6
        {
            SetBaseStyles<T>(styles);
        }
    }
}
