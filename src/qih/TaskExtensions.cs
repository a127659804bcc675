namespace qih
{
    using System.Security;
    using System.Threading.Tasks;
    using TwoWayCollections;

    /// <summary>
    /// Extensions for fire-and-forget tasks.
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// Attaches an empty continuation to the task that runs only when the task faults.
        /// </summary>
        public static void Ignore(this object task) =>
            ((Task)task).ContinueWith(t => { }, TaskContinuationOptions.OnlyOnFaulted);
    }
}
