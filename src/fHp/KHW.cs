namespace fHp
{
    /// <summary>
    /// A place where a dragged panel can be docked (a dock column, a tab container or the dock
    /// panel's splitter): it finds the target under a point and takes the panel.
    /// </summary>
    public interface KHW
    {
        /// <summary>Docks the dropped panel here; false when it was not taken.</summary>
        bool MCM6(GnV.JnP a);

        /// <summary>The divider the panel would be docked at, or null.</summary>
        FAK.GridDividerBase uCMs();

        /// <summary>Sets the divider the panel would be docked at; null clears it.</summary>
        void GCMU(FAK.GridDividerBase a);

        /// <summary>The drop target under the point (in this control's coordinates), or null.</summary>
        fHp.KHW FCM4(global::Geometry.Vector2D a);
    }
}
