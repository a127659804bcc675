namespace Quaratia.Report
{
    /// <summary>
    /// One module of a report, found in a ModulesList by its name.
    /// </summary>
    public abstract class ReportModule
    {
        public string Name { get; set; }
    }
}
