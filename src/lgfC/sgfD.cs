/*
 * Builds a fixed 340 by 340 view that becomes the content of a popup it creates, and shows or
 * hides that popup. The constructor lays out five children: a version label, a name label, a
 * headline, a body and a footer row holding a label and a small icon. Several of these are placed
 * relative to ones positioned earlier, and the view then sets itself as the popup's content.
 * Painting draws a full-size image and a 110 by 110 logo before the base painting runs.
 */
namespace lgfC {
    public class sgfD : XOFN.YOFg {
        /// <summary>
        /// The popup that hosts this view. Show, DL04 and mLKC all act on it.
        /// </summary>
        public readonly JU8a.Popup mgfR;
        public sgfD() {
            JU8a.Popup popup;
            nUd5.yUdP nameLabel, versionLabel, headlineLabel, bodyLabel, footerLabel;
            hOM0.wOMe footerRow;
            BUaS.PUaZ footerIcon;
            dLvA.DLvO.MTTr();
            popup = new JU8a.Popup(true);
            popup.IsEnabled = true;

            // Stored before layout so the field is set by the time the constructor assigns it this
            // view as content.
            mgfR = popup;
            Size = new global::Geometry.Size2D(340.000, 340.000);

            nameLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            nameLabel.Font = B12G.C123.v128().pUYL();
            nameLabel.Text = GIVS.SharedStrings.PIVJ;
            nameLabel.jLZp(lLQ0.ELQe.ULf1(13810));
            nameLabel.Location = new global::Quaratia.Geometry.Vector2D(30.000, 100.000);

            versionLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            versionLabel.Font = B12G.C123.v128().pUYL();
            versionLabel.Text = Quaratia.Platform.Configuration.Configurations.GetEditionVersionString();
            versionLabel.jLZp(lLQ0.ELQe.ULf1(13810));
            // Placed 18 units above the name label, at Y 100 − 18 = 82, so the version line sits
            // just above the name.
            versionLabel.Location = new global::Quaratia.Geometry.Vector2D(30.000, nameLabel.Location.Y - 18.000);

            headlineLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            headlineLabel.AttributedString = c17M.P17A.g17T(GIVS.SharedStrings.EIV8, new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(97776), false) { FontSize = B12G.C123.v128().DUYg(), LineSpacing = 16.000, ForeGroundFill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().DefaultTextColor) });
            headlineLabel.Location = new global::Quaratia.Geometry.Vector2D(30.000, 161.000);

            bodyLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            bodyLabel.AttributedString = c17M.P17A.g17T(lLQ0.ELQe.ULf1(97790), new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(97776), false) { FontSize = B12G.C123.v128().AUYI(), LineSpacing = 10.500, ForeGroundFill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().DefaultTextColor) });
            // Reads the headline's Left and Bottom, so the headline must be positioned first. The
            // body starts 30 units below it.
            bodyLabel.Location = new global::Quaratia.Geometry.Vector2D(headlineLabel.Left, headlineLabel.Bottom) + new global::Quaratia.Geometry.Vector2D(0.000, 30.000);

            footerRow = new hOM0.wOMe(false, 3.000, true, null);
            footerLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            footerLabel.AttributedString = c17M.P17A.g17T(lLQ0.ELQe.ULf1(98074), new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(98154), false) { FontSize = B12G.C123.v128().AUYI(), ForeGroundFill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().DefaultTextColor) });

            footerIcon = new BUaS.PUaZ();
            footerIcon.MUkO(new global::Geometry.Size2D(16.000, 17.000));
            footerIcon.aUk9(global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PrepareImage(pU1q.HU1M.palm_tree, "", 0, true));
            footerIcon.dUaa(false);
            footerIcon.SUa2(false);
            footerIcon.KO99(new BAW8.BoundingBox(0.000, 0.000, 0.000, 9.000));

            // The footer row holds the label first and the icon after it.
            footerRow.WOFX(new XOFN.YOFg[] { footerLabel, footerIcon });
            // Placed 17 units below the body's bottom, which depends on the body being positioned
            // in the step above.
            footerRow.Location = new global::Quaratia.Geometry.Vector2D(bodyLabel.Left, bodyLabel.Bottom) + new global::Quaratia.Geometry.Vector2D(0.000, 17.000);
            footerRow.Height = 18.000;

            WOFX(new XOFN.YOFg[] { versionLabel, nameLabel, headlineLabel, bodyLabel, footerRow });
            // Makes this view the popup's content, so Show and Hide on mgfR display or remove this
            // view.
            mgfR.Content = this;
        }
        public override void DL04(q1JU.P1J1 a) {
            mgfR.Hide();
        }
        /// <summary>
        /// Both this handler and DL04 only hide the popup and do nothing else.
        /// </summary>
        protected internal override void mLKC(S18i.p18b a) => mgfR.Hide();
        public override void OnPaint(f1JK.i1Ju a) {
            xAkU.PAk1 graphics;
            global::Geometry.Size2D logoSize;
            graphics = a.a1Jl();
            // Draws the first image over the view's whole bounds before anything else, so later
            // drawing lands on top of it.
            graphics.bFg8(pU1q.HU1M.quaratia9_beta_about, this.GO90());
            logoSize = new global::Geometry.Size2D(110.000, 110.000);

            double left, top;
            global::Geometry.Rect bounds;

            bounds = this.GO90();
            // Keeps a 30-unit right margin that matches the top margin. For bounds 0 to 340 wide,
            // left is 340 − 110 − 30 = 200.
            left = bounds.Right - logoSize.Width - 30d;

            top = 30d;

            graphics.bFg8(pU1q.HU1M.rp_logo, new global::Geometry.Rect(left, top, logoSize));
            // Called after both images are drawn, so whatever the base paints appears above them.
            base.OnPaint(a);
        }
        public void Show(global::Quaratia.Geometry.Vector2D location = default)
        {
            // Returns without showing anything while the popup is not settled, so a call at that
            // moment is dropped rather than queued.
            if (!mgfR.IsSettled)
            {
                return;
            }
            // Hands the popup and the requested location to dL2S. When no location is given, the
            // default vector is passed.
            B12G.C123.O127().dL2S(mgfR, location, null);
        }
    }
}
