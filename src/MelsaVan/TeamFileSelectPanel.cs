/*
 * Builds a panel with a small caption above a bordered row that holds a file label and a browse
 * link, and records the project file chosen elsewhere. Clicks on the link are re-raised to
 * BrowseClicked subscribers through a weak event, so the panel itself does nothing to pick a file.
 * When panel data arrives as a ProjectFileInfo, its path, workspace, name and shortcut type are
 * copied into properties that only this class can set, and the name is shown in the label. Setting
 * FilePath reports readiness through the base ReadyChanged event, and ResetSelection clears it
 * again.
 */
using System;
using Quaratia.Localization;
using V0H;
using ClickEventArgs = global::C20.a2t;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;

namespace MelsaVan
{
    public class TeamFileSelectPanel : TeamPanelBase
    {
        /// <summary>
        /// Shows either the default prompt text or the selected file name; it is assigned once in
        /// the constructor.
        /// </summary>
        private readonly TextLabel m_FileLabel;
        private TextLabel m_CaptionLabel;
        private string m_FilePath;
        private string m_FileName;
        private string m_WorkspaceName;
        private global::Quaratia.Platform.ShortcutFileType m_ShortcutFileType;
        /// <summary>
        /// Backs BrowseClicked; it is created before the link's click handler is wired, so a click
        /// never finds it unset.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent m_BrowseClicked;

        public TeamFileSelectPanel()
        {
            // The main-thread check runs before any child control is created.
            ThreadGuard.EnsureMainThread();
            m_BrowseClicked = new global::pIyO.SimpleWeakEvent();
            SetSpacing(5d);
            var captionLabel = new TextLabel("", null, global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true)
            {
                Text = Localizer.Translate(StringTable.Get(167306))
            };
            captionLabel.SetSize(global::Quaratia.Platform.ControlSize.Small);
            this.m_CaptionLabel = captionLabel;

            // One track list gets a single fixed size of 30, the other a proportional track then a
            // content-fit track, which lines up with the two controls added below: label first,
            // link second.
            GridLayout fileBox = new GridLayout();
            fileBox.nshJ(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.Fixed(30d, double.MinValue) });
            fileBox.Oshq(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.OneProportion, MelsaVan.Models.Grid.GridTrackSize.Fit });
            // The border around this row is drawn by OnFileBoxPaint, not by the grid itself.
            fileBox.AddPaintHandler(new EventHandler<RenderEventArgs>(OnFileBoxPaint));

            // Starts with the same prompt text that ResetSelection restores.
            TextLabel target1 = new TextLabel("", null, global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
            target1.Text = Localizer.Translate(StringTable.Get(165932));
            target1.SetSize(global::Quaratia.Platform.ControlSize.RegularDoubleTall);
            target1.Margin = new global::Quaratia.RectD(5d, 0.0, 0.0, 0.0);
            this.m_FileLabel = target1;
            LinkLabel target2 = new LinkLabel();
            target2.SetMargin(new Margin(0.0, 8.0, 10.0, 8.0));
            LinkLabel linkLabel = target2;
            // Clicks go to OnBrowseLinkClick, which forwards the same sender and arguments to
            // BrowseClicked subscribers.
            linkLabel.AddClickHandler(new EventHandler<ClickEventArgs>(OnBrowseLinkClick));
            fileBox.AddControls(new Component[2]
            {
                this.m_FileLabel,
                linkLabel
            });
            AddChildren(new Component[2]
            {
                this.m_CaptionLabel,
                fileBox
            });
        }

        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
            // Readiness is derived only from the path being non-null: null reports false, and any
            // string, even an empty one, reports true.
            private set
            {
                m_FilePath = value;
                OnReadyChanged(m_FilePath != null);
            }
        }

        public string FileName
        {
            get
            {
                return m_FileName;
            }
            private set
            {
                m_FileName = value;
            }
        }

        public string WorkspaceName
        {
            get
            {
                return m_WorkspaceName;
            }
            private set
            {
                m_WorkspaceName = value;
            }
        }

        public global::Quaratia.Platform.ShortcutFileType ShortcutFileType
        {
            get
            {
                return m_ShortcutFileType;
            }
            private set
            {
                m_ShortcutFileType = value;
            }
        }

        /// <summary>
        /// Payloads that are not a ProjectFileInfo are ignored and leave all state unchanged.
        /// FilePath is set first, so ReadyChanged fires before WorkspaceName, FileName and
        /// ShortcutFileType are updated; a handler reading those during the event sees the previous
        /// values.
        /// </summary>
        protected internal override void OnPanelData(object sender, fQd.wQx.Pee e)
        {
            ProjectFileInfo fileInfo = e.ayD2() as ProjectFileInfo;
            if (fileInfo == null)
                return;
            FilePath = fileInfo.GetFilePath();
            WorkspaceName = fileInfo.GetWorkspaceName();
            // The displayed text is produced by TsDe on the caption label from the file name, so
            // it can differ from FileName, which keeps the name as returned.
            m_FileLabel.Text = m_CaptionLabel.TsDe(fileInfo.GetFileName(), 120.0, true, false);
            FileName = fileInfo.GetFileName();
            ShortcutFileType = fileInfo.GetShortcutFileType();
        }

        private void OnBrowseLinkClick(object sender, ClickEventArgs e)
        {
            this.m_BrowseClicked.Invoke(sender, e);
        }

        public event EventHandler BrowseClicked
        {
            add
            {
                m_BrowseClicked.Add(value, true);
            }
            remove
            {
                m_BrowseClicked.Remove(value);
            }
        }

        /// <summary>
        /// Restores the prompt and clears the path, which raises ReadyChanged with false. FileName,
        /// WorkspaceName and ShortcutFileType keep their last values.
        /// </summary>
        public void ResetSelection()
        {
            m_FileLabel.Text = Localizer.Translate(StringTable.Get(165932));
            FilePath = null;
        }

        /// <summary>
        /// Only fileBox registers this handler, so the sender cast always targets that grid. It
        /// draws a border on all sides of its bounds in the theme's primary border color.
        /// </summary>
        private void OnFileBoxPaint(object sender, RenderEventArgs e)
        {
            Component box = (Component)sender;
            BorderSpec border = new BorderSpec(1.0, global::Quaratia.Platform.BoxModel.BorderBox);
            border.SetBounds(box.GetBounds(), 2.0, global::Quaratia.Platform.Position.All);
            Renderer renderer = e.GetRenderer();
            global::XrKJ.WrKo color = global::hOX.TOf.Uqam().PrimaryBorderColor;
            renderer.DrawBorder(color.ToBrush(1.0), border);
        }
    }
}
