/*
 * Provides a control for choosing among four publish types: Initial, Overwrite, Update and Team.
 * The constructor builds a two-way map between display labels and types. Setting the current type
 * through WsCw refreshes the shown text and hands hsZ8 the labels of the other types that may be
 * chosen. lsCh maps the label from dsZn.bskG() back to a type. Three flags shape the result:
 * includeTeam is fixed at construction, while includeUpdate and teamFlag can be set later.
 */
using System;
using System.Collections.Generic;
using hVv;
using TwoWayCollections;
using enR;
using wxDc;
using VxDz;
using Quaratia.Platform.WindowlessControls;

namespace lny
{
    public class Lnb : Tn6
    {
        /// <summary>
        /// Fixed for the control's lifetime, so the label suffix and whether Team is ever offered
        /// cannot change after construction.
        /// </summary>
        private readonly Boolean includeTeam;

        public Lnb(Boolean includeTeamOption)
        {
            txDm.oWct5B();
            // Must be assigned before the labels are built, because GetSuffix reads it while each
            // label is computed.
            includeTeam = includeTeamOption;
            global::TwoWayCollections.TwoWayDictionary<String, PublishType> labels = new global::TwoWayCollections.TwoWayDictionary<String, PublishType>();
            labels.Add(GetInitialLabel(), PublishType.Initial);
            labels.Add(GetOverwriteLabel(), PublishType.Overwrite);
            labels.Add(GetUpdateLabel(), PublishType.Update);
            labels.Add(GetTeamLabel(), PublishType.Team);
            typesByLabel = labels;
        }

        /// <summary>
        /// Decides whether Update is offered as an alternative, except while Update is itself the
        /// current type.
        /// </summary>
        private Boolean includeUpdate;
        public Boolean TsZr()
        {
            return includeUpdate;
        }
        /// <summary>
        /// Only stores the flag and does not rebuild the options, so set it before WsCw for the
        /// change to appear.
        /// </summary>
        public void isZp(Boolean value)
        {
            includeUpdate = value;
        }

        private Boolean teamFlag;
        public Boolean zsZA()
        {
            return teamFlag;
        }
        /// <summary>
        /// Refreshes the text at once, because the Team caption depends on this flag; the options
        /// do not depend on it.
        /// </summary>
        public void dsZj(Boolean value)
        {
            teamFlag = value;
            UpdateText(publishType);
        }

        private PublishType publishType;
        public PublishType gsZz()
        {
            return publishType;
        }
        /// <summary>
        /// The setter is the only place that rebuilds both the caption and the alternatives list.
        /// </summary>
        public void WsCw(PublishType value)
        {
            publishType = value;
            UpdateText(publishType);
            UpdateOptions(publishType);
        }

        /// <summary>
        /// Picks the caption from the current type; any type not listed, including Initial, falls
        /// to the default text.
        /// </summary>
        private void UpdateText(PublishType type)
        {
            switch (gsZz()) {
                case PublishType.Update:
                    Text = VV2.DT1g(FxDB.bJku(102502));
                    break;
                case PublishType.Overwrite:
                    Text = VV2.DT1g(FxDB.bJku(394014));
                    break;
                case PublishType.Team:
                    String text;
                    if (zsZA()) {
                        text = VV2.DT1g(FxDB.bJku(394074));
                    } else {
                        text = VV2.DT1g(FxDB.bJku(394048));
                    }
                    Text = text;
                    break;
                default:
                    Text = VV2.DT1g(FxDB.bJku(21894));
                    break;
            }
        }

        /// <summary>
        /// Lists every type except the current one, filtered by the flags. For example, Overwrite
        /// with includeUpdate true and includeTeam false gives Initial, then Update.
        /// </summary>
        private void UpdateOptions(PublishType type)
        {
            List<String> options = new List<String>();
            switch (gsZz()) {
                case PublishType.Initial:
                    options.Add(GetOverwriteLabel());
                    if (TsZr()) {
                        options.Add(GetUpdateLabel());
                    }
                    if (includeTeam) {
                        options.Add(GetTeamLabel());
                    }
                    break;
                // Update is current here, so only Initial, Overwrite and possibly Team are listed,
                // and includeUpdate is not checked.
                case PublishType.Update:
                    options.AddRange(new String[] {
                        GetInitialLabel(), GetOverwriteLabel()
                    });
                    if (includeTeam) {
                        options.Add(GetTeamLabel());
                    }
                    break;
                case PublishType.Overwrite:
                    options.Add(GetInitialLabel());
                    if (TsZr()) {
                        options.Add(GetUpdateLabel());
                    }
                    if (includeTeam) {
                        options.Add(GetTeamLabel());
                    }
                    break;
                // Team is current here, so includeTeam is not checked.
                case PublishType.Team:
                    options.AddRange(new String[] {
                        GetInitialLabel(), GetOverwriteLabel()
                    });
                    if (TsZr()) {
                        options.Add(GetUpdateLabel());
                    }
                    break;
            }
            hsZ8(options);
        }

        private readonly global::TwoWayCollections.TwoWayDictionary<String, PublishType> typesByLabel;
        /// <summary>
        /// Reverses the label chosen in dsZn into its publish type, using the same strings built at
        /// construction.
        /// </summary>
        public PublishType lsCh()
        {
            return typesByLabel[dsZn.bskG()];
        }

        /// <summary>
        /// Shared by the Initial, Overwrite and Update labels so that they match the form used in
        /// typesByLabel.
        /// </summary>
        private String GetSuffix()
        {
            if (includeTeam) {
                return VV2.DT1g(FxDB.bJku(109812));
            }
            return VV2.DT1g(FxDB.bJku(394110));
        }
        private String GetInitialLabel()
        {
            return VV2.DT1g(FxDB.bJku(394128) + GetSuffix());
        }
        private String GetOverwriteLabel()
        {
            return VV2.DT1g(FxDB.bJku(394166) + GetSuffix());
        }
        private String GetUpdateLabel()
        {
            return VV2.DT1g(FxDB.bJku(394210) + GetSuffix());
        }
        /// <summary>
        /// Unlike the other labels, this one takes no suffix.
        /// </summary>
        private String GetTeamLabel()
        {
            return VV2.DT1g(FxDB.bJku(394244));
        }
    }
}
