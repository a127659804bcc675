namespace G2e
{
    /// <summary>
    /// The helpers of a2K for Quaratia.Platform.SpecialWidgets and Quaratia.Platform.TreeNodeFit,
    /// kept apart so the rest of a2K builds while those two enums are still missing.
    /// </summary>
    public static partial class a2K
    {
        #region SpecialWidgets

        public static bool Focused(this Quaratia.Platform.SpecialWidgets specialWidgets)
        {
            return (specialWidgets & Quaratia.Platform.SpecialWidgets.Focused) == Quaratia.Platform.SpecialWidgets.Focused;
        }

        public static bool AviG(this Quaratia.Platform.SpecialWidgets specialWidgets)
        {
            return (specialWidgets & Quaratia.Platform.SpecialWidgets.ThisItem) == Quaratia.Platform.SpecialWidgets.ThisItem;
        }

        public static bool Page(this Quaratia.Platform.SpecialWidgets specialWidgets)
        {
            return (specialWidgets & Quaratia.Platform.SpecialWidgets.Page) == Quaratia.Platform.SpecialWidgets.Page;
        }

        public static bool gviQ(this Quaratia.Platform.SpecialWidgets specialWidgets)
        {
            return (specialWidgets & Quaratia.Platform.SpecialWidgets.ParentFrame) == Quaratia.Platform.SpecialWidgets.ParentFrame;
        }

        public static bool WidgetsBelow(this Quaratia.Platform.SpecialWidgets specialWidgets)
        {
            return (specialWidgets & Quaratia.Platform.SpecialWidgets.WidgetsBelow) == Quaratia.Platform.SpecialWidgets.WidgetsBelow;
        }

        public static bool WidgetsRight(this Quaratia.Platform.SpecialWidgets specialWidgets)
        {
            return (specialWidgets & Quaratia.Platform.SpecialWidgets.WidgetsRight) == Quaratia.Platform.SpecialWidgets.WidgetsRight;
        }

        #endregion

        #region TreeNodeFit

        public static bool Wrap(this Quaratia.Platform.TreeNodeFit fit)
        {
            return fit == Quaratia.Platform.TreeNodeFit.Wrap;
        }

        #endregion
    }
}
