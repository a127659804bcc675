/*
 * Gives fixed answers for an AxKeyProvider: most option switches are constants, the team-project
 * switch is read from the active configuration, and modifier keys are fixed to Control, Alt or
 * Control+Alt. It also builds readable key-combination text and supplies the culture list
 * separator and localized key names. No state is kept, so each property works out its value again
 * on every read.
 */
using System.Text;
using Quaratia.Constants;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quaratia.Localization;

namespace MelsaVan
{
    public class AXKeyProviderImpl : AxKeyProvider
    {
        #region AxKeyProvider Members

        public bool optionA
        {
            get { return true; }
        }

        public bool allowTeamProjects
        {
            // Read from the active configuration on every access rather than cached, so a change
            // of active configuration shows here at once.
            get { return global::Quaratia.Platform.Configuration.Configurations.Active.AllowTeamProjects; }
        }

        public bool optionB
        {
            get { return true; }
        }

        public bool optionC
        {
            get { return true; }
        }

        public bool optionD
        {
            get { return false; }
        }

        public bool optionE
        {
            get { return true; }
        }

        public bool optionF
        {
            get { return false; }
        }

        public bool optionG
        {
            get { return true; }
        }

        public bool optionH
        {
            get { return true; }
        }

        public bool isSpacebar
        {
            get { return false; }
        }

        public AxKeys modifierKeyA
        {
            get { return AxKeys.Control; }
        }

        public AxKeys modifierKeyB
        {
            get { return AxKeys.Alt; }
        }

        public AxKeys modifierKeyLine
        {
            get { return AxKeys.Control; }
        }

        public AxKeys modifierKeyRect
        {
            get { return AxKeys.ControlAlt; }
        }

        public AxKeys modifierKeyEllipse
        {
            get { return AxKeys.Control; }
        }

        public AxKeys modifierKeyForMove
        {
            get { return AxKeys.ControlAlt; }
        }

        /// <summary>
        /// Passes both inputs straight through with no remapping, so the caller gets back the same
        /// key code and modifiers it gave.
        /// </summary>
        public void getModifierKeys(AxKeys keyCode, AxKeys modifiers, out AxKeys key, out AxKeys modifier)
        {
            key = keyCode;
            modifier = modifiers;
        }

        /// <summary>
        /// Exact equality of the combined values, so a combined value such as Control+Alt does not
        /// match Control alone.
        /// </summary>
        public bool keysAreEqual(AxKeys generalKeys, AxKeys specificKeys)
        {
            return generalKeys == specificKeys;
        }

        public string listSeparator
        {
            // Depends on the current culture, so the separator can differ between machines and
            // users.
            get { return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator; }
        }

        /// <summary>
        /// A null key gives an empty string. Prefixes are always added in the order Ctrl, Alt,
        /// Shift, then the key's description, e.g. Control+Shift+S gives "Ctrl + Shift + " followed
        /// by the description of S.
        /// </summary>
        public string keyString(IAXKey key)
        {
            string result = "";

            if (key != null)
            {
                AxKeys pressed = key.key;

                if (Input.KeyUtil.HasControl(pressed))
                    result += "Ctrl + ";

                if (Input.KeyUtil.HasAlt(pressed))
                    result += "Alt + ";

                if (Input.KeyUtil.HasShift(pressed))
                    result += "Shift + ";

                result += Utils.EnumUtil.Description(Input.KeyUtil.GetKeyCode(pressed));
            }

            return result;
        }

        public string RightString
        {
            get { return Localizer.GetString("AxEvents_strKeySpacebar"); }
        }

        /// <summary>
        /// Looked up through the Localizer on every read, so the text follows the current UI
        /// language.
        /// </summary>
        public string UpString
        {
            get { return Localizer.GetString("AxEvents_strKeyUp"); }
        }

        public string DownString
        {
            get { return Localizer.GetString("AxEvents_strKeyDown"); }
        }

        public bool optionI
        {
            get { return true; }
        }

        public bool optionJ
        {
            get { return true; }
        }

        #endregion
    }
}
