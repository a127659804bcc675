/*
 * Adds publish modes to the split button. The chosen PublishType sets the main button's localized
 * caption, and the menu lists the other modes the user may switch to. Which modes appear depends
 * on whether the library is local and on whether multiple publishing is allowed. The label strings
 * double as keys of a map, so the text of the selected menu item can be turned back into a
 * PublishType. Setting SelectedPublishType refreshes the caption and the menu together.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.FontAbstraction;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Visual.Drawing;

namespace MelsaVan
{
    public class ThirdPartyOverwrite : SplitButton
    {
        private readonly bool _localLibrary;
        private bool _multiplePublish;
        private bool _diffInMasterName;
        private PublishType _selectedPublishType;

        /// <summary>
        /// Keys are the localized labels captured once at construction; MenuSelectedPublishType
        /// only resolves if the menu text matches them exactly.
        /// </summary>
        private readonly TypeMap<string, PublishType> _radioControlPublishType;
        public ThirdPartyOverwrite(bool localLibrary)
            : base()
        {
            _localLibrary = localLibrary;
            _radioControlPublishType = new TypeMap<string, PublishType>
            {
                { Initial, PublishType.Initial },
                { Overwrite, PublishType.Overwrite },
                { Update, PublishType.Update },
                { Team, PublishType.Team }
            };
        }

        /// <summary>
        /// Changing this value does not rebuild the menu; it only takes effect the next time
        /// SelectedPublishType is set.
        /// </summary>
        public bool MultiplePublish
        {
            get
            {
                return _multiplePublish;
            }
            set
            {
                _multiplePublish = value;
            }
        }

        /// <summary>
        /// Only the caption is refreshed, since the Team caption is the only one that depends on
        /// this flag.
        /// </summary>
        public bool DiffInMasterName
        {
            get
            {
                return _diffInMasterName;
            }
            set
            {
                _diffInMasterName = value;
                PublishTypeChanged(_selectedPublishType);
            }
        }

        public PublishType SelectedPublishType
        {
            get
            {
                return _selectedPublishType;
            }
            // The caption is updated first, then the menu is rebuilt with the alternatives to the
            // new value.
            set
            {
                _selectedPublishType = value;
                PublishTypeChanged(_selectedPublishType);
                UpdateMenuItems(_selectedPublishType);
            }
        }

        private void PublishTypeChanged(PublishType value)
        {
            switch (value)
            {
                case PublishType.Initial:
                    Text = LanguageManager.Instance.GetString(@"div_PublishDialogInitial");
                    break;
                case PublishType.Overwrite:
                    Text = LanguageManager.Instance.GetString(@"div_PublishDialogOverwrite");
                    break;
                case PublishType.Team:
                    if (DiffInMasterName)
                    {
                        Text = LanguageManager.Instance.GetString(@"div_PublishDialogTeamOverwrite");
                    }
                    else
                    {
                        Text = LanguageManager.Instance.GetString(@"div_PublishDialogTeamUpdate");
                    }
                    break;
                // Update, and any value not listed above, gets the update caption.
                default:
                    Text = LanguageManager.Instance.GetString(@"div_PublishDialogUpdate");
                    break;
            }
        }

        /// <summary>
        /// Each case lists every mode except the current one, each added only when its condition
        /// holds. For example, Update with a local library yields Initial, Overwrite, Team. Team is
        /// offered only for a local library, and Update only when MultiplePublish is true. Any
        /// other value leaves the menu empty.
        /// </summary>
        private void UpdateMenuItems(PublishType value)
        {
            var items = new List<string>();
            switch (value)
            {
                case PublishType.Initial:
                    items.Add(Overwrite);
                    if (MultiplePublish)
                    {
                        items.Add(Update);
                    }
                    if (_localLibrary)
                    {
                        items.Add(Team);
                    }
                    break;
                case PublishType.Overwrite:
                    items.Add(Initial);
                    if (MultiplePublish)
                    {
                        items.Add(Update);
                    }
                    if (_localLibrary)
                    {
                        items.Add(Team);
                    }
                    break;
                case PublishType.Update:
                    items.AddRange(new[] { Initial, Overwrite });
                    if (_localLibrary)
                    {
                        items.Add(Team);
                    }
                    break;
                case PublishType.Team:
                    items.AddRange(new[] { Initial, Overwrite });
                    if (MultiplePublish)
                    {
                        items.Add(Update);
                    }
                    break;
            }
            Items = items;
        }

        public PublishType MenuSelectedPublishType
        {
            get
            {
                // The selected item text is looked up in the label map built in the constructor.
                return _radioControlPublishType[m_menu.SelectedItemText];
            }
        }

        /// <summary>
        /// The result is appended to the resource key, so a library that is not local reads, for
        /// example, "div_PublishInitial2" instead of "div_PublishInitial".
        /// </summary>
        private string PublishFileStatus()
        {
            if (!_localLibrary)
            {
                return @"2";
            }
            else
            {
                return @"";
            }
        }

        private string Initial
        {
            get
            {
                return LanguageManager.Instance.GetString(string.Concat(@"div_PublishInitial", PublishFileStatus()));
            }
        }

        private string Overwrite
        {
            get
            {
                return LanguageManager.Instance.GetString(string.Concat(@"div_PublishOverwrite", PublishFileStatus()));
            }
        }

        private string Update
        {
            get
            {
                return LanguageManager.Instance.GetString(string.Concat(@"div_PublishUpdate", PublishFileStatus()));
            }
        }

        /// <summary>
        /// Unlike the other labels, this key takes no library suffix.
        /// </summary>
        private string Team
        {
            get
            {
                return LanguageManager.Instance.GetString(@"frmPublishPrompt 35");
            }
        }
    }
}
