namespace DxT6
{
    /// <summary>
    /// Something that can take the keyboard focus (build C), such as the diagram editor or a native
    /// text editor; a namespace container hands one out (vxTb.INamespaceContainer).
    /// </summary>
    public partial interface rxTZ
    {
        void Focus();

        /// <summary>What the focused object allows.</summary>
        Quaratia.Platform.Controls.Capabilities Capabilities { get; }
    }
}
