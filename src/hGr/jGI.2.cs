using System;
using System.Collections.Generic;
using VnM;
using GnV;
using hGr;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using YJv;
using LJz;
using mG9;
using global::MelsaVan.Models.Grid;
using global::MelsaVanLib.Edits;
using ngR;
using PM6;
using Eff;
using ugr;
using ix7i;
using vxqL = global::Geometry.Vector2D;
using NcI;
using Vp0;
using cEZ;
using Hg3;
using Htz;
using YgM;
using eH7 = global::Quaratia.Platform.CollapsibleHeaderPanel;
using hVv;
using wxDc;

namespace hGr
{
    public partial class jGI : GridTrackSizeList, yx7y, Gpt
    {
        private void ctpY(HGE section)
        {
            // The section is tracked before its controls are built, so it is registered even if
            // building fails partway.
            groups.Add(section);
            // Both handlers rebuild the section's panel; only Atp6 also passes the panel on to
            // qtA6.
            section.qtLZ(Atp6);
            section.ztLE(xtpr);
            foreach (var prop in section.Props)
            {
                // Each property gets one control, indexed by property in XtLo so the section can
                // find it later.
                JnP control = XtpA(prop, section.EtLt());
                spacerPanel.csDE(control);
                section.XtLo[prop] = control;
            }
            jni headerPanel = new jni(true, 0, true, null);
            headerPanel.zsCZ(18f);
            // Titles of 12 or more characters get a different suffix from shorter ones.
            string title = section.YtLa().ToUpper() + ((section.YtLa().Length >= 12) ? VV2.DT1g(FxDB.bJku(85862)) : VV2.DT1g(FxDB.bJku(85878)));
            eH7 header = new eH7(title, null, false, false, -1, false);
            header.PEF(true);
            header.aEr(0);
            header.PEC(headerPanel);
            header.kEc(true);
            // The toggle is handed to the section together with its header, which binds the two.
            wfO toggle = new wfO(VV2.DT1g(FxDB.bJku(35772)), ControlSize.Micro, true, true, ControlContext.Panel)
            {
                Toggle = true
            };
            header.nEI(toggle);
            section.Ftj6(header, toggle);
        }

        private void Atp6(object sender, EventArgs e)
        {
            HGE section = (HGE)sender;
            Ytpp(section);
            qtA6().XsgM(section.EtLB());
        }

        private void xtpr(object sender, EventArgs e)
        {
            HGE section = (HGE)sender;
            Ytpp(section);
        }

        /// <summary>
        /// Clears the panel before refilling it, so a rebuild does not add a second set of
        /// controls.
        /// </summary>
        private void Ytpp(HGE section)
        {
            jni panel = section.EtLB();
            panel.ClearControls();
            qtAf(section, ref panel);
        }

        private void RtpX(object sender, EventArgs e)
        {
        }

        private GnV.JnP XtpA(WidgetSpecificProps prop, ICollection<string> types)
        {
            switch (prop)
            {
                case WidgetSpecificProps.Disable:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(85904)));
                case WidgetSpecificProps.Selected:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(85924)));
                case WidgetSpecificProps.ErrorStyle:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(13144)));
                case WidgetSpecificProps.PreserveCorners:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(57902)));
                case WidgetSpecificProps.FitToImage:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(57874)));
                case WidgetSpecificProps.FitToContent:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(62854)));
                case WidgetSpecificProps.FitToHtmlContent:
                    // FitToHtmlContent reuses the FitToContent label.
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(62854)));
                case WidgetSpecificProps.Propagate:
                    // The Propagate label depends on the selected widget types; the first matching
                    // type in this order wins, and the last label covers any other selection.
                    return rtXT(types, prop, (types.Contains(FxDB.bJku(16426))) ? VV2.DT1g(FxDB.bJku(85944)) : ((types.Contains(FxDB.bJku(16486))) ? VV2.DT1g(FxDB.bJku(86062)) : ((types.Contains(FxDB.bJku(18186))) ? VV2.DT1g(FxDB.bJku(86164)) : VV2.DT1g(FxDB.bJku(86266)))));
                case WidgetSpecificProps.IsPercentWidth:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(62886)));
                case WidgetSpecificProps.Readonly:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(86320)));
                case WidgetSpecificProps.ShowTreeNodeIcon:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(86342)));
                case WidgetSpecificProps.IsolateRadioButtons:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(86386)));
                case WidgetSpecificProps.IsolateSelectionButtons:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(86430)));
                case WidgetSpecificProps.AutoFitWidth:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(86482)));
                case WidgetSpecificProps.AutoFitHeight:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(86514)));
                case WidgetSpecificProps.SelectionGroup:
                    return vtXv(types, prop, VV2.DT1g(FxDB.bJku(86548)), VV2.DT1g(FxDB.bJku(86582)));
                case WidgetSpecificProps.AssignRadio:
                    return vtXv(types, prop, VV2.DT1g(FxDB.bJku(86606)), null);
                case WidgetSpecificProps.InputType:
                    return vtXv(types, prop, VV2.DT1g(FxDB.bJku(86648)), null);
                case WidgetSpecificProps.Tooltip:
                    return GtAd(types, prop, VV2.DT1g(FxDB.bJku(86672)), false, VV2.DT1g(FxDB.bJku(86690)));
                case WidgetSpecificProps.MaxLength:
                    return GtAd(types, prop, VV2.DT1g(FxDB.bJku(86700)), true, null);
                case WidgetSpecificProps.Hint:
                    return htA8(types, VV2.DT1g(FxDB.bJku(86724)));
                case WidgetSpecificProps.PinToBrowser:
                    return rtAl(types, prop, VV2.DT1g(FxDB.bJku(62938)));
                case WidgetSpecificProps.ImportImage:
                    return ktXJ(types, prop);
                case WidgetSpecificProps.ExpandCollapse:
                    return CtAM(types);
                case WidgetSpecificProps.TreeNodeIcon:
                    return NtAT(types);
                case WidgetSpecificProps.TreeNodeGrid:
                    return ttAv(types);
                case WidgetSpecificProps.AssignSubmit:
                    return StAD(types, VV2.DT1g(FxDB.bJku(86736)));
                case WidgetSpecificProps.ListItems:
                    return ktXI(types, VV2.DT1g(FxDB.bJku(86766)));
                case WidgetSpecificProps.ShapeReferencePage:
                    return jtXo(types, VV2.DT1g(FxDB.bJku(86790)));
                case WidgetSpecificProps.AutoUpdate:
                    return rtXT(types, prop, VV2.DT1g(FxDB.bJku(86822)));
                case WidgetSpecificProps.SvgToShapes:
                    return MtXO(types);
                case WidgetSpecificProps.SliceCrop:
                    return gtXu(types);
                case WidgetSpecificProps.SelectShape:
                    return utXC(types);
                case WidgetSpecificProps.Flip:
                    return VtXx(types);
                case WidgetSpecificProps.VectorOps:
                    return GtXg(types);
                case WidgetSpecificProps.CellGrid:
                    return XtX2(types);
                case WidgetSpecificProps.HasIxStyle:
                    return mtXV(types);
            }
            // Properties without a case get no control; callers receive null.
            return null;
        }
        private IEnumerable<oJ2> dtpj(ICollection<string> types)
        {
            // When the types include this one, widgets are drawn from widgetList instead of Widgets.
            return types.Contains(FxDB.bJku(18186)) ? DiagramObjectExtensions.OfTypeName(widgetList, types) : DiagramObjectExtensions.OfTypeName(Widgets, types);
        }
        /// <summary>
        /// Returns the value shared by every item, or fallback when the items disagree or there are
        /// none. Example: selector values 3, 3, 3 give 3; 3, 3, 5 give fallback as soon as the 5 is
        /// seen.
        /// </summary>
        public static TResult jtpL<TResult, TItem>(TResult fallback, IEnumerable<TItem> items, igb<TItem, TResult> selector)
        {
            TResult result = fallback;
            bool first = true;
            foreach (TItem item in items)
            {
                if (first)
                {
                    result = selector.Invoke(item);
                    first = false;
                }
                else if (!object.Equals(result, selector.Invoke(item)))
                {
                    return fallback;
                }
            }
            return result;
        }

        /// <summary>
        /// The setter runs only when ytj0 allows it; otherwise the value is silently dropped.
        /// </summary>
        private void mtpz<TValue>(agl<ICollection<string>, TValue> setter, ICollection<string> types, TValue value)
        {
            if (ytj0())
            {
                setter.Invoke(types, value);
            }
        }

        private void jtXw(Callback<ICollection<string>> action, ICollection<string> types)
        {
            if (ytj0())
            {
                action.Invoke(types);
            }
        }

        /// <summary>
        /// Builds one undoable command over all the widgets, taking the getter and setter so the
        /// command can read and write each widget's value.
        /// </summary>
        private void rtXt<TValue, TWidget>(IEnumerable<TWidget> widgets, TValue value, igb<TWidget, TValue> getter, agl<TWidget, TValue> setter, bool apply = true) where TWidget : oJ2
        {
            if (!ytj0()) return;
            // With apply false the command is still passed to the editor, with the flag, instead
            // of being applied here.
            ltXh(new TEj<TValue, TWidget>(widgets, value, getter, setter), apply);
        }

        private void ltXh(CommandEditBase command, bool apply = true)
        {
            // A command refused by this check is dropped before any host state is touched.
            if (!NcI.Tc1.IsValid(command))
            {
                return;
            }
            // Rechecked here because ltXh is also reached directly, not only through the guarded
            // wrappers.
            if (!ytj0())
            {
                return;
            }
            // The host state is captured before the command runs and restored after it, so
            // applying the command does not leave the host in a different state.
            vxqL state = Host.GCG9();
            ftXy(DiagramEditor, command, apply);
            Host.NCGf(state);
        }

        /// <summary>
        /// The factory is called only after the ytj0 check passes, so no command is built when
        /// changes are not allowed.
        /// </summary>
        private void TtXM(Producer<CommandEditBase> commandFactory)
        {
            if (ytj0())
            {
                ltXh(commandFactory.Invoke(), true);
            }
        }

        /// <summary>
        /// Takes plain objects and casts them; passing an editor that is not RMZ or a command that
        /// is not CommandEditBase throws InvalidCastException.
        /// </summary>
        private static void ftXy(object editor, object command, bool apply = true)
        {
            ((RMZ)editor).mMUh((CommandEditBase)command, apply);
        }

        /// <summary>
        /// Inserts count columns at index, copying the reference column, as one edit (build B's
        /// twin is eAq.Ij0K).
        /// </summary>
        public static void OtXL(object editor, object table, int index, int reference, int count = 1)
        {
            ftXy(editor, new Quaratia.DocumentModel.Objects.Table.RowColumnEdit((Quaratia.DocumentModel.Objects.Table)table, index, reference, count, Quaratia.DocumentModel.Objects.Table.RowColumnEditAction.InsertColumn, null), true);
        }

        /// <summary>
        /// Inserts count rows at index, copying the reference row, as one edit (build B's twin is
        /// eAq.sj0x).
        /// </summary>
        public static void btXU(object editor, object table, int index, int reference, int count = 1)
        {
            ftXy(editor, new Quaratia.DocumentModel.Objects.Table.RowColumnEdit((Quaratia.DocumentModel.Objects.Table)table, index, reference, count, Quaratia.DocumentModel.Objects.Table.RowColumnEditAction.InsertRow, null), true);
        }

        /// <summary>Selects the cells of the table's row (build B's twin is eAq.pj0d).</summary>
        public static void MtXe(object editor, object table, int row)
        {
            ((RMZ)editor).SelectOnly(((Quaratia.DocumentModel.Objects.Table)table).GetCellsWithRow(row), false, true);
        }

        /// <summary>
        /// Indents the nodes under the sibling before the topmost of them; refused when that node is
        /// first under its parent (build B's twin is eAq.CjC7, whose picking comparer is lost: the
        /// lowest index in the parent is taken here).
        /// </summary>
        public static void ntAk(object editor, IEnumerable<Quaratia.DocumentModel.Objects.TreeNodeObject> nodes)
        {
            List<Quaratia.DocumentModel.Objects.TreeNodeObject> list = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.TreeNodeObject>(nodes);
            if (btA3(list))
            {
                AtAE(editor, list, Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.Indent);
            }
        }

        /// <summary>
        /// Moves the nodes down one place, unless one of them is already last under the parent
        /// (build B's twin is eAq.Rj0z).
        /// </summary>
        public static void dtAi(object editor, IEnumerable<Quaratia.DocumentModel.Objects.TreeNodeObject> nodes)
        {
            List<Quaratia.DocumentModel.Objects.TreeNodeObject> list = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.TreeNodeObject>(nodes);
            if (XtAg(list))
            {
                AtAE(editor, list, Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.MoveDown);
            }
        }

        /// <summary>
        /// Moves the nodes up one place, unless one of them is already first under the parent
        /// (build B's twin is eAq.Tj0C).
        /// </summary>
        public static void itAR(object editor, IEnumerable<Quaratia.DocumentModel.Objects.TreeNodeObject> nodes)
        {
            List<Quaratia.DocumentModel.Objects.TreeNodeObject> list = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.TreeNodeObject>(nodes);
            if (TtAx(list))
            {
                AtAE(editor, list, Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.MoveUp);
            }
        }

        /// <summary>Adds a submenu to the menu cell (build B's twin is eAq.Bj0Z).</summary>
        public static void otAt(object editor, object cell)
        {
            ftXy(editor, Quaratia.DocumentModel.Objects.SubmenuEdit.GetEdit(cell, true), true);
        }

        /// <summary>Removes the menu cell's submenu (build B's twin is eAq.Tj0P).</summary>
        public static void ntAh(object editor, object cell)
        {
            ftXy(editor, Quaratia.DocumentModel.Objects.SubmenuEdit.GetEdit(cell, false), true);
        }

        private GnV.JnP rtXT(ICollection<string> types, WidgetSpecificProps prop, string label)
        {
            utm control = new utm(label, defaultSize, true, false, false, true);
            // The control's widget types and property are stored in lookups keyed by the control,
            // so the shared handler ytX0 can tell which property changed.
            Etjc[control] = types;
            dtjN[control] = prop;
            control.Av6m(ytX0);
            return control;
        }

        private GnV.JnP CtAM(ICollection<string> types)
        {
            KDu expander = new KDu(this, types);
            Etjc[expander] = types;
            dtjN[expander] = WidgetSpecificProps.ExpandCollapse;
            return expander;
        }

        private GnV.JnP NtAT(ICollection<string> types)
        {
            sDQ iconPicker = new sDQ(this, types);
            // The picker's icon, not the picker itself, is the key, so lookups must use that
            // control.
            Etjc[iconPicker.yyVm()] = types;
            dtjN[iconPicker.yyVm()] = WidgetSpecificProps.TreeNodeIcon;
            return iconPicker;
        }

        /// <summary>
        /// The table toolbar (readable twin: ValidateTableButtons; build B's eAq.cj0y): insert a row
        /// above or below, delete rows, insert a column left or right, delete columns. The strip is
        /// keyed to the paths before any click, because every handler finds them through the
        /// clicked button's parent.
        /// </summary>
        private GnV.JnP XtX2(ICollection<string> types)
        {
            jni strip = new jni(false, 0d, true, (IEnumerable<GnV.JnP>)null);
            Etjc[strip] = types;
            strip.AddControls(
                CreateToolbarButton(uvO.Hv0.TableInsertRowAboveIcon, Strings.TableInsertRowAboveToolTip, OnInsertRowAboveClick),
                CreateToolbarButton(uvO.Hv0.TableInsertRowAfterIcon, Strings.TableInsertRowAfterToolTip, OnInsertRowBelowClick),
                CreateToolbarButton(uvO.Hv0.TableDeleteRowIcon, Strings.TableDeleteRowToolTip, OnDeleteRowsClick),
                CreateToolbarButton(uvO.Hv0.TableInsertColumnBeforeIcon, Strings.TableInsertColumnBeforeToolTip, OnInsertColumnLeftClick),
                CreateToolbarButton(uvO.Hv0.TableInsertColumnAfterIcon, Strings.TableInsertColumnAfterToolTip, OnInsertColumnRightClick),
                CreateToolbarButton(uvO.Hv0.TableDeleteColumnIcon, Strings.TableDeleteColumnToolTip, OnDeleteColumnsClick));
            return strip;
        }

        /// <summary>
        /// The tree toolbar (readable twin: ValidateTreeButtons; build B's eAq.Mj0H), horizontal with
        /// no spacing. The order matters: UpdateEditors enables buttons 3 to 7 (delete, up, down,
        /// indent, outdent) by index.
        /// </summary>
        private GnV.JnP ttAv(ICollection<string> types)
        {
            jni strip = new jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            strip.Vertical = false;
            strip.zsCZ(0d);
            Etjc[strip] = types;
            strip.AddControls(
                CreateToolbarButton(uvO.Hv0.TreeInsertSiblingBeforeIcon, Strings.TreeInsertSiblingBeforeToolTip, OnInsertNodeBeforeClick),
                CreateToolbarButton(uvO.Hv0.TreeInsertSiblingAfterIcon, Strings.TreeInsertSiblingAfterToolTip, OnInsertNodeAfterClick),
                CreateToolbarButton(uvO.Hv0.TreeInsertChildIcon, Strings.TreeInsertChildToolTip, OnInsertChildNodeClick),
                CreateToolbarButton(uvO.Hv0.TreeDeleteIcon, Strings.TreeDeleteToolTip, OnDeleteNodesClick),
                CreateToolbarButton(uvO.Hv0.move_dynamic_panel_state_up, Strings.TreeMoveUpToolTip, OnMoveNodesUpClick),
                CreateToolbarButton(uvO.Hv0.move_dynamic_panel_state_down, Strings.TreeMoveDownToolTip, OnMoveNodesDownClick),
                CreateToolbarButton(uvO.Hv0.indent_16, Strings.TreeDemotionToolTip, OnIndentNodesClick),
                CreateToolbarButton(uvO.Hv0.outdent_16, Strings.TreePromotionToolTip, FtA1));
            return strip;
        }

        private static Eff.wfO CreateToolbarButton(ox7b.IImage image, string toolTip, EventHandler<C20.a2t> click)
        {
            Eff.wfO button = new Eff.wfO();
            button.WsGT(ControlSize.Regular);
            button.esGr(false);
            button.Image = image;
            button.ToolTip = toolTip;
            button.osDP(click);
            return button;
        }

        /// <summary>The paths the clicked button's strip was built for.</summary>
        private ICollection<string> ToolbarPaths(object sender)
        {
            return Etjc[((Eff.wfO)sender).Parent];
        }

        private void OnInsertRowAboveClick(object sender, EventArgs e)
        {
            Quaratia.DocumentModel.Objects.TableCell cell = stX5(ToolbarPaths(sender));
            // The new row takes the cell's place and copies the cell's row.
            btXU(DiagramEditor, cell.ContainingTable, cell.Row, cell.Row, 1);
        }

        private void OnInsertRowBelowClick(object sender, EventArgs e)
        {
            Quaratia.DocumentModel.Objects.TableCell cell = stX5(ToolbarPaths(sender));
            btXU(DiagramEditor, cell.ContainingTable, cell.Row + 1, cell.Row, 1);
        }

        private void OnInsertColumnLeftClick(object sender, EventArgs e)
        {
            Quaratia.DocumentModel.Objects.TableCell cell = stX5(ToolbarPaths(sender));
            OtXL(DiagramEditor, cell.ContainingTable, cell.Column, cell.Column, 1);
        }

        private void OnInsertColumnRightClick(object sender, EventArgs e)
        {
            Quaratia.DocumentModel.Objects.TableCell cell = stX5(ToolbarPaths(sender));
            OtXL(DiagramEditor, cell.ContainingTable, cell.Column + 1, cell.Column, 1);
        }

        private void OnDeleteRowsClick(object sender, EventArgs e)
        {
            DeleteTableLines(DiagramEditor, LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.TableCell>(Widgets, ToolbarPaths(sender)), true);
        }

        private void OnDeleteColumnsClick(object sender, EventArgs e)
        {
            DeleteTableLines(DiagramEditor, LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.TableCell>(Widgets, ToolbarPaths(sender)), false);
        }

        /// <summary>
        /// Deletes the columns of the cells as one edit, which carries the menu when the cells are a
        /// menu's (build B's twin is eAq.sj0T; called by gM2.bM9.DeleteColumn).
        /// </summary>
        public static void otAw(object editor, IEnumerable<Quaratia.DocumentModel.Objects.TableCell> cells, Quaratia.DocumentModel.Objects.MenuObject menu = null)
        {
            DeleteTableLines(editor, cells, false, menu);
        }

        /// <summary>
        /// Deletes the rows of the cells as one edit, which carries the menu when the cells are a
        /// menu's (build B's twin is eAq.ij0m; called by gM2.bM9.DeleteRow).
        /// </summary>
        public static void mtX6(object editor, IEnumerable<Quaratia.DocumentModel.Objects.TableCell> cells, Quaratia.DocumentModel.Objects.MenuObject menu = null)
        {
            DeleteTableLines(editor, cells, true, menu);
        }

        /// <summary>
        /// Deletes the rows (or columns) of the cells as one edit (readable twin: DeleteRows and
        /// DeleteColumns). The cells are taken to share the first cell's table; deleting every row
        /// or column is refused with a message. Indices go highest first, so removing one does not
        /// shift those still waiting. The menu, if any, goes with the edit (B's sj0T/ij0m pass it).
        /// </summary>
        private static void DeleteTableLines(object editor, IEnumerable<Quaratia.DocumentModel.Objects.TableCell> cells, bool rows, Quaratia.DocumentModel.Objects.MenuObject menu = null)
        {
            List<Quaratia.DocumentModel.Objects.TableCell> list = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.TableCell>(cells);
            Quaratia.DocumentModel.Objects.Table table = list[0].ContainingTable;
            List<int> indices = new List<int>(new HashSet<int>(System.Linq.Enumerable.Select(list, cell => rows ? cell.Row : cell.Column)));
            if (indices.Count == 0)
            {
                return;
            }
            if (indices.Count == (rows ? table.Rows : table.Columns))
            {
                AppRuntime.AppHost.ShowInformationMessage(Strings.MustKeepOneItem);
                return;
            }
            indices.Sort();
            indices.Reverse();
            ftXy(editor, new Quaratia.DocumentModel.Objects.Table.RowColumnEdit(table, indices, rows ? Quaratia.DocumentModel.Objects.Table.RowColumnEditAction.DeleteRow : Quaratia.DocumentModel.Objects.Table.RowColumnEditAction.DeleteColumn, menu), true);
        }

        private void OnInsertNodeBeforeClick(object sender, EventArgs e)
        {
            ptAG(DiagramEditor, SingleNode(ToolbarPaths(sender)), Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.InsertSiblingBefore);
        }

        private void OnInsertNodeAfterClick(object sender, EventArgs e)
        {
            ptAG(DiagramEditor, SingleNode(ToolbarPaths(sender)), Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.InsertSiblingAfter);
        }

        private void OnInsertChildNodeClick(object sender, EventArgs e)
        {
            ptAG(DiagramEditor, SingleNode(ToolbarPaths(sender)), Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.InsertChild);
        }

        /// <summary>The only tree node of the paths, or null when there is none or several.</summary>
        private Quaratia.DocumentModel.Objects.TreeNodeObject SingleNode(ICollection<string> types)
        {
            List<Quaratia.DocumentModel.Objects.TreeNodeObject> nodes = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.TreeNodeObject>(otAs(types));
            return nodes.Count == 1 ? nodes[0] : null;
        }

        /// <summary>
        /// Deletes the nodes, unless the first has no parent (the root) or they are all the root's
        /// children, which is refused with a message (readable twin: DeleteNodes).
        /// </summary>
        private void OnDeleteNodesClick(object sender, EventArgs e)
        {
            List<Quaratia.DocumentModel.Objects.TreeNodeObject> nodes = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.TreeNodeObject>(otAs(ToolbarPaths(sender)));
            if (!etA4(nodes))
            {
                return;
            }
            Quaratia.DocumentModel.Objects.TreeNodeObject parent = nodes[0].ParentNode;
            if (parent.IsTreeRoot && nodes.Count == parent.NumberChildren)
            {
                AppRuntime.AppHost.ShowInformationMessage(Strings.MustKeepOneItem);
                return;
            }
            AtAE(DiagramEditor, nodes, Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.Delete);
        }

        private void OnMoveNodesUpClick(object sender, EventArgs e)
        {
            itAR(DiagramEditor, otAs(ToolbarPaths(sender)));
        }

        private void OnMoveNodesDownClick(object sender, EventArgs e)
        {
            dtAi(DiagramEditor, otAs(ToolbarPaths(sender)));
        }

        private void OnIndentNodesClick(object sender, EventArgs e)
        {
            ntAk(DiagramEditor, otAs(ToolbarPaths(sender)));
        }
    }
}
