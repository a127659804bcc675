namespace qih
{
    using System.Security;
    using System.Threading.Tasks;
    using Quaratia.Annotations;
    using Quaratia.Branding;
    using Quaratia.Core.Services;
    using Quaratia.Extensions;
    using Quaratia.SharpZipLib.Zip;
    using TwoWayCollections;
    using utils;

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
