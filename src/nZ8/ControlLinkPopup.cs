/*
 * A popup that stacks three children: a title header, a clickable link and a label. Clicking the
 * link opens LinkUrl through the UI's NavigateUrl. Hovering switches the link's underline on or
 * off. The visible link text comes from SetLinkText, while the URL is set separately through
 * LinkUrl, and PublishType always returns Team.
 */
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using bxT8;
using C20;
using GnV;
using hVv;
using norratra;
using SxQx = global::Quaratia.RectD;
using QZc;
using sZ2;
using System;
using System.Collections.Generic;
using V0H;
using VnM;

namespace nZ8
{
    public class ControlLinkPopup : Popup, IPopupRestriction
    {
        #region Variables
        private HLink _link;
        private string _linkUrl;
        #endregion

        #region Constructors
        public ControlLinkPopup(string name, string fullPath) : base(true, 0, true, null)
        {
            BorderAndPadding = new AxBorderAndPadding(18, 40, 18, 7);
            HLink header = new HLink("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Size = ControlSize.RegularTall,
                HorizontalAlignment = AxStringAlignment.Center,
                Text = Str.HTMLControlLinkLocalTitle
            };

            // The link starts with the hyperlink font minus its underline. The hover handler adds
            // the underline back later.
            _link = new HLink("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Size = ControlSize.RegularTall,
                HorizontalAlignment = AxStringAlignment.Center,
                BorderAndPadding = new AxBorderAndPadding(0, 2, 0, 0),
                Font = AxTheme.Current.HyperlinkFont().WithoutUnderline(),
                Cursor = AxCursors.PointingHand
            };

            // This call must come after _link is built, because the truncation measures text with
            // _link.Font.
            SetLinkText(name, fullPath);

            // Only the mouse-enter event is wired, so the underline changes only when that event
            // fires.
            _link.LinkClicked += Link_LinkClicked;
            _link.LinkMouseEnter += Link_LinkMouseEnter;

            HLink label = new HLink("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Size = ControlSize.RegularTall,
                BorderAndPadding = new AxBorderAndPadding(13, 38, 0, 0),
                Text = Str.HTMLControlLinkLocalLabel
            };

            // The array order makes the children header first, then link, then label.
            Children.AddRange(new[] { header, _link, label });
        }
        #endregion

        #region Properties
        public string LinkUrl
        {
            get { return _linkUrl; }
            set { _linkUrl = value; }
        }

        public PublishType PublishType => PublishType.Team;
        #endregion

        #region Methods
        /// <summary>
        /// The text is built from name and fullPath with a limit of 200 and measured with the
        /// link's current font. A later font change does not redo the truncation.
        /// </summary>
        public void SetLinkText(string name, string fullPath)
        {
            //截断超出长度的部分
            _link.Text = Format.TruncateString(name, fullPath, 200, _link.Font);
        }
        #endregion

        #region Protected and Private members
        private void Link_LinkMouseEnter(object sender, EventArgs e)
        {
            var link = (HLink)sender;
            // The sender is cast to HLink, so the handler expects only link controls. The
            // underline is on while IsPointerOverLink is true and off otherwise.
            link.Font = link.IsPointerOverLink ? link.Font.WithUnderline() : link.Font.WithoutUnderline();
        }

        private void Link_LinkClicked(object sender, AxLinkClickedEventArgs e)
        {
            // LinkUrl is read when the click happens, so a URL set after construction is the one
            // that opens.
            AxGlobals.UserInterface.NavigateUrl(LinkUrl);
        }
        #endregion
    }
}
