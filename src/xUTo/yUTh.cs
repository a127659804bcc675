using Quaratia.Constants;

namespace xUTo
{
    /// <summary>
    /// The platform's conventions that the services hand out (B12G.C123.D1pg()): which features
    /// the platform offers, which modifier keys do what, how shortcuts are shown and the list
    /// separator. Build C's twin is CtQ.ptA, whose Windows version is Bxjc.JxjB.
    /// </summary>
    public interface yUTh
    {
        bool XLJc();

        bool JLJg();

        bool YLJN();

        /// <summary>
        /// The modifier and key that a shortcut given as modifier and key is stored as on this
        /// platform.
        /// </summary>
        void CLJO(AxKeys modifier, AxKeys key, out AxKeys platformModifier, out AxKeys platformKey);

        /// <summary>
        /// The shortcut text shown in menus: modifier prefixes followed by the key; empty for no
        /// shortcut.
        /// </summary>
        string eLJj(CommandModel.Shortcuts.CommandShortcut shortcut);

        /// <summary>The key that turns snapping off while it is held.</summary>
        AxKeys CLJF();

        /// <summary>The command key of the platform's shortcuts.</summary>
        AxKeys SLJH();

        AxKeys wLJM();

        AxKeys FLJ9();

        AxKeys pLJL();

        AxKeys BLJs();

        /// <summary>The list separator of the current culture.</summary>
        string HLJT();
    }
}
