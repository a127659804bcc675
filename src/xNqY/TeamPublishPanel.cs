/*
 * Panel that stacks three labels: an intro line, a clickable link and a footer. The link text is
 * built from the two constructor strings by qNjD.jNb3 and can be rebuilt later through
 * UpdateLinkText. A click passes the URL last given to SetUrl to C123.O127().TLpL, and hover
 * changes swap the link font between its GAo7 and PAoR forms. KLlR reports this panel as
 * PublishType.Team.
 */
using System;
using AIVB;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using aNjC;
using b14t;
using BAW8;
using B12G;
using BMwZ;
using gUig;
using hOM0;
using mNja;
using nUd5;
using FontServices;
using XOFN;

namespace xNqY
{
    public class TeamPublishPanel : wOMe, ONjl
    {
        private yUdP linkLabel;
        private string url;

        public TeamPublishPanel(string text, string tail) : base(true, 0d, true, null)
        {
            this.KO99(new BoundingBox(18d, 40d, 18d, 7d));
            yUdP intro = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            intro.BUmq(Quaratia.Platform.ControlSize.RegularTall);
            intro.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            intro.Text = sIVi.UIVh("As one example of many . . .");
            yUdP link = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            link.BUmq(Quaratia.Platform.ControlSize.RegularTall);
            link.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            link.KO99(new BoundingBox(0d, 2d, 0d, 0d));
            // The font must be set before UpdateLinkText runs, because the link text is measured
            // with linkLabel.Font.
            link.Font = yUir.Current.iUY9().GAo7();
            link.Cursor = mMwX.wMwR();
            // The field must be assigned before UpdateLinkText, which reads this.linkLabel rather
            // than the local.
            this.linkLabel = link;
            this.UpdateLinkText(text, tail);
            // Both handlers are attached to the field, which at this point is the same label as
            // link.
            this.linkLabel.GOLJ(this.OnLinkClicked);
            this.linkLabel.jOTf(this.OnLinkHoverChanged);
            yUdP footer = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            footer.BUmq(Quaratia.Platform.ControlSize.RegularTall);
            footer.KO99(new BoundingBox(13d, 38d, 0d, 0d));
            footer.Text = sIVi.UIVh("mAz3LFjoq UZQ3s");
            // The array order sets the child order: intro, link, footer.
            this.WOFX(new YOFg[] { intro, this.linkLabel, footer });
        }

        public void UpdateLinkText(string text, string tail)
        {
            // The text comes from jNb3 with both strings, 200 and the current font, so a later
            // font change does not rebuild it.
            this.linkLabel.Text = qNjD.jNb3(text, tail, 200d, this.linkLabel.Font);
        }

        public string GetUrl()
        {
            return this.url;
        }

        public void SetUrl(string value)
        {
            this.url = value;
        }

        private void OnLinkHoverChanged(object sender, EventArgs e)
        {
            yUdP label = (yUdP)sender;
            FontSpec font;
            // Each new font is derived from the label's current font rather than from a saved
            // original: PAoR while hovered, GAo7 otherwise.
            bool hovered = label.YOs7();
            if (!hovered)
            {
                font = label.Font.GAo7();
            }
            else
            {
                font = label.Font.PAoR();
            }
            label.Font = font;
        }

        private void OnLinkClicked(object sender, c14w e)
        {
            // Reads the URL at click time, so a SetUrl call made after construction still takes
            // effect.
            C123.O127().TLpL(this.GetUrl());
        }

        public PublishType KLlR()
        {
            return PublishType.Team;
        }
    }
}
