/*
 * Answers a fixed set of keyboard and platform questions for a non-Mac setup through the eOe
 * members it implements. Every boolean flag is a constant except AreKeyModdingSupported, which
 * reads Configurations.Active.AllowTeamProjects. Modifier roles map to Control, Alt or ControlAlt,
 * and KeysForCondition passes keys through unchanged. StringForEventKeys turns a command shortcut
 * into display text by joining modifier prefixes and the key's description.
 */
using Quaratia.Constants;
using AON;
using crkW = Quaratia.Commands.Shortcuts.CommandShortcut;
using hUM;
using Quaratia.Platform.Configuration;
using DfF;
using fraD;
using Dix;
using System.Globalization;

namespace KrvD
{
    public class IrvI : eOe
    {
        public bool HasKeyModdingSupport
        {
            get
            {
                return true;
            }
        }

        public bool AreKeyModdingSupported
        {
            get
            {
                // Read on every get rather than cached, so the result follows whatever
                // configuration is active at the time of the call.
                return Configurations.Active.AllowTeamProjects;
            }
        }

        public bool AreMods2ProperlyDetected
        {
            get
            {
                return true;
            }
        }

        public bool SupportsCommandKey
        {
            get
            {
                return true;
            }
        }

        public bool IsMacPlatform
        {
            get
            {
                return false;
            }
        }

        public bool HasModifierKeyBehaviorChanged
        {
            get
            {
                return true;
            }
        }

        public bool AreMods2ModsExclusive
        {
            get
            {
                return false;
            }
        }

        public bool SupportsSecondaryModifier
        {
            get
            {
                return true;
            }
        }

        public bool SupportsDragModifiers
        {
            get
            {
                return true;
            }
        }

        public bool CanHaveMac
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Both keys are copied through untouched, so callers get back exactly the primary and
        /// secondary keys they passed in.
        /// </summary>
        public void KeysForCondition(AxKeys inputPrimary, AxKeys inputSecondary, out AxKeys outputPrimary, out AxKeys outputSecondary)
        {
            outputPrimary = inputPrimary;
            outputSecondary = inputSecondary;
        }

        /// <summary>
        /// Compares the whole values with ==, with no masking or comparison of individual
        /// modifiers.
        /// </summary>
        public bool AreModifiersEqual(AxKeys key1, AxKeys key2)
        {
            return key1 == key2;
        }

        public AxKeys Mod1InteractionKey
        {
            get
            {
                return AxKeys.Control;
            }
        }

        public AxKeys Mod1ModificationKey
        {
            get
            {
                return AxKeys.Alt;
            }
        }

        public AxKeys Mod2InteractionKey
        {
            get
            {
                return AxKeys.Control;
            }
        }

        /// <summary>
        /// Mod2 modification uses the ControlAlt combination, while both interaction keys use plain
        /// Control.
        /// </summary>
        public AxKeys Mod2ModificationKey
        {
            get
            {
                return AxKeys.ControlAlt;
            }
        }

        public AxKeys CurrentOSMod1Key
        {
            get
            {
                return AxKeys.Control;
            }
        }

        public AxKeys CurrentOSMod2Key
        {
            get
            {
                return AxKeys.ControlAlt;
            }
        }

        /// <summary>
        /// Follows the current culture, for example a comma under en-US, so the separator can
        /// differ when the thread's culture changes.
        /// </summary>
        public string SeparatorString
        {
            get
            {
                return CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            }
        }

        /// <summary>
        /// A null shortcut gives an empty string. Otherwise the text is built in a fixed order:
        /// Control prefix, then Shift, then Alt, then the description of the key code from
        /// KeyExtensions.GetKeyCode. A shortcut holding Control and Shift yields the Control text,
        /// then the Shift text, then the key description.
        /// </summary>
        public string StringForEventKeys(crkW mc)
        {
            if (mc == null)
            {
                return "";
            }
            string text = "";
            AxKeys key = mc.XcKr();
            if (KeyExtensions.HasControl(key))
            {
                text = text + xraI.qESJ(559010);
            }
            if (KeyExtensions.HasShift(key))
            {
                text = text + xraI.qESJ(559024);
            }
            if (KeyExtensions.HasAlt(key))
            {
                text = text + xraI.qESJ(559040);
            }
            return text + aUs.Description(KeyExtensions.GetKeyCode(key));
        }

        /// <summary>
        /// Each of the three key label properties passes text from xraI.qESJ through nf1.i2JE on
        /// every get, with no caching.
        /// </summary>
        public string ConditionKey
        {
            get
            {
                return nf1.i2JE(xraI.qESJ(559052));
            }
        }

        public string PrimaryKey
        {
            get
            {
                return nf1.i2JE(xraI.qESJ(559068));
            }
        }

        public string SecondaryKey
        {
            get
            {
                return nf1.i2JE(xraI.qESJ(559084));
            }
        }

        public bool MoveDeleteUseSimpleKeys
        {
            get
            {
                return true;
            }
        }

        public bool CanShowBuild
        {
            get
            {
                return true;
            }
        }
    }
}
