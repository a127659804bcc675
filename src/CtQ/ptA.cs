using Quaratia.Constants;

namespace CtQ
{
    /// <summary>
    /// The platform's conventions that the platform services hand out (PtI.Ft1.KCtS(),
    /// AppRuntime.AppHost.SitePageFileLookup): which features the platform offers, which modifier
    /// keys do what and how shortcuts are shown. Bxjc.JxjB is the Windows version; build A's twin
    /// is xUTo.yUTh.
    /// </summary>
    public interface ptA
    {
        bool gCnI();

        bool bCn9();

        bool NCnL();

        /// <summary>
        /// The modifier and key that a shortcut given as modifier and key is stored as on this
        /// platform.
        /// </summary>
        void eCnp(AxKeys modifier, AxKeys key, out AxKeys platformModifier, out AxKeys platformKey);

        /// <summary>Whether two key combinations are the same shortcut on this platform.</summary>
        bool PCnC(AxKeys a, AxKeys b);

        /// <summary>The command key of the platform's shortcuts.</summary>
        AxKeys JCnV();

        AxKeys VCnX();

        AxKeys LCnB();

        AxKeys FCnw();

        AxKeys VCnT();

        /// <summary>
        /// The shortcut text shown in menus: modifier prefixes followed by the key; empty for no
        /// shortcut.
        /// </summary>
        string nCn0(MelsaVan.Commands.Shortcuts.CommandShortcut shortcut);
    }
}
