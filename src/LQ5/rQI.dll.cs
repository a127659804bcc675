/*
 * Runs the commands for table cells, table-based menus and tree nodes, working from the shared
 * Selection. Most handlers read the current selection and turn it into a row or column range or a
 * node list. They then pass that range or list to an fAG.eAq method together with POIc(). Menu
 * item commands become row or column operations depending on whether the owning menu is vertical.
 * fOnB and GOcG prepare the context menus before returning them, and GetSelectedMenu finds the
 * menu that owns whatever is selected.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
namespace LQ5 {
public abstract partial class rQF {
/// <summary>
/// Inserts as many new columns as the selection spans. firstColumn is passed as both the position
/// and the column argument, so the new columns land at the left edge of the selection.
/// </summary>
public static void InsertColumnLeft() {
p9K.U9N selection = Selection;
// An empty selection does nothing. Only the first selected item is checked for being a TableCell,
// and NOnP then works out the bounding rows and columns.
if (selection.Count == 0) {
return;
}
if (!(selection[0] is TableCell)) {
return;
}
int firstRow;
int firstColumn;
int lastRow;
int lastColumn;
NOnP(selection, out firstRow, out firstColumn, out lastRow, out lastColumn);
// The count is inclusive: if columns 2 to 4 are selected, the count is 4 - 2 + 1 = 3.
int count = lastColumn - firstColumn + 1;
fAG.eAq.Ij0K(POIc(), yOIb(), firstColumn, firstColumn, count);
}
static void OnInsertColumnRightClick(object sender, object e) {
InsertColumnRight();
}
public static void InsertColumnRight() {
p9K.U9N selection = Selection;
if (selection.Count == 0) {
return;
}
if (!(selection[0] is TableCell)) {
return;
}
int firstRow;
int firstColumn;
int lastRow;
int lastColumn;
NOnP(selection, out firstRow, out firstColumn, out lastRow, out lastColumn);
int count = lastColumn - firstColumn + 1;
// Inserting at lastColumn + 1 places the columns after the selection. For columns 2 to 4, the
// position is 5 and three columns are added.
fAG.eAq.Ij0K(POIc(), yOIb(), lastColumn + 1, lastColumn, count);
}
static void OnDeleteColumnClick(object sender, object e) {
DeleteColumn(null);
}
public static void DeleteColumn(MenuObject menu = null) {
// Only the TableCell items in the selection are passed on. menu stays null for plain table deletes
// and is set when a menu item is removed through OnDeleteMenuItemClick.
fAG.eAq.sj0T(POIc(), FHt.jHD.S2Eh<TableCell>(Selection), menu);
}
static void OnApplyTableSettingClick(object sender, object e) {
fAG.eAq.pj0d(POIc(), yOIb(), SOeY);
}
static void OnInsertRowAboveClick(object sender, object e) {
InsertRowAbove();
}
public static void InsertRowAbove() {
p9K.U9N selection = Selection;
if (selection.Count == 0) {
return;
}
if (!(selection[0] is TableCell)) {
return;
}
int firstRow;
int firstColumn;
int lastRow;
int lastColumn;
NOnP(selection, out firstRow, out firstColumn, out lastRow, out lastColumn);
// The count is the inclusive height of the selection: rows 1 to 3 give 3 rows, inserted at row 1.
int count = lastRow - firstRow + 1;
fAG.eAq.sj0x(POIc(), yOIb(), firstRow, firstRow, count);
}
static void OnInsertRowBelowClick(object sender, object e) {
InsertRowBelow();
}
public static void InsertRowBelow() {
p9K.U9N selection = Selection;
if (selection.Count == 0) {
return;
}
if (!(selection[0] is TableCell)) {
return;
}
int firstRow;
int firstColumn;
int lastRow;
int lastColumn;
NOnP(selection, out firstRow, out firstColumn, out lastRow, out lastColumn);
int count = lastRow - firstRow + 1;
// The rows go in at lastRow + 1, directly below the selection. For rows 1 to 3, that is position
// 4.
fAG.eAq.sj0x(POIc(), yOIb(), lastRow + 1, lastRow, count);
}
static void OnDeleteRowClick(object sender, object e) {
DeleteRow(null);
}
public static void DeleteRow(MenuObject menu = null) {
fAG.eAq.ij0m(POIc(), FHt.jHD.S2Eh<TableCell>(Selection), menu);
}
[System.Runtime.CompilerServices.SpecialName]
public static erkJ.MenuItem sOI0() {
return XOei;
}
[System.Runtime.CompilerServices.SpecialName]
static void SetMenuContext(object context) {
XOei = (erkJ.MenuItem)context;
}
[System.Runtime.CompilerServices.SpecialName]
static MenuObject GetSelectedMenu() {
// Only the first selected object is examined. A menu is returned as is, a table yields its parent
// object if that is a menu, and a cell yields its ParentMenu.
FRF.sR1 selected = FHt.jHD.First<FRF.sR1>(Selection);
MenuObject menu = selected as MenuObject;
if (menu != null) {
return menu;
}
Table table = selected as Table;
if (table != null) {
return table.GetParentObject() as MenuObject;
}
TableCell cell = selected as TableCell;
if (cell != null) {
return cell.ParentMenu;
}
// Any other kind of selected object throws, and the message is formatted with that object.
throw new Exception(string.Format(fraD.xraI.qESJ(192652), FHt.jHD.First<FRF.sR1>(Selection)));
}
/// <summary>
/// Returns null unless the argument is a TableCell. Otherwise it calls sOIp with the cell and calls
/// fchP(MOIe()) on each item of gOen. It then shows exactly one of SOec and QOeI, depending on
/// whether XOID() has a submenu, and passes the current item index to kOIX.
/// </summary>
public static Vrk8.mrka fOnB(object cellObject) {
TableCell cell = cellObject as TableCell;
if (cell == null) {
return null;
}
sOIp(cell);
// The converter delegate is created once, stored in a static field and reused on later calls. The
// same pattern is used for each cached delegate below.
kHp.VHP<urkG.hrkq, DrkD.irkI> toItem = rQF.vg.flf ?? (rQF.vg.flf = new kHp.VHP<urkG.hrkq, DrkD.irkI>(rQF.vg.fjq.fpj));
foreach (DrkD.irkI item in FHt.jHD.O2EL<DrkD.irkI>(FHt.jHD.Select<urkG.hrkq, DrkD.irkI>(gOen.WcQz(), toItem))) {
item.fchP(MOIe());
}
bool hasSubmenu = XOID().HasSubmenu;
SOec.Visible = !hasSubmenu;
QOeI.Visible = hasSubmenu;
kOIX(GetSelectedMenuItemIndex());
return gOen;
}
/// <summary>
/// The item's position is read along the menu's axis: the row index for vertical menus and the
/// column index otherwise.
/// </summary>
static int GetSelectedMenuItemIndex() {
MenuObject menu = GetSelectedMenu();
int row;
int column;
menu.ContainedTable.GetRowColumnIndex(XOID(), out row, out column);
if (l50.i5Q.Vertical(menu.Orientation)) {
return row;
}
return column;
}
/// <summary>
/// Inserting before and after follows the menu's orientation. Vertical menus gain rows and other
/// menus gain columns.
/// </summary>
static void OnInsertBeforeClick(object sender, object e) {
if (l50.i5Q.Vertical(GetSelectedMenu().Orientation)) {
InsertRowAbove();
} else {
InsertColumnLeft();
}
}
static void OnInsertAfterClick(object sender, object e) {
if (l50.i5Q.Vertical(GetSelectedMenu().Orientation)) {
InsertRowBelow();
} else {
InsertColumnRight();
}
}
static void OnDeleteMenuItemClick(object sender, object e) {
MenuObject menu = GetSelectedMenu();
if (l50.i5Q.Vertical(menu.Orientation)) {
// The menu is passed here, whereas the plain delete handlers pass null.
DeleteRow(menu);
} else {
DeleteColumn(menu);
}
}
static void OnAddSubmenuClick(object sender, object e) {
fAG.eAq.Bj0Z(POIc(), XOID());
}
static void OnRemoveSubmenuClick(object sender, object e) {
fAG.eAq.Tj0P(POIc(), XOID());
}
static void OnMenuSettingsClick(object sender, object e) {
NOcj(null);
}
static void OnMenuSettingsContextClick(object sender, object e) {
NOcj(null);
}
/// <summary>
/// Calls PGv3 on the selected menu, then collects menus filtered by names; both menu handlers pass
/// null. It opens a dialog that starts from 3 and the menus' current values, and cancelling changes
/// nothing.
/// </summary>
public static void NOcj(ICollection<string> names) {
POIc().PGv3(GetSelectedMenu(), false, true);
List<MenuObject> menus = FHt.jHD.c2ed<MenuObject>(CRj.LogicExtensions.OfTypeNames<MenuObject>(rOYF(true), names));
double defaultValue = 3d;
kHp.VHP<MenuObject, double> currentValue = rQF.vg.flg ?? (rQF.vg.flg = new kHp.VHP<MenuObject, double>(rQF.vg.fjq.fpk));
ysP.ys4 dialog = new ysP.ys4(fAG.eAq.ajNK<double, MenuObject>(defaultValue, menus, currentValue), true);
if (dialog.J7Nn() != AxDialogResult.OK) {
return;
}
IEnumerable<MenuObject> targets;
// When FGiZ() is true, each menu's submenus, gathered through the fpl delegate, are added to the
// targets.
if (!dialog.FGiZ()) {
targets = menus;
} else {
kHp.VHP<MenuObject, IEnumerable<MenuObject>> submenus = rQF.vg.flh ?? (rQF.vg.flh = new kHp.VHP<MenuObject, IEnumerable<MenuObject>>(rQF.vg.fjq.fpl));
targets = FHt.jHD.b2e3<MenuObject>(menus, FHt.jHD.D2EN<MenuObject, MenuObject>(menus, submenus, false));
}
double value = dialog.bGiK();
kHp.VHP<MenuObject, double> getter = rQF.vg.fli ?? (rQF.vg.fli = new kHp.VHP<MenuObject, double>(rQF.vg.fjq.fpm));
PHd.dHq<MenuObject, double> setter = rQF.vg.flj ?? (rQF.vg.flj = new PHd.dHq<MenuObject, double>(rQF.vg.fjq.fpn));
// fOYy writes the chosen value to every target using the paired getter and setter delegates.
fOYy<double, MenuObject>(targets, value, getter, setter);
}
[System.Runtime.CompilerServices.SpecialName]
public static erkJ.MenuItem HOEr() {
return VOes;
}
[System.Runtime.CompilerServices.SpecialName]
static void SetTreeContext(object context) {
VOes = (erkJ.MenuItem)context;
}
/// <summary>
/// Returns null when the selected object's dgOK() is true. Otherwise it calls fchP(MOIe()) on every
/// item of uOe3, and again on every child of the MenuItem entries, so nested entries are prepared
/// as well.
/// </summary>
public static Vrk8.mrka GOcG(object selected) {
if (((FRF.sR1)selected).dgOK()) {
return null;
}
kHp.VHP<urkG.hrkq, DrkD.irkI> toItem = rQF.vg.flk ?? (rQF.vg.flk = new kHp.VHP<urkG.hrkq, DrkD.irkI>(rQF.vg.fjq.fpo));
foreach (DrkD.irkI item in FHt.jHD.O2EL<DrkD.irkI>(FHt.jHD.Select<urkG.hrkq, DrkD.irkI>(uOe3.WcQz(), toItem))) {
item.fchP(MOIe());
}
IEnumerable<erkJ.MenuItem> groups = FHt.jHD.S2Eh<erkJ.MenuItem>(uOe3.WcQz());
kHp.VHP<erkJ.MenuItem, IEnumerable<urkG.hrkq>> toChildren = rQF.vg.fll ?? (rQF.vg.fll = new kHp.VHP<erkJ.MenuItem, IEnumerable<urkG.hrkq>>(rQF.vg.fjq.fpp));
IEnumerable<urkG.hrkq> children = FHt.jHD.D2EN<erkJ.MenuItem, urkG.hrkq>(groups, toChildren, false);
kHp.VHP<urkG.hrkq, DrkD.irkI> toChildItem = rQF.vg.flm ?? (rQF.vg.flm = new kHp.VHP<urkG.hrkq, DrkD.irkI>(rQF.vg.fjq.fpq));
foreach (DrkD.irkI item in FHt.jHD.O2EL<DrkD.irkI>(FHt.jHD.Select<urkG.hrkq, DrkD.irkI>(children, toChildItem))) {
item.fchP(MOIe());
}
return uOe3;
}
static void OnAddSiblingBeforeClick(object sender, object e) {
fAG.eAq.wjCq(POIc(), FHt.jHD.First<FRF.sR1>(Selection) as TreeNodeObject, TreeNodeObjectEditType.InsertSiblingBefore);
}
static void OnAddSiblingAfterClick(object sender, object e) {
fAG.eAq.wjCq(POIc(), FHt.jHD.First<FRF.sR1>(Selection) as TreeNodeObject, TreeNodeObjectEditType.InsertSiblingAfter);
}
static void OnDeleteTreeNodesClick(object sender, object e) {
tOcq((TreeNodeObject)FHt.jHD.First<FRF.sR1>(Selection));
}
/// <summary>
/// A node without a parent cannot be deleted, and the method returns false. Otherwise every
/// selected tree node is deleted, with the first node's parent passed as the parent.
/// </summary>
public static bool tOcq(object node) {
TreeNodeObject treeNode = (TreeNodeObject)node;
if (treeNode.ParentNode == null) {
return false;
}
DeleteTreeNodes(treeNode.ParentNode, FHt.jHD.j2EX<TreeNodeObject>(Selection));
return true;
}
static void DeleteTreeNodes(object parent, IEnumerable<TreeNodeObject> nodes) {
List<TreeNodeObject> nodeList = FHt.jHD.c2ed<TreeNodeObject>(nodes);
// An empty node list ends the method without creating an edit.
if (FHt.jHD.pqo(nodeList)) {
return;
}
TreeNodeObject parentNode = (TreeNodeObject)parent;
// Deleting every child of the tree root is refused: a message is shown and nothing changes.
if (parentNode.IsTreeRoot && nodeList.Count == parentNode.NumberChildren) {
B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(87066)));
return;
}
// The node to select afterwards is chosen as follows. First comes the sibling after the node that
// d21R picks by the fpr key. Failing that, it is the nearest earlier sibling that is not being
// deleted, and otherwise the parent.
TreeNodeObject nodeToSelect = parentNode;
kHp.VHP<TreeNodeObject, int> orderKey = rQF.vg.fln ?? (rQF.vg.fln = new kHp.VHP<TreeNodeObject, int>(rQF.vg.fjq.fpr));
TreeNodeObject lastNode = FHt.jHD.d21R<TreeNodeObject, int>(nodeList, orderKey);
TreeNodeObject siblingAfter = lastNode.SiblingAfter;
if (siblingAfter != null) {
nodeToSelect = siblingAfter;
} else {
for (TreeNodeObject sibling = lastNode.SiblingBefore; sibling != null; sibling = sibling.SiblingBefore) {
if (!nodeList.Contains(sibling)) {
nodeToSelect = sibling;
break;
}
}
}
// The delete is submitted as one edit, and SelectOnCommit holds the node to select after it.
TreeNodeObjectEdit edit = new TreeNodeObjectEdit(nodeList, TreeNodeObjectEditType.Delete);
edit.SelectOnCommit = FHt.jHD.B2eT<TreeNodeObject>(nodeToSelect);
fOYJ(edit);
}
static void OnAddChildClick(object sender, object e) {
fAG.eAq.wjCq(POIc(), FHt.jHD.First<FRF.sR1>(Selection) as TreeNodeObject, TreeNodeObjectEditType.InsertChild);
}
static void OnMoveTreeNodesUpClick(object sender, object e) {
fAG.eAq.JjC2(POIc(), FHt.jHD.S2Eh<TreeNodeObject>(Selection));
}
static void OnMoveTreeNodesDownClick(object sender, object e) {
fAG.eAq.CjC7(POIc(), FHt.jHD.S2Eh<TreeNodeObject>(Selection));
}
static void OnIndentTreeNodesClick(object sender, object e) {
fAG.eAq.Rj0z(POIc(), FHt.jHD.S2Eh<TreeNodeObject>(Selection));
}
static void OnOutdentTreeNodesClick(object sender, object e) {
fAG.eAq.Tj0C(POIc(), FHt.jHD.S2Eh<TreeNodeObject>(Selection));
}
static void OnEditTreeNodesClick(object sender, object e) {
fAG.eAq.yj0a(POIc(), FHt.jHD.j2EX<TreeNodeObject>(Selection));
}
static void OnTreeCommandClick(object sender, object e) {
aOcl(null);
}
}
}
