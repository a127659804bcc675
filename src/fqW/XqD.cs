namespace fqW
{
    /// <summary>
    /// The body of a geometry panel (the toolbar adorner yqg.mqU or the collapsible panel
    /// Lq1.Eq5), driven by fqX.Eqp from the client's events.
    /// </summary>
    public interface XqD
    {
        /// <summary>Reads the selection again.</summary>
        void Update();

        /// <summary>Gives the keyboard focus to the first editor.</summary>
        void mCDS();

        /// <summary>Takes the focus away, when the client changes.</summary>
        void UCD5();

        /// <summary>Shows the bounds of a geometry edit while it runs.</summary>
        void SCDU(gxqi.Qxqy bounds, Quaratia.Platform.GeometryEditType editType);
    }
}
