/*
 * A settings panel that lays out two small, plain link buttons side by side in a grid with two
 * columns and one row. The first link sits at the near edge of its cell. The second gets
 * translated text, sits at the far edge, and is visible only while the active configuration allows
 * multiple servers, rechecked on every active-configuration change.
 */
using System.Windows.Forms;
using Quaratia.Core;
using Quaratia.Core.Project;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Core;
using Quaratia.Platform.Executables;
using Quaratia.Platform.Presentation;
using Quaratia.Platform.UI;
using Quaratia.Platform.UI.Layout;
using Quaratia.Platform.UI.Questions;
using Quaratia.Localization;
using LayoutElement = global::Qw3.kwG;

namespace Quaratia.UI.Settings
{
    public class WebServerSettingsPanel : DesignPanel
    {
        private LinkButton firstLink;
        private LinkButton secondLink;

        /// <summary>
        /// Setting this after construction only replaces the field; the layout cell keeps the
        /// button that was created in the constructor.
        /// </summary>
        public LinkButton FirstLink
        {
            get { return firstLink; }
            set { firstLink = value; }
        }

        public LinkButton SecondLink
        {
            get { return secondLink; }
            set { secondLink = value; }
        }

        public WebServerSettingsPanel()
        {
            this.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Fill });
            this.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
            this.SetSpacing(5d);

            // No text is set here, so it stays empty until other code sets it through FirstLink.
            FirstLink = new LinkButton
            {
                ControlSize = ControlSize.Small,
                Link = true,
                Plain = true
            };

            var firstLinkCell = new LayoutCell(LayoutAlignment.Near, LayoutAlignment.FitCenter, default(Margins));
            firstLinkCell.Content = FirstLink;

            SecondLink = new LinkButton
            {
                Text = Localizer.Translate(EncryptedStrings.Get(149590)),
                ControlSize = ControlSize.Small,
                Link = true,
                Plain = true
            };
            // The initializer runs after the constructor, so the Stretch values passed in are
            // overwritten, ending as Far horizontally and FitCenter vertically.
            var secondLinkCell = new LayoutCell(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Margins))
            {
                HorizontalAlignment = LayoutAlignment.Far,
                VerticalAlignment = LayoutAlignment.FitCenter,
                Content = SecondLink
            };

            this.AddChildren(new LayoutElement[] { firstLinkCell, secondLinkCell });

            // Sets the starting visibility, since the handler below runs only on later changes.
            SecondLink.Visible = Configurations.Active.AllowMultipleServers;
            Configurations.ActiveChanged += (sender, e) =>
            {
                SecondLink.Visible = Configurations.Active.AllowMultipleServers;
            };
        }
    }
}
