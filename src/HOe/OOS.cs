/*
 * Implements a list control that wraps each TItem in an ObjectListboxItem row and keeps the
 * indices of the selected rows in Msum, where LsJs reports the first entry or -1. Rows enter
 * through qsWY, which sets padding and height, inserts the row, hooks its events with dsW6 and
 * raises Usui to the widest content seen; tsWL reverses each of these steps. Mouse handlers and
 * the osBs key handler change the selection through nsJm, AddToSelection, RemoveFromSelection or
 * RsWb. Each of these clears the old rows' Selected flags first, then calls RaiseSelectionChanged,
 * which cancels any delayed inline edit, marks the new rows and notifies handlers. TsWn commits
 * the selected item to commit handlers and can clear the selection afterwards.
 */
namespace HOe {
    public partial class OOS<TItem>: Jne.WnS<global::Quaratia.ObjectListboxItem<TItem>>
        where TItem: GnV.JnP
    {
/// <summary>
/// Set from the constructor's dropDown argument; while Asu4 is also true, usW8 marks rows without
/// calling Owner.XsgM.
/// </summary>
public readonly bool ksJY;
/// <summary>
/// When non-null, OnItemClick, OnItemMouseMove and bsWe consult it before acting.
/// </summary>
public nfA.afH usJ6;
/// <summary>
/// Read only when a row is created, so changing it later leaves existing rows' padding as it was.
/// </summary>
private global::Quaratia.RectD itemPadding = OOS<TItem>.DefaultItemPadding;
private static readonly global::Quaratia.RectD DefaultItemPadding = new global::Quaratia.RectD((double)2, (double)3, (double)2, (double)3);
private bool wideIndent = false;
private bool textAsTag = false;
private bool wrapAround = false;
/// <summary>
/// Step size for PageUp and PageDown; readonly, so always 5.
/// </summary>
private readonly int pageSize = 5;
/// <summary>
/// OnItemActivate commits only while this is set.
/// </summary>
private bool commitOnClick;
/// <summary>
/// When false, OnItemClick only tries to hide usJ6 and never commits.
/// </summary>
private bool commitOnlyOnClick = false;
private System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> commitKeys = new Quaratia.Constants.AxKeys[0];
private System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> clearKeys = new Quaratia.Constants.AxKeys[0];
private bool hoverSelect;
private bool clearOnLostFocus = false;
private bool clearAfterCommit = false;
/// <summary>
/// Set by mouse down, double click and activate; while true, OnItemMouseUp will not start an inline
/// edit.
/// </summary>
private bool clickHandled = false;
private bool allowHiddenSelection = false;
private rVz.qVm selectionChangedHandlers;
/// <summary>
/// Row indices, not content indices; the selection methods change it and raise the change event.
/// </summary>
public readonly Jr9.brh<int> Msum = new Jr9.brh<int>();
/// <summary>
/// Makes bsJi return the last selectable row instead of the last row.
/// </summary>
private bool lastSelectableOnly;
public int KsuB = -1;
/// <summary>
/// When false, vsBz and QsJ0 return nothing unless nsBA holds, usW8 and ClearSelectedFlags do
/// nothing, and osBs ignores keys.
/// </summary>
public bool psuJ = true;
/// <summary>
/// Enables the multi-selection paths: marking every selected row, and Ctrl, Shift and collapse
/// handling in the mouse handlers.
/// </summary>
public bool psuu;
private global::Events.WeakEvent<QvZ.Sv4> clickHandlers;
/// <summary>
/// Written by OnItemMouseMove: false after a move with the left button down, true after any other
/// move.
/// </summary>
protected internal bool Asu4 = false;
/// <summary>
/// While true, OnItemMouseMove does nothing.
/// </summary>
protected internal bool xsuO = false;
private global::Events.WeakEvent<k2n.VariableEventArgs<TItem>> commitHandlers;
private global::Events.WeakEvent<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>> itemAddedHandlers;
private global::Events.WeakEvent<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>> itemRemovedHandlers;
/// <summary>
/// Widest row ContentWidth; starts at 1, and isB0 resets it to 0.
/// </summary>
private double Usui = ((double)1);
/// <summary>
/// Null means isJI derives separator padding from the item padding.
/// </summary>
private System.Nullable<global::Quaratia.RectD> separatorPadding = null;
/// <summary>
/// Null when Owner is not a LinesPanel, so callers use ?. or check first.
/// </summary>
private global::MelsaVan.DotNet.Forms.Controls.LinesPanel<TItem> GetHost ()
{
return Owner as global::MelsaVan.DotNet.Forms.Controls.LinesPanel<TItem>;
}
/// <summary>
/// Commit and clear key lists start empty, so no key commits or clears until lsBH or ysB2 sets one.
/// </summary>
public OOS (bool dropDown=false) : base(true, (double)0, true, null)
{
ksJY = dropDown;
lsBH(new Quaratia.Constants.AxKeys[0]);
ysB2(new Quaratia.Constants.AxKeys[0]);
}

/// <summary>
/// Clears the selection only when qsBN and JsB5 hold and Wsoa does not.
/// </summary>
public override void jCMY (System.EventArgs a)
{
if (qsBN() && JsB5() && !Wsoa()) {
WsWI();
}
}

public global::Quaratia.RectD csBi ()
{
return itemPadding;
}
public void NsBg (global::Quaratia.RectD value)
{
itemPadding = value;
}

public bool usBk ()
{
return wideIndent;
}
/// <summary>
/// Turning this on gives 15 left and right padding and keeps top and bottom, e.g. (2,3,2,3) becomes
/// (15,3,15,3); turning it off restores the default and discards padding set through NsBg.
/// </summary>
public void EsB3 (bool value)
{
wideIndent = value;
NsBg(wideIndent ? new global::Quaratia.RectD((double)15, csBi().Top, (double)15, csBi().Bottom) : OOS<TItem>.DefaultItemPadding);
}

public bool dsBK ()
{
return textAsTag;
}
public void HsBQ (bool value)
{
textAsTag = value;
}

public bool VsBE ()
{
return wrapAround;
}
public void osBI (bool value)
{
wrapAround = value;
}

public int msBZ ()
{
return pageSize;
}

public bool usBb ()
{
return commitOnClick;
}
public void UsBD (bool value)
{
commitOnClick = value;
}

public bool EsBo ()
{
return commitOnlyOnClick;
}
public void AsB8 (bool value)
{
commitOnlyOnClick = value;
}

public System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> rsB9 ()
{
return commitKeys;
}
public void lsBH (System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> value)
{
commitKeys = value;
}

public System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> WsBV ()
{
return clearKeys;
}
public void ysB2 (System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> value)
{
clearKeys = value;
}

/// <summary>
/// Hover selection also requires IsEffectivelyActive.
/// </summary>
public bool JsB5 ()
{
return hoverSelect && IsEffectivelyActive();
}
public void RsBe (bool value)
{
hoverSelect = value;
}

public bool qsBN ()
{
return clearOnLostFocus;
}
public void esBS (bool value)
{
clearOnLostFocus = value;
}

public bool ssBU ()
{
return clearAfterCommit;
}
public void isBY (bool value)
{
clearAfterCommit = value;
}

private bool GetClickHandled ()
{
return clickHandled;
}
private void SetClickHandled (bool value)
{
clickHandled = value;
}

public bool nsBA ()
{
return allowHiddenSelection;
}
public void NsBj (bool value)
{
allowHiddenSelection = value;
}

/// <summary>
/// Clearing through nsJm(-1) raises no event when nothing is selected, because nsJm returns early
/// when LsJs is already -1.
/// </summary>
public void WsWI ()
{
nsJm(-1);
}

public void SsJ8 (System.EventHandler handler)
{
if (selectionChangedHandlers == null) {
												selectionChangedHandlers = new rVz.qVm();
}
selectionChangedHandlers.Add(handler, true);
}
public void FsJd (System.EventHandler handler)
{
rVz.qVm handlers = selectionChangedHandlers;
if (handlers == null) {
return;
}
handlers.Remove(handler);
}

private void RaiseSelectionChanged ()
{
GetHost()?.CancelInlineEditDelayed();
usW8();
selectionChangedHandlers?.Raise(this, System.EventArgs.Empty);
}

public TItem vsBz ()
{
// The range check guards against indices left in Msum after rows were removed.
if (LsJs() >= 0 && LsJs() <= SsBM() - 1 && (psuJ || nsBA())) return ysBt(LsJs());
return default(TItem);
}
public void XsJw (TItem item)
{
// TItem is constrained to a class type, so == compares references.
if (item == vsBz()) return;
if (item != null) {
foreach (TItem candidate in Items) {
if (candidate == item) {
// Msum holds row indices, so the index of the candidate's Parent row is used.
nsJm(IndexOfControl(candidate.Parent));
return;
}
}
}
// A null item, or one not found in Items, clears the selection.
WsWI();
}

public System.Collections.Generic.IEnumerable<TItem> xsJh ()
{
// Out-of-range indices map to default(TItem) through ysBt.
return Wgh.zgc.ATuf<TItem>(Wgh.zgc.Select<int, TItem>(Msum, new YgM.igb<int, TItem>(ysBt)));
}

public System.Collections.Generic.IEnumerable<global::Quaratia.ObjectListboxItem<TItem>> wsJy ()
{
return Wgh.zgc.ATuf<global::Quaratia.ObjectListboxItem<TItem>>(Wgh.zgc.Select<int, global::Quaratia.ObjectListboxItem<TItem>>(Msum, new YgM.igb<int, global::Quaratia.ObjectListboxItem<TItem>>(xsBh)));
}
public global::Quaratia.ObjectListboxItem<TItem> QsJ0 ()
{
if (LsJs() >= 0 && LsJs() <= SsBM() - 1 && (psuJ || nsBA())) return xsBh(LsJs()); return null;
}

/// <summary>
/// Nothing loses selection here, so the old flags are not cleared first.
/// </summary>
private void AddToSelection (int index)
{
Msum.Add(index);
RaiseSelectionChanged();
}
private void RemoveFromSelection (int index)
{
// Flags must be cleared while Msum still holds the old indices, since ClearSelectedFlags finds
// rows through the current selection; usW8 later re-marks the rows that remain.
ClearSelectedFlags();
Msum.Remove(index);
RaiseSelectionChanged();
}
internal void RsWb (System.Collections.Generic.IEnumerable<int> indices)
{
ClearSelectedFlags();
Msum.Clear();
Msum.UnionWith(indices);
RaiseSelectionChanged();
}
internal void gsWD (int from, int to)
{
// Used for Shift-click, replacing the whole selection with the range from the first selected row
// to the clicked one.
RsWb(global::Shared.Numerics.NumberExtensions.Range(from, to));
}

public int LsJs ()
{
return !Wgh.zgc.IsEmpty((object) Msum) ? Msum[0] : -1;
}
public void nsJm (int index)
{
// If Msum is {3}, nsJm(3) returns without an event; if Msum is {3,5}, nsJm(3) collapses it to {3}
// and raises the change.
if (Msum.Count <= 1 && LsJs() == index) return;
ClearSelectedFlags();
Msum.Clear();
if (index != -1) {
Msum.Add(index);
}
RaiseSelectionChanged();
}

public bool psJB ()
{
return lastSelectableOnly;
}
public void SsJJ (bool value)
{
lastSelectableOnly = value;
}

public int YsJq ()
{
return SsBM() != 0 ? 0 : -1;
}

public int QsJO ()
{
// Returns the index that Wgh.zgc.fTq4 finds with IsSelectable, or -1 for an empty list; used as
// the lower stop for upward navigation.
return SsBM() != 0 ? Wgh.zgc.fTq4<global::Quaratia.ObjectListboxItem<TItem>>(this, new HgT.ag8<global::Quaratia.ObjectListboxItem<TItem>>(OOS<TItem>.IsSelectable)) : -1;
}

public int gsJx ()
{
return SsBM() - 1;
}

public int bsJi ()
{
// Upper stop for downward navigation.
return psJB() ? Wgh.zgc.BT4z<global::Quaratia.ObjectListboxItem<TItem>>(this, new HgT.ag8<global::Quaratia.ObjectListboxItem<TItem>>(OOS<TItem>.IsSelectable)) : SsBM() - 1;
}

/// <summary>
/// Shows only items whose text contains filter, ignoring case, and hides separators that no longer
/// lead into visible items.
/// </summary>
public void LsW7 (string filter, bool selectMatch)
{
using (this.BeginUpdateScope(true))
{
// Separators are the items for which x0K.P0S.xswg holds; they are handled after the other items so
// that they see the new visibility.
System.Collections.Generic.IEnumerable<TItem> separators = Wgh.zgc.bTuF<TItem>(Items, c => x0K.P0S.xswg((object) c));
foreach (TItem item in Wgh.zgc.iTuS<TItem>(Items, separators))
{
// Items whose Rs1f flag is false keep their current visibility.
if (!fnN.xn3.AsF1<bool>((object) item, Qf6.QfZ.Rs1f))
  continue;
bool visible;
if (global::MelsaVan.StringExtensions.IsEmpty(filter))
  visible = true;
else
{
  string text = item.Text;
  visible = text != null && text.IndexOf(filter, System.StringComparison.OrdinalIgnoreCase) >= 0;
}
item.Parent.Visible = visible;
}
foreach (TItem separator in separators)
{
int index = this.usBy(separator);
TItem next = Wgh.zgc.dTqq<TItem>(Wgh.zgc.fTqz<TItem>(Items, index + 1), c => c.Visible);
// A separator stays visible only when the next visible item found after it exists and is not
// itself a separator. With filter "ab" and rows Sep, "Abc", Sep, "xyz", the first separator stays
// and the second is hidden.
separator.Parent.Visible = next != null && !x0K.P0S.xswg((object) next);
}
// FsWo may return -1 here, which clears the selection.
if (selectMatch && (this.vsBz() == null || !this.vsBz().Visible))
  this.nsJm(this.FsWo(filter, false, true));
}
}

public int FsWo (string s, bool exact=false, bool justContains=false)
{
// num1 counts every item, separators included, so the result is a row index.
int num1 = 0;
int num2 = -1;
using (System.Collections.Generic.IEnumerator<TItem> enumerator = this.Items.GetEnumerator())
{
while (enumerator.MoveNext())
{
TItem current = enumerator.Current;
// Skips separators and items whose Rs1f flag is false.
if (!x0K.P0S.xswg((object) current) && fnN.xn3.AsF1<bool>((object) current, Qf6.QfZ.Rs1f))
{
string text = current.Text;
// An exact, case-sensitive match returns at once.
if (text.Equals(s))
  return num1;
// Otherwise the first prefix match, or contains match when justContains is set, is remembered
// while the search keeps looking for an exact match. With "Apple" and "apricot", FsWo("ap") gives
// 0 and FsWo("apricot") gives 1.
if (!exact && num2 < 0 && (justContains ? text.IndexOf(s, System.StringComparison.CurrentCultureIgnoreCase) >= 0 : text.StartsWith(s, true, (System.Globalization.CultureInfo) null)))
  num2 = num1;
}
++num1;
}
}
return num2;
}

public int ssJP ()
{
// Gives the index after the first selected row, or the row count when nothing is selected.
return this.LsJs() != -1 ? this.LsJs() + 1 : this.gsJx() + 1;
}
public void usW8 ()
{
if (!this.psuJ)
  return;
if (this.psuu)
{
// In multi-select mode, every selectable selected row is marked and passed to Owner.XsgM.
foreach (global::Quaratia.ObjectListboxItem<TItem> row in Wgh.zgc.bTuF<global::Quaratia.ObjectListboxItem<TItem>>(this.wsJy(), new YgM.igb<global::Quaratia.ObjectListboxItem<TItem>, bool>(OOS<TItem>.IsSelectable)))
{
row.Selected = true;
// In drop-down mode, after a move without the left button, rows are marked but not passed to the
// owner.
if (this.ksJY && Asu4)
  continue;
wfu.Ofq owner = this.Owner;
if (owner == null)
  continue;
owner.XsgM(row);
}
return;
}
if (this.vsBz() == null)
  return;
global::Quaratia.ObjectListboxItem<TItem> BOy = (global::Quaratia.ObjectListboxItem<TItem>) this.vsBz().Parent;
BOy.Selected = true;
if (this.ksJY && Asu4)
  return;
wfu.Ofq f = this.Owner;
if (f == null)
  return;
f.XsgM(BOy);
}
private void ClearSelectedFlags ()
{
if (!this.psuJ)
  return;
if (this.psuu)
{
foreach (global::Quaratia.ObjectListboxItem<TItem> row in Wgh.zgc.bTuF<global::Quaratia.ObjectListboxItem<TItem>>(this.wsJy(), new YgM.igb<global::Quaratia.ObjectListboxItem<TItem>, bool>(OOS<TItem>.IsSelectable)))
  row.Selected = false;
return;
}
if (this.vsBz() != null)
  ((global::Quaratia.ObjectListboxItem<TItem>) this.vsBz().Parent).Selected = false;
}

/// <summary>
/// Brings the selection back into line with the rows after changes. With 5 rows and Msum {12}, it
/// selects row 4.
/// </summary>
public void rsW9 (bool selectFirstIfNone = false, bool collapseMultiple = false)
{
  if (this.LsJs() > this.gsJx())
  {
    this.nsJm(this.gsJx());
    return;
  }
  if (this.LsJs() < 0)
  {
    // With nothing selected, it selects row 0 only when asked to and rows exist.
    if (selectFirstIfNone && this.SsBM() > 0)
      this.nsJm(0);
    return;
  }
  if (collapseMultiple && this.Msum.Count > 1)
    this.nsJm(this.LsJs());
  else
    this.RaiseSelectionChanged();
}

public void LsJH (System.EventHandler<QvZ.Sv4> handler)
{
if (clickHandlers == null) {
clickHandlers = new global::Events.WeakEvent<QvZ.Sv4>();
}
clickHandlers.Add(handler, true);
}
public void NsJF (System.EventHandler<QvZ.Sv4> handler)
{
global::Events.WeakEvent<QvZ.Sv4> handlers = clickHandlers;
if (handlers == null) {
return;
}
handlers.Remove(handler);
}

private void OnItemMouseDown (object sender, QvZ.Sv4 e)
{
// Clicks on rows that cannot be selected are ignored completely, and click handlers are not
// raised.
if (!OOS<TItem>.IsSelectable((global::Quaratia.ObjectListboxItem<TItem>) sender))
  return;
GetHost()?.CancelInlineEditDelayed();
if (this.IsEffectivelyActive() && !this.IsActive)
{
  int index = this.usBy(((nth.VtB<TItem>) sender).Content);
  this.SetClickHandled(true);
  if (this.psuu && Wgh.zgc.PTqx<int>(this.Msum))
  {
    // Ctrl toggles the clicked row, but a row that is the only one selected stays selected.
    if (AppRuntime.AppHost.IsControlKeyDown)
    {
      if (!this.Msum.Contains(index))
        this.AddToSelection(index);
      else if (this.Msum.Count > 1)
        this.RemoveFromSelection(index);
      else
        this.SelectOnly(index);
    }
    else if (AppRuntime.AppHost.IsShiftKeyDown)
      this.gsWD(this.LsJs(), index);
    else if (this.Msum.Contains(index))
      this.SetClickHandled(false);
    else
      this.SelectOnly(index);
  }
  else
    this.SelectOnly(index);
}
clickHandlers?.Raise(sender, e);
}

/// <summary>
/// Re-clicking the row that is already the sole selection clears clickHandled, so the following
/// mouse-up may begin an inline edit.
/// </summary>
private void SelectOnly (int index)
{
if (index != this.LsJs() || this.Msum.Count > 1)
  this.nsJm(index);
else
  this.SetClickHandled(false);
}

/// <summary>
/// Hooked to the row's Click event. It collapses a multi-selection to the clicked row when no
/// modifier is held, or else starts a delayed inline edit.
/// </summary>
private void OnItemMouseUp (object sender, C20.a2t e)
{
  if (!this.IsEffectivelyActive() || this.IsActive)
    return;
  if (this.psuu && this.Msum.Count > 1 && !AppRuntime.AppHost.IsControlKeyDown && !AppRuntime.AppHost.IsShiftKeyDown)
  {
    int index = this.usBy(((nth.VtB<TItem>) sender).Content);
    if (this.Msum.Contains(index))
      this.SelectOnly(index);
    return;
  }
  if (this.GetHost() == null || !this.GetHost().InlineEditEnabled || this.GetClickHandled())
    return;
  // The first control returned by Bs7q for e.yvgG() that has a non-null ksFi string is edited;
  // qsWY sets that value when dsBK holds.
  foreach (GnV.JnP control in ((Gnl.Unr) sender).Bs7q(e.yvgG()))
  {
    if (fnN.xn3.AsF1<string>(control, GnV.JnP.ksFi) != null)
    {
      this.GetHost().BeginInlineEditDelayed(control);
      return;
    }
  }
}

/// <summary>
/// Hooked to MouseClick. Marking the click handled stops a pending inline edit from starting before
/// the event is passed to nCEw.
/// </summary>
private void OnItemDoubleClick (object sender, QvZ.Sv4 e)
{
this.SetClickHandled(true);
this.GetHost()?.CancelInlineEditDelayed();
this.nCEw(e);
}

/// <summary>
/// Hooked to DragStart. The commit result is written to the event through evkM and to clickHandled.
/// </summary>
private void OnItemActivate (object sender, QvZ.Sv4 e)
{
bool committed = this.usBb() && this.IsEffectivelyActive() && this.TsWn();
e.evkM(committed);
this.SetClickHandled(committed);
}

/// <summary>
/// Hooked to MouseUp. Returns early when usJ6.OsxW() holds; commits only when EsBo is set and the
/// row can be selected.
/// </summary>
private void OnItemClick (object sender, QvZ.Sv4 e)
{
if (this.usJ6 != null && this.usJ6.OsxW())
  return;
if (!this.EsBo())
{
  this.bsWe();
  return;
}
if (OOS<TItem>.IsSelectable((global::Quaratia.ObjectListboxItem<TItem>) sender))
{
  this.TsWn();
  this.bsWe();
}
}

/// <summary>
/// Returns true only when it hid usJ6.
/// </summary>
public bool bsWe ()
{
  if (this.usJ6 != null && this.usJ6.Visible && !this.usJ6.xsxs())
  {
    this.usJ6.Visible = false;
    return true;
  }
  return false;
}

private void OnItemMouseMove (object sender, QvZ.Sv4 e)
{
  if (this.xsuO)
    return;
  if (this.usJ6 != null && !this.usJ6.Visible)
    return;
  // Dragging with the left button moves the selection to the row under the mouse, or clears it
  // over a row that cannot be selected.
  if (e.HvP5() == Quaratia.Platform.AxMouseButtons.Left)
  {
    global::Quaratia.ObjectListboxItem<TItem> row = (global::Quaratia.ObjectListboxItem<TItem>) sender;
    this.nsJm(OOS<TItem>.IsSelectable(row) ? this.gsBT(row) : -1);
    this.Asu4 = false;
  }
  else
    this.Asu4 = true;
}

private void OnItemMouseEnter (object sender, System.EventArgs e)
{
global::Quaratia.ObjectListboxItem<TItem> row = (global::Quaratia.ObjectListboxItem<TItem>) sender;
if (!this.JsB5())
  return;
// Selects the row only while JsB5 holds, RsoB() is true and the row can be selected.
if (row.RsoB() && OOS<TItem>.IsSelectable(row))
  this.nsJm(this.IndexOfControl(row));
}

public void HsJ2 (System.EventHandler<k2n.VariableEventArgs<TItem>> handler)
{
if (commitHandlers == null) {
commitHandlers = new global::Events.WeakEvent<k2n.VariableEventArgs<TItem>>();
}
commitHandlers.Add(handler, true);
}
public void lsJf (System.EventHandler<k2n.VariableEventArgs<TItem>> handler)
{
global::Events.WeakEvent<k2n.VariableEventArgs<TItem>> handlers = commitHandlers;
if (handlers == null) {
return;
}
handlers.Remove(handler);
}

internal void usWS (k2n.VariableEventArgs<TItem> args)
{
global::Events.WeakEvent<k2n.VariableEventArgs<TItem>> handlers = commitHandlers;
// Handlers run before any clearing, so they still see the selected item.
handlers?.Raise(this, args);
if (ssBU())
  this.WsWI();
}

/// <summary>
/// Returns false when nothing is selected; otherwise returns HvgH() of the args after the handlers
/// have run.
/// </summary>
public bool TsWn ()
{
TItem selected = this.vsBz();
  if (selected == null)
    return false;
  k2n.VariableEventArgs<TItem> args = new k2n.VariableEventArgs<TItem>(selected);
  this.usWS(args);
  return args.HvgH();
}

public void OsJe (System.EventHandler<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>> handler)
{
if (itemAddedHandlers == null) {
itemAddedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>>();
}
itemAddedHandlers.Add(handler, true);
}
public void nsJc (System.EventHandler<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>> handler)
{
global::Events.WeakEvent<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>> handlers = itemAddedHandlers;
if (handlers == null) {
return;
}
handlers.Remove(handler);
}

public void msJS (System.EventHandler<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>> handler)
{
if (itemRemovedHandlers == null) {
itemRemovedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>>();
}
itemRemovedHandlers.Add(handler, true);
}
public void WsJn (System.EventHandler<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>> handler)
{
global::Events.WeakEvent<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>> handlers = itemRemovedHandlers;
if (handlers == null) {
return;
}
handlers.Remove(handler);
}

protected static GnV.JnP JsWU (GnV.JnP row)
{
// A row's content is its control 0, the same control that Items returns.
return row.GetControl(0);
}

internal double gsJ3 ()
{
return Usui;
}
internal void SsJ1 (double value)
{
Usui = value;
}

public System.Nullable<global::Quaratia.RectD> rsJQ ()
{
return separatorPadding;
}
public void SsJG (System.Nullable<global::Quaratia.RectD> value)
{
separatorPadding = value;
}

public global::Quaratia.RectD isJI ()
{
System.Nullable<global::Quaratia.RectD> padding = rsJQ();
if (padding.HasValue)
  return padding.GetValueOrDefault();
// With the default padding (2,3,2,3) this gives (0,5,0,3).
return new global::Quaratia.RectD((double)0, csBi().Top + 2, (double)0, csBi().Bottom);
}

public void qsWY (int index, TItem item)
{
global::Quaratia.RectD padding = csBi();
// Separators get Rs1f set to false, which makes them unselectable, plus the control's width and
// separator padding.
if (x0K.P0S.xswg((object) item))
{
fnN.xn3.TsF3<bool>((object) item, Qf6.QfZ.Rs1f, false);
item.Width = this.Width;
padding = this.isJI();
}
else
{
// A positive rs1N indent replaces the left and right padding with the indent on both sides.
double indent = fnN.xn3.AsF1<double>((object) item, Qf6.QfZ.rs1N);
if (indent > (double)(0)) {
padding = new global::Quaratia.RectD(indent, csBi().Top, indent, csBi().Bottom);
}
}
global::Quaratia.ObjectListboxItem<TItem> BOy = new global::Quaratia.ObjectListboxItem<TItem>()
{
Padding = padding,
Height = System.Math.Max(item.Height, item.MinimumHeight) + csBi().Height,
VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
HorizontalAlignment = !(this.Parent is k0J.s0k) ? Quaratia.Platform.LayoutAlignment.Fit : Quaratia.Platform.LayoutAlignment.Near,
Content = item,
Visible = item.VisibleFlag
};
// Usui tracks the largest ContentWidth over all rows, so adding a row can only raise it.
this.SsJ1(System.Math.Max(this.gsJ3(), BOy.ContentWidth));
// The row must be inserted before its events are hooked, and both before the added event is
// raised.
this.InsertControl(index, BOy, true);
this.dsW6(BOy);
item.rCEj(false);
item.Qs8T(false);
// With dsBK set, ksFi receives the label text (the inner label's text for a Htz.utm wrapper), or
// "" when there is none; OnItemMouseUp needs a non-null ksFi to start an inline edit.
if (this.dsBK())
{
V0H.TextLabel label = (object) item as V0H.TextLabel;
if (label != null)
{
fnN.xn3.TsF3<string>((object) label, GnV.JnP.ksFi, label.Text);
}
else
{
Htz.utm wrapper = (object) item as Htz.utm;
if (wrapper != null)
{
GnV.JnP content = wrapper.Content;
V0H.TextLabel innerLabel = (object) content as V0H.TextLabel;
fnN.xn3.TsF3<string>((object) content, GnV.JnP.ksFi, innerLabel == null ? "" : innerLabel.Text);
}
else
{
fnN.xn3.TsF3<string>((object) item, GnV.JnP.ksFi, "");
}
}
}
this.itemAddedHandlers?.Raise((object) this, new S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>(BOy));
}

// Hooks the row's mouse, size and hover events, and its content's visibility, to this list.
private void dsW6 (global::Quaratia.ObjectListboxItem<TItem> row)
{
// Event-to-handler pairing: DragStart→OnItemActivate, Click→OnItemMouseUp, MouseUp→OnItemClick,
// MouseClick→OnItemDoubleClick. LsWp must keep the same pairs.
row.DragStart += OnItemActivate;
row.MouseDown += OnItemMouseDown;
row.Click += OnItemMouseUp;
row.MouseUp += OnItemClick;
row.MouseClick += OnItemDoubleClick;
row.MouseMove += OnItemMouseMove;
row.vsdj(OnItemMouseEnter);
row.Resize += OnItemSizeChanged;
row.Content.VisibleFlagChanged += OnContentVisibleChanged;
}

// Undoes dsW6, so a removed row no longer reaches this list.
private void LsWp (global::Quaratia.ObjectListboxItem<TItem> row)
{
row.DragStart -= OnItemActivate;
row.MouseDown -= OnItemMouseDown;
row.Click -= OnItemMouseUp;
row.MouseUp -= OnItemClick;
row.MouseClick -= OnItemDoubleClick;
row.MouseMove -= OnItemMouseMove;
row.dsdL(OnItemMouseEnter);
row.Resize -= OnItemSizeChanged;
row.Content.VisibleFlagChanged -= OnContentVisibleChanged;
}

/// <summary>
/// Separators span the row; text labels get the row width minus the indent on both sides, e.g. row
/// 200 with indent 10 gives 180.
/// </summary>
private void OnItemSizeChanged (object sender, System.EventArgs e)
{
global::Quaratia.ObjectListboxItem<TItem> row = (global::Quaratia.ObjectListboxItem<TItem>) sender;
GnV.JnP control = OOS<TItem>.JsWU(row);
if (x0K.P0S.xswg((object) control))
{
  control.Width = row.Width;
}
else if (control is V0H.TextLabel)
{
  double indent = fnN.xn3.AsF1<double>(control, Qf6.QfZ.rs1N);
  control.Width = row.Width - (double) 2 * indent;
}
this.SsJ1(System.Math.Max(this.gsJ3(), row.ContentWidth));
}

public void DsWX (TItem item)
{
this.qsWY(this.SsBM(), item);
}

public void tsWA (string text)
{
NsWj(SsBM(), text);
}
/// <summary>
/// The (TItem)(object) cast throws InvalidCastException unless TItem accepts a V0H.TextLabel.
/// </summary>
public void NsWj (int index, string text)
{
V0H.TextLabel label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
label.Text = text;
label.Qs8T(false);
qsWY(index, (TItem) (object) label);
}

/// <summary>
/// item.Parent must be this list's row. Msum is not adjusted, so indices may point past the end
/// until rsW9 runs.
/// </summary>
public void tsWL (GnV.JnP item)
{
global::Quaratia.ObjectListboxItem<TItem> BOy = (global::Quaratia.ObjectListboxItem<TItem>) item.Parent;
LsWp(BOy);
cC2p(BOy);
// The widest width is rebuilt from the remaining rows only when the removed row was at least as
// wide as it.
if (BOy.ContentWidth >= gsJ3())
{
SsJ1((double)0);
foreach (global::Quaratia.ObjectListboxItem<TItem> row in Wgh.zgc.ATu5<global::Quaratia.ObjectListboxItem<TItem>>(rs7e()))
{
SsJ1(System.Math.Max(gsJ3(), row.ContentWidth));
}
}
this.itemRemovedHandlers?.Raise((object) this, new S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TItem>>(BOy));
}

public void DsWz (System.Collections.Generic.IEnumerable<TItem> items)
{
// A single update scope covers all additions.
using (this.BeginUpdateScope(true))
{
using (System.Collections.Generic.IEnumerator<TItem> enumerator = items.GetEnumerator())
{
while (enumerator.MoveNext())
{
TItem current = enumerator.Current;
this.DsWX(current);
}
}
}
}

public void ksBw (params TItem[] items)
{
this.DsWz(items);
}

public System.Collections.Generic.IEnumerable<TItem> Items
{
get
{
return Wgh.zgc.Select<GnV.JnP, TItem>(this.rs7e(), (YgM.igb<GnV.JnP, TItem>) (control => (TItem) control.GetControl(0)));
}
// The setter clears all rows, firing the removed event for each one, then adds value; null leaves
// the list empty.
set
{
using (this.BeginUpdateScope(true))
{
this.isB0();
if (value != null)
{
foreach (TItem item in value)
{
this.DsWX(item);
}
}
}
}
}

public TItem ysBt (int index)
{
// Out-of-range indices return default(TItem) instead of throwing.
return !global::Shared.Numerics.NumberExtensions.IsBetween(index, 0, Wgh.zgc.GT4L(this), true) ? default (TItem) : (TItem) this.GetControl(index).GetControl(0);
}
public global::Quaratia.ObjectListboxItem<TItem> xsBh (int index)
{
return !global::Shared.Numerics.NumberExtensions.IsBetween(index, 0, Wgh.zgc.GT4L(this), true) ? (global::Quaratia.ObjectListboxItem<TItem>) null : (global::Quaratia.ObjectListboxItem<TItem>) this.GetControl(index);
}
public int SsBM ()
{
return this.GetControlCount();
}
public int usBy (GnV.JnP item)
{
// Returns -1 when item is not among Items.
return !Wgh.zgc.zT4Q<GnV.JnP>(this.Items, item) ? -1 : this.IndexOfControl(item.Parent);
}
public int gsBT (GnV.JnP row)
{
return this.IndexOfControl(row);
}

public void isB0 ()
{
foreach (TItem item in Wgh.zgc.ITqD<TItem>(this.Items))
{
this.tsWL(item);
}
// Resets Usui to 0 once all rows have been removed.
this.SsJ1((double)0);
}

private static void OnContentVisibleChanged (object sender, System.EventArgs e)
{
GnV.JnP control = (GnV.JnP) sender;
// Keeps each row's visibility equal to its content's VisibleFlag.
control.Parent.Visible = control.VisibleFlag;
}

protected internal override void OnKeyStroke (Cvq.gv7 a)
{
// The list handles navigation before base processing sees the key.
this.osBs(a);
base.OnKeyStroke(a);
}
public void osBs (Cvq.gv7 a)
{
// Keys are ignored when already handled, when IsActive holds, or when psuJ is false.
if (a.rvPx() || this.IsActive || !this.psuJ)
  return;
Quaratia.Constants.AxKeys key = a.evPk();
switch (key)
{
  case Quaratia.Constants.AxKeys.PageUp:
    this.FsBq();
    a.RvPa(true);
    break;
  case Quaratia.Constants.AxKeys.PageDown:
    this.SsB4();
    a.RvPa(true);
    break;
  case Quaratia.Constants.AxKeys.End:
    this.ysBR();
    a.RvPa(true);
    break;
  case Quaratia.Constants.AxKeys.Home:
    this.TsBO();
    a.RvPa(true);
    break;
  case Quaratia.Constants.AxKeys.Up:
    this.rsBB();
    a.RvPa(true);
    break;
  case Quaratia.Constants.AxKeys.Down:
    this.wsBJ();
    a.RvPa(true);
    break;
  case Quaratia.Constants.AxKeys.F2:
    if (this.GetHost() != null && this.GetHost().InlineEditEnabled)
    {
      QOo.LOY editor = (object) this.Owner as QOo.LOY;
      if (editor != null)
        editor.EditSelectedItem(null);
    }
    a.RvPa(true);
    break;
}
// Every check runs, so a key in the commit list is marked handled only when TsWn succeeds.
if (Wgh.zgc.zT4Q<Quaratia.Constants.AxKeys>(this.rsB9(), key))
  a.RvPa(this.TsWn());
if (!Wgh.zgc.zT4Q<Quaratia.Constants.AxKeys>(this.WsBV(), key))
  return;
// A clear key is consumed only when something was selected.
if (this.vsBz() != null)
{
  this.XsJw(null);
  a.RvPa(true);
}
}

/// <summary>
/// Ctrl or Shift extends the selection; otherwise the selection moves to the index.
/// </summary>
public void ysBm (int index)
{
if (AppRuntime.AppHost.IsControlKeyDown || AppRuntime.AppHost.IsShiftKeyDown)
  this.AddToSelection(index);
else
  this.nsJm(index);
}

/// <summary>
/// With Ctrl or Shift held, every index in the range is added one at a time, raising one change
/// event per index.
/// </summary>
public void usBW (int from, int to)
{
  if (AppRuntime.AppHost.IsControlKeyDown || AppRuntime.AppHost.IsShiftKeyDown)
  {
    foreach (int index in global::Shared.Numerics.NumberExtensions.Range(from, to))
      this.AddToSelection(index);
  }
  else
    this.nsJm(to);
}

public int FsJb ()
{
    // Value that rsBB and FsBq step up from.
    return Wgh.zgc.ST44(Msum);
    }
public int AsJ7 ()
{
    // Value that wsBJ and SsB4 step down from.
    return Wgh.zgc.lT4g(Msum);
    }
public void rsBB ()
{
  if (Wgh.zgc.IsEmpty((object) this.Msum))
  {
    this.nsJm(this.bsJi());
    return;
  }
  // At the first selectable row, the selection wraps to the last row when VsBE holds and otherwise
  // stays where it is.
  if (this.FsJb() == this.QsJO())
  {
    this.ysBm(!this.VsBE() ? this.QsJO() : this.bsJi());
    return;
  }
  int index = this.FsJb() - 1;
  // Steps back over rows that cannot be selected but stops at QsJO. With rows Sep, A, B and B
  // selected, QsJO is 1, so A is selected.
  while (index > this.QsJO() && !OOS<TItem>.IsSelectable(this.xsBh(index)))
    --index;
  if (index > -1)
    this.ysBm(index);
}

public void wsBJ ()
{
  if (Wgh.zgc.IsEmpty((object) this.Msum))
  {
    this.nsJm(this.QsJO());
    return;
  }
  if (this.AsJ7() == this.bsJi())
  {
    // At the last row, the selection wraps to the first when VsBE holds and otherwise stays where
    // it is.
    this.ysBm(this.VsBE() ? this.QsJO() : this.bsJi());
    return;
  }
  int index = this.AsJ7() + 1;
  while (index < this.bsJi() && !OOS<TItem>.IsSelectable(this.xsBh(index)))
    ++index;
  if (index <= this.bsJi())
    this.ysBm(index);
}

/// <summary>
/// A row can be selected only when it is visible, its content's Rs1f flag is true and the content
/// is not a separator.
/// </summary>
private static bool IsSelectable (global::Quaratia.ObjectListboxItem<TItem> row)
{
GnV.JnP content = OOS<TItem>.JsWU(row);
if (!row.Visible || !fnN.xn3.AsF1<bool>(content, Qf6.QfZ.Rs1f))  return false; return !x0K.P0S.xswg(content);
}

public void FsBq ()
{
if (Wgh.zgc.IsEmpty((object) this.Msum))
{
  this.nsJm(this.bsJi());
  return;
}
if (this.FsJb() == this.QsJO())
{
  this.ysBm(!this.VsBE() ? this.QsJO() : this.bsJi());
  return;
}
// If FsJb is 12 and QsJO is 0, the target is 7, or 6 when row 7 cannot be selected.
int index = global::Shared.Numerics.NumberExtensions.Max(this.FsJb() - this.msBZ(), this.QsJO());
while (index > this.QsJO() && !OOS<TItem>.IsSelectable(this.xsBh(index)))
  --index;
this.usBW(this.FsJb(), index);
}

public void SsB4 ()
{
if (Wgh.zgc.IsEmpty((object) this.Msum))
{
  this.nsJm(this.QsJO());
  return;
}
if (this.AsJ7() == this.bsJi())
{
  this.ysBm(!this.VsBE() ? this.bsJi() : this.QsJO());
  return;
}
// The target is clamped to bsJi and then moved forward past rows that cannot be selected.
int index = global::Shared.Numerics.NumberExtensions.Min(this.AsJ7() + this.msBZ(), this.bsJi());
while (index < this.bsJi() && !OOS<TItem>.IsSelectable(this.xsBh(index)))
  ++index;
this.usBW(this.AsJ7(), index);
}

public void TsBO ()
{
  // Home moves or extends from the first selected row to the first row that can be selected.
  this.usBW(this.LsJs(), this.QsJO());
}

public void ysBR ()
{
  // End moves or extends to the last navigable row.
  this.usBW(this.LsJs(), this.bsJi());
}
    public override void OnPaint (rvy.pvb a)
    {
    Ix7j.jx7C graphics = a.uvkq();
    base.OnPaint(a);
    // The rounded border is drawn after base painting, and only when sCUf and gs8e hold and the
    // border style is FixedSingle.
    if (!this.sCUf() || !this.gs8e() || this.is7H() != Quaratia.Platform.BorderStyle.FixedSingle)
      return;
    graphics.tCyd(norratra.HtN.avcn().PrimaryBorderColor.lm7n((double) 1), rxAc.PathData.FromRoundedRectangle((object) this.ClientRectangle, new System.Nullable<global::Quaratia.RectD>(new global::Quaratia.RectD((double)1)), Quaratia.Platform.BoxModel.BorderBox, (double)0));
    }

    /// <summary>Returns a string that represents the current object.</summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
        => base.ToString() + wxDc.FxDB.bJku(36058) + this.SsBM().ToString();
  }
}
