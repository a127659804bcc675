/*
 * Builds a panel that stacks a title, a project label showing the name and description, a bordered
 * row holding a share URL label and a copy button, and a footer label. The project and URL labels
 * act as links: hovering swaps their font, and clicking passes a URL to O78.jq5V().HF7B. The
 * project label uses the stored ProjectUrl, and the URL label uses its own text, which ShareUrl
 * sets from outside. The copy button puts that same URL text on the clipboard. Two static
 * accessors expose a shared _instance field.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using B7o;
using cwp;
using DfF;
using eCr;
using fraD;
using hOX;
using hUM;
using I45;
using k4L;
using lrbk;
using N7s;
using NrVy;
using P57;
using PrKP;
using Qw3;
using sO9;
using srkn;
using sWC;
using t7O;
using ShapeGeometry;
using xrnm;
using XrKJ;
using zrxP;

namespace N4H
{
    public partial class UpdateProjectDescriptionSharedPanel : AwM, U4t
    {
        private MCy _urlLabel;
        private MCy _projectLabel;
        /// <summary>
        /// Set only through ProjectUrl and read when the project label is clicked, so it must be
        /// set before that click.
        /// </summary>
        private string _projectUrl;
        /// <summary>
        /// Read by HasNoInstance and GetInstance; no shown member assigns it.
        /// </summary>
        private static UpdateProjectDescriptionSharedPanel _instance;

        public UpdateProjectDescriptionSharedPanel(string projectName, string projectDescription)
          : base(true, 0.0, true, (IEnumerable<kwG>) null)
        {
            this.InitializeUI(projectName, projectDescription);
        }

        /// <summary>
        /// Fixed to Team whatever the panel's state.
        /// </summary>
        public PublishType PublishType
        {
            get
            {
                return PublishType.Team;
            }
        }

        private void InitializeUI(string name, string description)
        {
            this.PYL2(new prKz(18.0, 40.0, 18.0, 7.0));

            MCy titleLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.fqBU(ControlSize.RegularTall);
            titleLabel.HorizontalAlignment = AxStringAlignment.Center;
            titleLabel.Text = nf1.i2JE(xraI.qESJ(145090));

            MCy projectLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            projectLabel.fqBU(ControlSize.RegularTall);
            projectLabel.HorizontalAlignment = AxStringAlignment.Center;
            projectLabel.PYL2(new prKz(0.0, 2.0, 0.0, 0.0));
            projectLabel.Font = TOf.Current.uqHr().UnWP();
            projectLabel.Cursor = frkx.Oc9I();
            this._projectLabel = projectLabel;
            // Must come after _projectLabel is assigned and its Font set, because SetProjectText
            // reads both; called earlier, it would dereference a null field.
            this.SetProjectText(name, description);
            this._projectLabel.eYmH(new EventHandler<H55>(this.ProjectLabel_Click));
            this._projectLabel.jYoy(new EventHandler(this.Link_HoverChanged));

            MCy urlLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            urlLabel.Font = TOf.Current.uqHr().UnWP();
            urlLabel.FF7y(xraI.qESJ(136952));
            urlLabel.Cursor = frkx.Oc9I();
            this._urlLabel = urlLabel;
            this._urlLabel.eYmH(new EventHandler<H55>(this.UrlLabel_Click));
            this._urlLabel.jYoy(new EventHandler(this.Link_HoverChanged));

            // Its click handler copies the URL label's text, so the button depends on _urlLabel
            // being created first.
            MWO copyButton = new MWO(c77.file_copy, wrnp.ncIT, false, false, (Func<xrK4, xrK4>) null);
            copyButton.LYL7(new wrnp(10.0, 12.0));
            copyButton.bYLx(false);
            copyButton.eYmH(new EventHandler<H55>(this.GG7Q));

            AwM urlRow = new AwM(true, 0.0, true, (IEnumerable<kwG>) null);
            urlRow.Vertical = false;
            urlRow.NYxC(10.0);
            urlRow.LYU6(new kwG[] { this._urlLabel, copyButton });

            // Centers the label-and-button row horizontally inside the wider bordered box, while
            // Fit keeps its height to its content.
            UIBase urlContainer = new UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(prKz));
            urlContainer.VerticalAlignment = LayoutAlignment.Fit;
            urlContainer.HorizontalAlignment = LayoutAlignment.Center;
            urlContainer.Content = urlRow;
            urlContainer.PYL2(new prKz(0.0, 3.0));

            AwM urlBox = new AwM(true, 0.0, true, (IEnumerable<kwG>) null);
            urlBox.PYL2(new prKz(0.0, 17.0, 0.0, 0.0));
            urlBox.LYU6(new kwG[] { urlContainer });
            // The border is drawn in the paint handler, not by any child, so it follows the box's
            // current bounds on every paint.
            urlBox.SYhT(new EventHandler<v7P>(this.UrlBox_Paint));

            MCy footerLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            footerLabel.fqBU(ControlSize.RegularTall);
            footerLabel.PYL2(new prKz(13.0, 20.0, 0.0, 0.0));
            footerLabel.Text = nf1.i2JE(xraI.qESJ(147702));

            // The four parts are added in the order they appear.
            this.LYU6(new kwG[] { titleLabel, this._projectLabel, urlBox, footerLabel });
        }

        public void SetProjectText(string name, string description)
        {
            // Passes name, description, the value 200.0 and the label's current font to V4F.kGOz,
            // and shows the returned text; a later font change does not reformat text already set.
            this._projectLabel.Text = V4F.kGOz(name, description, 200.0, this._projectLabel.Font);
        }

        private void Link_HoverChanged(object sender, EventArgs e)
        {
            MCy label = (MCy) sender;
            bool hovered = label.FYQh();
            // UnWP is the font both link labels start with, so leaving hover restores the starting
            // font, and entering hover switches to the NnWM variant.
            label.Font = hovered ? label.Font.NnWM() : label.Font.UnWP();
        }

        private void ProjectLabel_Click(object sender, H55 e)
        {
            O78.jq5V().HF7B(this.ProjectUrl);
        }

        public string ProjectUrl
        {
            get
            {
                return this._projectUrl;
            }
            set
            {
                this._projectUrl = value;
            }
        }

        public string ShareUrl
        {
            set
            {
                // An equal value leaves the label untouched, so repeated sets with the same URL
                // cause no assignment.
                if (this._urlLabel.Text != value)
                    this._urlLabel.Text = value;
            }
        }

        private void UrlLabel_Click(object sender, EventArgs e)
        {
            // The text is passed on only when aUs.D2qK returns false for it; the copy button
            // applies the same test.
            if (!aUs.D2qK(this._urlLabel.Text))
                O78.jq5V().HF7B(this._urlLabel.Text);
        }

        private void GG7Q(object sender, H55 e)
        {
            // Copies the link shown in the URL row; an empty label is not copied.
            if (!aUs.D2qK(this._urlLabel.Text))
                System.Windows.Forms.Clipboard.SetText(this._urlLabel.Text);
        }

        private void UrlBox_Paint(object sender, v7P e)
        {
            AwM box = (AwM) sender;
            FrbA graphics = e.OqSN();
            ShapeGeometry.ShapePath border = new ShapeGeometry.ShapePath(1.0, BoxModel.BorderBox);
            // Traces a 1.0-width path as a rectangle with corner radius 2.0 on all corners over
            // the box's CYQ8 bounds, then strokes it in the theme's primary border color.
            border.RoundedRectangle((Erx4) box.CYQ8(), 2.0, Position.All);
            WrKo borderColor = TOf.Uqam().PrimaryBorderColor;
            graphics.yF5q(borderColor.cnQc(1.0), border);
        }

        /// <summary>
        /// True while the shared _instance field is null.
        /// </summary>
        internal static bool HasNoInstance()
        {
            return UpdateProjectDescriptionSharedPanel._instance == null;
        }

        internal static UpdateProjectDescriptionSharedPanel GetInstance()
        {
            return UpdateProjectDescriptionSharedPanel._instance;
        }
    }
}
