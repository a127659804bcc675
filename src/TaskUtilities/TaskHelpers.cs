/*
 * Attaches an empty fault-only continuation to an object that must be a Task.
 */
using System.Threading.Tasks;

namespace TaskUtilities
{
    public static class TaskHelpers
    {
        public static void Ignore(this object task)
        {
            var t = task;
            ((Task)t).ContinueWith(_ => { }, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
