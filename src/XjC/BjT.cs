/*
 * Builds a login and account panel from an optional server-info record. Ehk1 makes the host field
 * and wraps it with a server URL label for subinstance logins. BhkQ places caption and value rows
 * for server, email and password in a grid, and its branch depends on the record. BhkQ assigns the
 * value labels that Ahkk later clears, so it must run first. Nhkl clears them, passes the email to
 * the record, posts a registration for that email and host, and shows the reply message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XjC;
using P0y;
using QvZ;
using ox7b;
using Cvq;
using rvy;
using Quaratia.Utility;
using global::MelsaVan.Models.Grid;
using wxDc;
using AppRuntime;
using Tto;
using hVv;
using V0H;
using VnM;
using Waz;
using g0M;
using pxAF;
using UxuM = global::Quaratia.SizeD;
using uvO;
using MelsaVan.Models.Grid;
using norratra;
using Quaratia.Platform;
using zfd;
using Ewx;
using hxuX;
using SxQx = global::Quaratia.RectD;
using Y2a;
using yV0;
using C20;
using PxAo;

namespace XjC
{
public class BjT : H4h.k4c
{
protected readonly V0H.TextLabel Dhko;
readonly V0H.TextLabel messageLabel;
protected readonly VnM.jni Fhkd;


/// <summary>
/// Shared server record read through lhkb and replaced through DhkD; null means no server is known,
/// and the builders then leave the host and email fields empty.
/// </summary>
Hvl.kvr serverInfo; protected Hvl.kvr lhkb() => serverInfo; protected void DhkD(Hvl.kvr value) { serverInfo = value; }


protected P0y.H0b ahkH;
protected V0H.TextLabel FhkF;
protected P0y.H0b JhkV;
protected V0H.TextLabel Khk2;
protected zfd.ffx Dhkf;
protected V0H.TextLabel zhk5;
protected readonly Eff.wfO Ehke;
protected readonly V0H.TextLabel zhkc;
protected readonly global::Geometry.Vector2D ThkN;
protected readonly global::Quaratia.RectD ChkS;
protected readonly global::Quaratia.SizeD Lhkn;
protected g0M.r0i HhkU;
protected string Title {
set {
Dhko.Text = value;
}
}
/// <summary>
/// Setting a message also gives its label a top margin of 1, so the margin appears only once a
/// message has been set.
/// </summary>
protected string Message {
set {
messageLabel.Text = value;
messageLabel.Margin = new global::Quaratia.RectD(0d, 1d, 0d, 0d);
}
}


protected virtual bool UC4S() => AppRuntime.AppHost.Options.wCns() == Quaratia.Platform.OS.PC;

void PaintLogo(object sender, rvy.pvb e)
        {
var g = e.uvkq();
var logo = (PxAo.FxAY)(object)uvO.Hv0.rp_logo;
// The scale is 75 divided by the logo's width and its height. The logo is then drawn offset by
// (35, 25) from the event's bounds location.
g.LCxJ(75 / logo.Width, 75 / logo.Height);
g.yCxI(logo, e.HvkO().Location + new global::Geometry.Vector2D(35, 25));
g.jCyk();
}

/// <summary>
/// With no server record the host field starts empty. The bare field is returned unless the
/// record's login type is Subinstance.
/// </summary>
protected GnV.JnP Ehk1(double fontSize = 9.5)
{
ahkH = dhkK(lhkb()?.Host ?? "", fontSize);
var server = lhkb();
if (server == null || server.NvK2() != Quaratia.Platform.LoginType.Subinstance)
{
return ahkH;
}
// The subinstance case gives the host field a bottom margin of 4 and returns a grid holding the
// host field followed by a label with the server URL.
ahkH.Margin = new global::Quaratia.RectD(0, 0, 0, 4);
var subinstanceLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
Font = ahkH.Font,
Text = Ewx.Rws.ServerUrl,
};
var subinstanceHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD))
{
VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far,
HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
Content = subinstanceLabel,
};
var row = new global::MelsaVan.Models.Grid.GridTrackSizeList();
row.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
row.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
row.cshi(4);
row.AddControls(new GnV.JnP[] { ahkH, subinstanceHost });
return row;
}

/// <summary>
/// Two extra Fit tracks are added when showServer is set, so 4 becomes 6. Ehk1 runs even when its
/// row is not placed, because it also reassigns ahkH.
/// </summary>
protected global::MelsaVan.Models.Grid.GridTrackSizeList BhkQ(int columns, bool showServer)
        {
if (showServer)
{
columns = columns + 2;
}
var grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
grid.nshJ(Enumerable.Repeat(global::MelsaVan.Models.Grid.GridTrackSize.Fit, columns).ToArray());
grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
grid.Margin = ChkS;
grid.NshR(5);
var serverRow = Ehk1(11);
JhkV = dhkK(lhkb() != null ? lhkb().Email : "", 11);
Dhkf = new zfd.ffx(ControlSize.Small);
Dhkf.asRW(ControlSize.RegularDoubleTall);
// The same condition is checked again in OnPasswordLeave, so TsOL is reapplied whenever the field
// loses focus while still empty.
if (lhkb() != null && lhkb().HvQv())
{
Dhkf.TsOL();
}
Dhkf.GotFocus += OnPasswordTextChanged;
Dhkf.LostFocus += OnPasswordLeave;
// With no record, or when rvQm is true, the server row is skipped and FhkF is not assigned here.
if (lhkb() == null || lhkb().rvQm())
{
grid.AddControls(new GnV.JnP[] {
Phk3(hVv.VV2.DT1g(FxDB.bJku(99196)), out Khk2),
JhkV,
Phk3(hVv.VV2.DT1g(FxDB.bJku(99176)), out zhk5, new global::Quaratia.RectD(0, 5, 0, 0)),
Dhkf,
             });
}
else
{
if (showServer)
{
grid.AddControls(new GnV.JnP[] {
Phk3(hVv.VV2.DT1g(FxDB.bJku(99148)), out FhkF),
serverRow,
             });
}
grid.AddControls(new GnV.JnP[] {
Phk3(hVv.VV2.DT1g(FxDB.bJku(99164)), out Khk2, new global::Quaratia.RectD(0, 5, 0, 0)),
JhkV,
Phk3(hVv.VV2.DT1g(FxDB.bJku(99176)), out zhk5, new global::Quaratia.RectD(0, 5, 0, 0)),
Dhkf,
             });
}
grid.Size = Lhkn;
return grid;
}

/// <summary>
/// Khk2 and zhk5 come only from BhkQ, so this throws if BhkQ has not run. FhkF is null-checked
/// because only BhkQ's showServer branch assigns it.
/// </summary>
protected void Ahkk()
        {
zhkc.Text = "";
Khk2.Text = "";
zhk5.Text = "";
if (FhkF != null)
{
FhkF.Text = "";
}
}

/// <summary>
/// Needs a non-null server record. Only the email text is passed, and every other argument is
/// empty, null or Guid.Empty.
/// </summary>
protected void hhkI()
{
var c = lhkb();
c.evKP(
JhkV.Text,
"",
null,
Guid.Empty,
null,
"",
null,
null
);
}

/// <summary>
/// The order is: clear the value labels, push the email into the record, then post the registration
/// with that email and the record's host. The returned message goes into zhkc.
/// </summary>
protected void Nhkl(object sender, C20.a2t e)
        {
Ahkk();
hhkI();
zhkc.Text = Waz.Fam.ApiPostRegister(JhkV.Text, lhkb().Host).Message;
}

/// <summary>
/// The caption label gets the shared font. The empty value label is handed back through valueLabel
/// so the caller can fill it later.
/// </summary>
protected static VnM.jni Phk3(object message, out V0H.TextLabel valueLabel, global::Quaratia.RectD margin = default)
        {
var row = new VnM.jni(false, 10d, true, (IEnumerable<GnV.JnP>)null);
row.Margin = margin;
var textLabel = new V0H.TextLabel((string)message, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Font = AppRuntime.AppHost.Assets.yvN3().Pm5K() };
textLabel.SetStyleName(FxDB.bJku(32816));
valueLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
valueLabel.SetStyleName(FxDB.bJku(94314));
row.AddControls(new GnV.JnP[] { textLabel, valueLabel });
return row;
}

/// <summary>
/// Font size defaults to 10.5 here, but Ehk1 defaults to 9.5 and BhkQ passes 11.
/// </summary>
protected static P0y.H0b dhkK(string text = "", double fontSize = 10.5)
        {
var c = new P0y.H0b();
c.BvL8(true);
c.nvLH(ControlSize.RegularDoubleTallRegularFont);
c.Text = text;
c.Font = new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), fontSize);
return c;
}

void OnPasswordLeave(object sender, EventArgs e)
        {
if (Dhkf.Password == "" && lhkb() != null && lhkb().HvQv())
{
Dhkf.TsOL();
}
}

void OnPasswordTextChanged(object sender, EventArgs e)
        {
if (Dhkf.JsRw())
{
Dhkf.ksOz();
}
}
}
}
