namespace Quaratia.Client.Import
{
    /// <summary>
    /// The pages of the import wizard, in the order the wizard walks them: choose pages or
    /// masters, review the packages, then one page for each kind of project data to bring over,
    /// the summary, and Finish.
    /// </summary>
    public enum ImportSteps
    {
        SelectPages,
        SelectMasters,
        ReviewPackagesToImport,
        ImportGeneratorConfig,
        ImportNotes,
        ImportFieldSet,
        ImportPageStyles,
        ImportStyles,
        ImportVariables,
        ImportGuides,
        ImportAdaptiveViewSets,
        ImportSummary,
        Finish
    }
}
