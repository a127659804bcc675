/*
 * Lets the user switch between publish types shown as localized texts. SetPublishType stores the
 * type, shows its description in Text and fills the item list with the other types that may be
 * chosen, through zYx7. GetPublishLocation maps the current text from CYxu.XY5c() back to a type
 * through Publish2Type. Full adds the Team choice and makes the texts end with the Cloud server
 * name instead of Web.
 */
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using DfF;
using ow4;
using TwoWayCollections;
using System.Collections.Generic;
using xwo;

namespace wws
{
    public class BwP : vwE
    {
        private readonly bool Full;
        private bool Overwrite;
        private bool UpdateConfig;
        private PublishType PublishType;
        /// <summary>
        /// Keys are the display texts computed at construction; Local has no entry.
        /// </summary>
        private readonly TwoWayDictionary<string, PublishType> Publish2Type;

        public BwP(bool full)
        {
            // Full must be set before the texts below are built, because GetServerType reads it.
            Full = full;

            Publish2Type = new TwoWayDictionary<string, PublishType>();
            Publish2Type.Add(InitialText, PublishType.Initial);
            Publish2Type.Add(OverwriteText, PublishType.Overwrite);
            Publish2Type.Add(UpdateText, PublishType.Update);
            Publish2Type.Add(TeamText, PublishType.Team);
        }

        public bool GetOverwrite()
        {
            return Overwrite;
        }

        public void SetOverwrite(bool overwrite)
        {
            // The item list is not rebuilt here; the new value is used at the next SetPublishType.
            Overwrite = overwrite;
        }

        public bool GetUpdateConfig()
        {
            return UpdateConfig;
        }

        public void SetUpdateConfig(bool updateConfig)
        {
            UpdateConfig = updateConfig;
            // Only the description is refreshed, since the Team description depends on
            // UpdateConfig.
            DisplayDescription(PublishType);
        }

        public PublishType GetPublishType()
        {
            return PublishType;
        }

        public void SetPublishType(PublishType value)
        {
            // The field is set first because both helpers read it through GetPublishType.
            PublishType = value;
            DisplayDescription(PublishType);
            ConfigureItems(PublishType);
        }

        private void DisplayDescription(PublishType value)
        {
            switch (GetPublishType())
            {
                case PublishType.Initial:
                    Text = nf1.i2JE(Strings.LocalHostText); break;
                case PublishType.Overwrite:
                    Text = nf1.i2JE(Strings.OverwriteHelpText); break;
                case PublishType.Team:
                    Text = GetUpdateConfig() ? nf1.i2JE(Strings.UpdateCssHelpText) : nf1.i2JE(Strings.TeamHelpText); break;
                case PublishType.Update:
                // Update and any value without its own case, including Local, show PublishText.
                default:
                    Text = nf1.i2JE(Strings.PublishText); break;
            }
        }

        private void ConfigureItems(PublishType value)
        {
            // Lists the types other than the current one. Update is offered only when Overwrite is
            // set, and Team only when Full is set. Example: Initial with Overwrite false and Full
            // true gives the Overwrite and Team texts.
            List<string> newList = new List<string>();
            switch (GetPublishType())
            {
                case PublishType.Initial:
                    newList.Add(OverwriteText);
                    if (GetOverwrite()) newList.Add(UpdateText);
                    if (Full) newList.Add(TeamText);
                    break;
                case PublishType.Overwrite:
                    newList.Add(InitialText);
                    if (GetOverwrite()) newList.Add(UpdateText);
                    if (Full) newList.Add(TeamText);
                    break;
                case PublishType.Update:
                    newList.AddRange(new string[] { InitialText, OverwriteText });
                    if (Full) newList.Add(TeamText);
                    break;
                // Local offers no other choices, so the list is emptied.
                case PublishType.Local:
                    break;
                case PublishType.Team:
                    newList.AddRange(new string[] { InitialText, OverwriteText });
                    if (GetOverwrite()) newList.Add(UpdateText);
                    break;
            }
            zYx7(newList);
        }

        public PublishType GetPublishLocation()
        {
            // Converts the currently shown text back to its type through the text-to-type side of
            // the dictionary.
            return Publish2Type[CYxu.XY5c()];
        }

        private string GetServerType()
        {
            // Full selects the Cloud name; otherwise the Web name is used.
            return !Full ? nf1.i2JE(Strings.Web) : nf1.i2JE(Strings.Cloud);
        }

        private string InitialText => nf1.i2JE(Strings.Initial + GetServerType());
        private string OverwriteText => nf1.i2JE(Strings.Overwrite + GetServerType());
        private string UpdateText => nf1.i2JE(Strings.Update + GetServerType());
        /// <summary>
        /// The Team text has no server-name suffix, unlike the other three.
        /// </summary>
        private string TeamText => nf1.i2JE(Strings.TeamProject);
    }
}
