using Quaratia.Constants;

namespace PlatformKeyboard
{
    /// <summary>
    /// Keyboard conventions of the current platform.
    /// </summary>
    public interface IKeyboardConventions
    {
        bool Option1 { get; }
        bool Option2 { get; }
        bool Option3 { get; }
        bool Option4 { get; }
        bool Option5 { get; }
        bool Option6 { get; }
        bool Option7 { get; }
        bool Option8 { get; }

        /// <summary>
        /// Maps a key and modifiers to the platform's equivalents.
        /// </summary>
        void TranslateKeys(AxKeys key, AxKeys modifiers, out AxKeys translatedKey, out AxKeys translatedModifiers);

        bool IsMatch(AxKeys key, AxKeys modifiers);

        AxKeys Key1 { get; }
        AxKeys Key2 { get; }
        AxKeys Key3 { get; }
        AxKeys Key4 { get; }
        AxKeys Key5 { get; }
        AxKeys Key6 { get; }

        string Label1 { get; }

        string GetLabel(CommandModel.Shortcuts.CommandShortcut value);

        string Label2 { get; }
        string Label3 { get; }
        string Label4 { get; }

        bool Option9 { get; }
        bool Option10 { get; }

        /// <summary>
        /// The main shortcut modifier; Control on platforms without one of their own (net48 has no
        /// default interface bodies, so each implementation returns it).
        /// </summary>
        AxKeys DefaultModifier { get; }
    }
}
