using Quaratia.Constants;

namespace AON
{
    /// <summary>
    /// The platform's keyboard rules (build B): modifier keys and their display text, as the
    /// services hand them out (B7o.O78.tqy7()). KrvD.IrvI is the Windows one.
    /// </summary>
    public interface eOe
    {
        /// <summary>The keys a condition uses for the given modifiers and key.</summary>
        void KeysForCondition(AxKeys inputPrimary, AxKeys inputSecondary, out AxKeys outputPrimary, out AxKeys outputSecondary);

        /// <summary>The display text of the shortcut's keys.</summary>
        string StringForEventKeys(Quaratia.Commands.Shortcuts.CommandShortcut mc);
    }
}
