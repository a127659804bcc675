/*
 * Builds a fixed 340 by 340 about panel and hands it to zhkg. The panel paints a background image
 * and holds edition, version, description, notice and footer content. Its overrides hide the
 * wrapper on lCMn events and on key release, and Show displays it through the app services.
 */
using System.Drawing;
using System.Collections.Generic;
using QvZ;
using ox7b;
using Cvq;
using rvy;
using Quaratia.Utility;
using VxDz;
using wxDc;
using gxqi;
using AppRuntime;
using V0H;
using norratra;
using Quaratia.Platform;
using nfA;
using GnV;
using vxqL = global::Geometry.Vector2D;
using qjG;
using hKg;
using hxuX;
using SxQx = global::Quaratia.RectD;
using uvO;
using VnM;
using y0m;
using UxuM = global::Quaratia.SizeD;
using pxAF;
using PxxW;
using Y2a;
using yV0;

namespace qjG {

public class Oj8 : JnP
{
public readonly afH zhkg;

public Oj8()
{
// The wrapper is created before any content, and zhkg.fsxn(this) at the end of the constructor
// hands it the finished panel.
txDm.oWct5B();
zhkg = new afH(true);
zhkg.zsx4(true);

Size = new UxuM(340, 340);

var versionLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
Font = AppRuntime.AppHost.Assets.PvN4(), Text = hVt.hT1f,
            };
versionLabel.SetStyleName(FxDB.bJku(14756));
versionLabel.Location = new global::Geometry.Vector2D(30, 100);

var editionLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
Font = AppRuntime.AppHost.Assets.PvN4(), Text = Quaratia.Platform.Configuration.Configurations.GetEditionVersionString(),
            };
editionLabel.SetStyleName(FxDB.bJku(14756));
// Placed 18 units above the version label, so it sits at (30, 82).
editionLabel.Location = new global::Geometry.Vector2D(30, versionLabel.Location.Y - 18);

var descriptionLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
AttributedString = Y2a.I2u.gv4y(hVt.oT12,
new gxxD(FxDB.bJku(98692), false) {
FontSize = AppRuntime.AppHost.Assets.lvNM(),
LineSpacing = 16,
ForeGroundFill = new Dxup(norratra.HtN.avcn().DefaultTextColor)
}),
Location = new global::Geometry.Vector2D(30, 161),
            };

var noticeLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
AttributedString = Y2a.I2u.gv4y(FxDB.bJku(98706), new gxxD(FxDB.bJku(98692), false) {
FontSize = AppRuntime.AppHost.Assets.GvNv(),
LineSpacing = 10.5,
ForeGroundFill = new Dxup(norratra.HtN.avcn().DefaultTextColor),
}),
Location = new vxqL(descriptionLabel.Left, descriptionLabel.Bottom) + new vxqL(0, 30),
            };

var footerRow = new jni(false, 3, true, (IEnumerable<JnP>)null);

var footerLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
AttributedString = Y2a.I2u.gv4y(FxDB.bJku(98990), new gxxD(FxDB.bJku(99070), false) {
FontSize = AppRuntime.AppHost.Assets.GvNv(),
ForeGroundFill = new Dxup(HtN.avcn().DefaultTextColor),
}),
            };

var footerIcon = new y0m.v0w();
footerIcon.Csmq(new UxuM(16, 17));
footerIcon.csmg(eKU.IyKk(Hv0.palm_tree, "", 0, true));
footerIcon.zssn(false);
footerIcon.Wsmt(false);
// The icon is 16 by 17 with a bottom margin of 9.
footerIcon.Margin = new global::Quaratia.RectD(0, 0, 0, 9);

footerRow.AddControls(new JnP[] { footerLabel, footerIcon });
// The footer row sits 17 units below the notice and has a fixed height of 18.
footerRow.Location = new vxqL(noticeLabel.Left, noticeLabel.Bottom) + new vxqL(0, 17);
footerRow.Height = 18;

AddControls(new JnP[] { editionLabel, versionLabel, descriptionLabel, noticeLabel, footerRow });
zhkg.fsxn(this);
}

public override void lCMn(Sv4 evt)
        { 
zhkg.Hide();
}

protected internal override void OnKeyRelease(gv7 evt)
        { 
zhkg.Hide();
}

public override void OnPaint(pvb args)
        {
// The image fills Bounds before the base painting runs, so anything the base draws lands on top of
// it.
args.uvkq().yCxI(Hv0.quaratia9_beta_about, Bounds);
base.OnPaint(args);
}

public void Show(vxqL location = default(vxqL))
        {
// The services call runs only when Isx0 returns true. The location defaults to the zero vector.
if (zhkg.Isx0())
{
AppRuntime.AppHost.Services.xCti(zhkg, location, null);
}
}
}
}
