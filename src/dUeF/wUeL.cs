namespace dUeF
{
    /// <summary>
    /// Keeps the stored state of the callouts (kUe9.QUes): a callout hands itself over when it is
    /// set up and again when it becomes shown.
    /// </summary>
    public interface wUeL
    {
        /// <summary>Sets the callout's shown flag from the stored settings.</summary>
        void HLvB(kUe9.QUes configs);

        /// <summary>Stores that the callout has been shown.</summary>
        void fLvY(kUe9.QUes configs);
    }
}
