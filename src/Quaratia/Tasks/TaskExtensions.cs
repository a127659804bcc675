/*
 * Attaches an empty continuation to a task, run only if the task faults and run synchronously on
 * the thread that completes it.
 */
using System.Threading.Tasks;


namespace Quaratia.Tasks {
    /// <summary>
    /// Ignore throws InvalidCastException when given a non-Task, and NullReferenceException when
    /// given null.
    /// </summary>
    public static class TaskExtensions {
        /// <summary>
        /// inline version of: Task.ContinueWith(x => { }, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
        /// </summary>
        public static void Ignore(this object task) {
            ((Task)task).ContinueWith(t => { }, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
