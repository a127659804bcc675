namespace eHJ
{
    /// <summary>
    /// A property editor as the property rows and the style panel see it: the edited value and its
    /// indeterminate flag, the property it edits, loading a property value into the editor, and
    /// subscribing to value changes. Build B holds it as vNR.JNY.
    /// </summary>
    public interface OHk
    {
        object Value { get; }

        bool Indeterminate { get; }

        Quaratia.Constants.PName dCMG();

        void pCMd(dxd7.PropertyValue a);

        void pCME(System.EventHandler a);
    }
}
