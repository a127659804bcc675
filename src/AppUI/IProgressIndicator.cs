/*
 * Declares a progress indicator with a write-only enabled flag and a running flag that can be read
 * and set. A state-changed handler can be added or removed, and its integer value can only be
 * read.
 */
namespace AppUI {
    public interface IProgressIndicator
    {
        [System.Runtime.CompilerServices.SpecialName] void SetEnabled(bool value);
        [System.Runtime.CompilerServices.SpecialName] bool GetIsRunning();
        [System.Runtime.CompilerServices.SpecialName] void SetIsRunning(bool value);
        [System.Runtime.CompilerServices.SpecialName] void AddStateChangedHandler(System.EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveStateChangedHandler(System.EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] int GetValue();
    }
}
