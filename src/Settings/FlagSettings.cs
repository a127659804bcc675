/*
 * Holds six independent boolean options, each an auto-property that starts as false.
 */
namespace Settings {
    public class FlagSettings
    {
        public bool OptionA { get; set; }

        public bool OptionB { get; set; }

        public bool OptionC { get; set; }

        public bool OptionD { get; set; }

        public bool OptionE { get; set; }

        public bool OptionF { get; set; }
    }
}
