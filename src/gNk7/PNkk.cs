/*
 * Builds a three-column editing panel: a 235-wide column with a paged selector of events and
 * actions that can be added, a middle column with the interaction tree for the target document,
 * and a details column showing the editor of the selected tree item. BuildLayout wires the tree's
 * selection, edit and paint callbacks to this class, and the target is read back through the
 * tree's Document. Choosing an event or action in the selector acts on the tree, and tree
 * selection switches the selector page and refills the details panel. After shows and edits, kNk4
 * re-marks each event item against the target, and placeholder shapes are painted while the tree
 * or details panel is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using AAfl;
using AIVB;
using B12G;
using BAW8;
using BIpd;
using CNUY;
using dU7A;
using eAZd;
using EAkj;
using eVaz;
using EVXj;
using f1JK;
using fD0;
using gUig;
using hOq9;
using iU02;
using KABK;
using kgHz;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using MUnC;
using nUd5;
using O155;
using oOIL;
using P14K;
using Prfr.zrfx;
using FontServices;
using pA5n = global::Geometry.Rect;
using qsM;
using R1w1;
using uABq;
using V15o;
using vUEa;
using WUWq;
using xAkU;
using XgTH;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YUp2;

namespace gNk7
{
    public class PNkk : lNUB
    {
        /// <summary>
        /// Holds the document being edited, so Target depends on it; it is null until BuildLayout
        /// runs.
        /// </summary>
        private lN7E.PN7G interactionTree;

        /// <summary>
        /// Passed to the tree as its Client in BuildLayout.
        /// </summary>
        private readonly MsA selectionProxy;

        /// <summary>
        /// Has exactly two pages: index 0 is eventList and index 1 is actionList, matching
        /// ShowEventsPage and ShowActionsPage.
        /// </summary>
        private YOqs addSelector;

        private CU7U<AVc7> eventList;

        private CU7U<yUdP> actionList;

        private oUEl detailsPanel;

        private JUpJ detailsScroller;

        private GridDefinition mainGrid;

        private GridDefinition treeGrid;

        /// <summary>
        /// Compared with Guid.Empty in OnShown; an empty value skips restoring the selection.
        /// </summary>
        private readonly Guid selectionId;

        private xAkT emptyIndicator;

        /// <summary>
        /// Created once in the static constructor and shared by every instance for all placeholder
        /// shapes.
        /// </summary>
        private static readonly BrushBase placeholderBrush;

        /// <summary>
        /// The cast throws InvalidCastException if the tree's Document is some other type, and
        /// yields null once OnClosed has cleared it.
        /// </summary>
        private TycJ.pyc8 Target => (TycJ.pyc8)interactionTree.Document;

        private Guid SelectionId => selectionId;

        private static FontServices.FontSpec ItemFont => C123.v128().TUYB();

        /// <summary>
        /// The order of steps matters: the tree must have its Document before PopulateEvents and
        /// the action-name check read Target or the tree, addSelector must exist before the lists
        /// size themselves from its width, and treeGrid must exist before SyncTitle writes to it.
        /// </summary>
        private void BuildLayout(TycJ.pyc8 target)
        {
            GridDefinition grid = new GridDefinition();
            // Seven columns: the four 1.0-wide columns at indexes 0, 2, 4 and 6 take the gUnD
            // instances, index 1 takes addSelector, index 3 takes treeGrid and index 5 takes
            // detailsGrid, as in the WOFX call at the end.
            grid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.Fixed(1.0, double.MinValue),
                iU02.GridSize.Fixed(235.0, double.MinValue),
                iU02.GridSize.Fixed(1.0, double.MinValue),
                iU02.GridSize.Proportional(1.0, double.MinValue, double.MaxValue),
                iU02.GridSize.Fixed(1.0, double.MinValue),
                iU02.GridSize.Proportional(1.0, yUir.Current.QUGF(), double.MaxValue),
                iU02.GridSize.Fixed(1.0, double.MinValue)
            });
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
            mainGrid = grid;

            lN7E.PN7G tree = new lN7E.PN7G();
            tree.Client = selectionProxy;
            tree.zOsc(true);
            tree.UuA(TreeNodeFit.Wrap);
            tree.Document = target;
            interactionTree = tree;
            // Subscribes the selection, change, edit and paint handlers here, so they can fire
            // only after this point.
            interactionTree.FKN(OnSelectionChanged);
            interactionTree.MgHb(OnTreeChanged);
            interactionTree.EditPerforming += OnItemEdited;
            interactionTree.OOH6(PaintTreePlaceholder);
            emptyIndicator = PAZt.kASq(pU1q.HU1M.empty_ix_indicator, new Size2D(13.0, 13.0), true);

            YOqs selector = new YOqs(double.MinValue, true, LayoutAlignment.Center);
            selector.YOqZ(ControlSize.Mini);
            selector.MOLb(true);
            selector.zOLB(true);
            zOIq[] addButtons = new zOIq[2];
            zOIq addEventButton = new zOIq(pU1q.HU1M.add_event, sIVi.UIVh(ELQe.ULf1(183060)), Position.Left, 5, ControlSize.Mini);
            addEventButton.gOyc(new Size2D(15.0, 0.0));
            addEventButton.zOyr(new Size2D(15.0, 0.0));
            addEventButton.mOIh(new dAPE(8.0, 0.0));
            addEventButton.EO9n(36.0);
            addButtons[0] = addEventButton;
            zOIq addActionButton = new zOIq(pU1q.HU1M.add_action, sIVi.UIVh(ELQe.ULf1(183082)), Position.Left, 5, ControlSize.Mini);
            addActionButton.gOyc(new Size2D(15.0, 0.0));
            addActionButton.zOyr(new Size2D(15.0, 0.0));
            addActionButton.mOIh(new dAPE(8.0, 0.0));
            addActionButton.EO9n(36.0);
            addButtons[1] = addActionButton;
            selector.tOq5(addButtons);
            selector.KO99(new BoundingBox(0.0, 1.0, 0.0, 0.0));
            addSelector = selector;

            // Both lists get a horizontal margin of half the selector's xOLg width, so they line
            // up inside the same page area.
            CU7U<AVc7> events = new CU7U<AVc7>(ELQe.ULf1(183106), false);
            events.NU7E(ControlSize.Small);
            events.WU7H(new BoundingBox(addSelector.xOLg().Width / 2.0, 3.0));
            events.nU7Y(false);
            events.yU7e = true;
            eventList = events;
            PopulateEvents();
            if (mVap.jV7v(Target.JyIr()))
            {
                eventList.eU7L().nUDd(mVap.Select<IxRaisedEventInfo, AVc7>(Target.JyIr(), CreateRaisedEventItem));
            }
            eventList.eU7L().VURL(OnEventChosen);
            eventList.eU7L().wUCT(true);
            eventList.eU7L().cUCi(true);

            CU7U<yUdP> actions = new CU7U<yUdP>(ELQe.ULf1(183148), false);
            actions.NU7E(ControlSize.Small);
            actions.WU7H(new BoundingBox(addSelector.xOLg().Width / 2.0, 5.0));
            actions.nU7Y(false);
            actions.yU7e = true;
            actionList = actions;
            actionList.eU7L().wUCT(true);
            actionList.eU7L().cUCi(true);
            IEnumerable<string> actionNames;
            // The null check on HgH1 keeps PFrl from being called on null; in that case the else
            // branch is taken. The two branches differ only in the localized name the predicate
            // compares against.
            if (interactionTree.HgH1() != null && interactionTree.HgH1().PFrl().TypeName == ELQe.ULf1(2338))
            {
                actionNames = mVap.gVkc<string>(Dg9N.Dg9g.KVOo.LVOk, name => name == IxConstants.Localize(ELQe.ULf1(59156)));
            }
            else
            {
                actionNames = mVap.gVkc<string>(Dg9N.Dg9g.KVOo.LVOk, name => name == IxConstants.Localize(ELQe.ULf1(61054)));
            }
            actionList.eU7L().nUDd(mVap.Select<string, yUdP>(actionNames, CreateActionItem));
            actionList.eU7L().VURL(OnActionChosen);
            // The order of this array sets the page indexes that ROLO uses.
            addSelector.Pages = new YOFg[] { eventList, actionList };

            treeGrid = new GridDefinition(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI }, new iU02.GridSize[] { iU02.GridSize.PUWI });
            // Must run after treeGrid is created, because SyncTitle writes the title to treeGrid
            // as well as to the tree.
            SyncTitle();
            JUpJ treeScroller = new JUpJ(ELQe.ULf1(183192), true, false, null);
            treeScroller.Content = interactionTree;
            treeScroller.eOsH(BorderStyle.None);
            treeScroller.SUzs(new BoundingBox(0.0));
            treeScroller.eUzG(true);
            FontServices.FontSpec headerFont = new FontServices.FontSpec(yUir.Current.BUYt().Family, yUir.Current.AUYI());
            headerFont.HAQ1().CharacterSpacing = 1.0;
            yUdP treeHeader = new yUdP(sIVi.UIVh(ELQe.ULf1(183232)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
            treeHeader.Font = headerFont;
            treeHeader.KO99(new BoundingBox(16.0 + treeScroller.WO9s().Left, 10.0));
            treeHeader.jLZp(ELQe.ULf1(31572));
            treeGrid.WOFX(new YOFg[] { treeHeader, treeScroller });

            detailsPanel = new oUEl(LayoutAlignment.Stretch, LayoutAlignment.Near, default(BoundingBox))
            {
                Padding = new BoundingBox(16.0, 0.0)
            };
            detailsScroller = new JUpJ(ELQe.ULf1(183278), true, false, null);
            detailsScroller.Content = detailsPanel;
            detailsScroller.eUzG(true);
            detailsScroller.eOsH(BorderStyle.None);
            detailsScroller.OOH6(PaintDetailsPlaceholder);

            GridDefinition detailsGrid = new GridDefinition(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI }, new iU02.GridSize[] { iU02.GridSize.PUWI });
            detailsGrid.EUW5(15.0);
            yUdP detailsHeader = new yUdP(sIVi.UIVh(ELQe.ULf1(183314)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
            detailsHeader.Font = headerFont;
            detailsHeader.KO99(new BoundingBox(16.0, 10.0, 16.0, 0.0));
            detailsHeader.jLZp(ELQe.ULf1(31572));
            detailsGrid.WOFX(new YOFg[] { detailsHeader, detailsScroller });

            mainGrid.WOFX(new YOFg[] { new gUnD(true), addSelector, new gUnD(true), treeGrid, new gUnD(true), detailsGrid, new gUnD(true) });
            Content = mainGrid;
        }

        public override void Dispose()
        {
            // Null-conditional, because emptyIndicator stays null if BuildLayout never ran.
            emptyIndicator?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Walks each group returned by IxEvent.I1Ij and passes its name, its event types and
        /// Target.GyV4() as the owner to AddEventGroup. The enumerator is disposed in finally, just
        /// as a foreach loop would do.
        /// </summary>
        private void PopulateEvents()
        {
            if (mVap.jV7v(Target.DyVz()))
            {
                IEnumerator<KeyValuePair<string, IEnumerable<IxEventType>>> enumerator = IxEvent.I1Ij(Target.DyVz(), Target.GyV4()).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<string, IEnumerable<IxEventType>> current = enumerator.Current;
                        AddEventGroup(current.Key, current.Value, Target.GyV4());
                    }
                }
                finally
                {
                    enumerator?.Dispose();
                }
            }
        }

        private void AddEventGroup(string groupName, IEnumerable<IxEventType> eventTypes, yIpt owner)
        {
            // Reuses the sequence when it is already an array and copies it otherwise, so it is
            // enumerated once.
            if (!(eventTypes is IxEventType[] array))
            {
                array = eventTypes.ToArray();
            }
            IxEventType[] types = array;
            // When jV7v passes, a header item for the group goes in first, followed by one item
            // per event type in array order, all with the same owner.
            if (mVap.jV7v(types))
            {
                eventList.eU7L().xUDB(AVc7.TVcD(groupName));
                for (int i = 0; i < types.Length; i++)
                {
                    IxEventType type = types[i];
                    eventList.eU7L().xUDB(new AVc7(type, false, owner));
                }
            }
        }

        private void SyncTitle()
        {
            // Writes to the tree and treeGrid, and re-runs COF6, only when the computed title
            // differs from the tree's current one, so repeated calls with an unchanged title do
            // nothing.
            string title = interactionTree.qgHH();
            if (interactionTree.qLW9() != title)
            {
                interactionTree.DLlo(title);
                treeGrid.DLlo(title);
                treeGrid.COF6(false, false);
            }
        }

        private void OnEventChosen(object sender, o14S<AVc7> e)
        {
            AVc7 item = e.o147();
            // When bVc6 is true, TVVx chooses between fg9T with aVVr and Hg9H with GVc2, and
            // nothing happens when AVVN is set. When bVc6 is false, the existing outline node for
            // GVc2 is selected instead.
            if (item.bVc6())
            {
                if (item.TVVx)
                {
                    interactionTree.fg9T(item.aVVr);
                }
                else if (!item.AVVN)
                {
                    interactionTree.Hg9H(item.GVc2);
                }
            }
            else
            {
                interactionTree.SelectedOutlineNode = Target.qyVO(item.GVc2);
                interactionTree.USr();
            }
            // Runs on every path, including the one where no branch acts.
            e.C14R(true);
        }

        public override void OnPaint(i1Ju e)
        {
            base.OnPaint(e);
            pA5n bounds = mainGrid.rOs2();
            // Draws two lines with the primary border colour between corner points of the grid's
            // bounds.
            e.a1Jl().GFgX(yUir.zUBD().PrimaryBorderColor.VABz(1.0), bounds.rFN8(), bounds.lFNJ());
            e.a1Jl().GFgX(yUir.zUBD().PrimaryBorderColor.VABz(1.0), bounds.SFN2(), bounds.WFNp());
        }

        public void LNk5()
        {
            interactionTree?.aLXb();
        }

        /// <summary>
        /// Sets each event item's flag from whether the target lookup returns null. Raised-event
        /// items (TVVx) are looked up by yVVg and aVVr, and other items by GVc2 with two empty
        /// Guids. Called on show and after every edit so the list follows the document.
        /// </summary>
        public void kNk4()
        {
            foreach (AVc7 item in eventList.Items)
            {
                if (item.TVVx)
                {
                    item.eVcP(Target.XyVq(item.yVVg, item.aVVr) == null);
                }
                else
                {
                    item.eVcP(Target.uyVr(item.GVc2, default(Guid), default(Guid)) == null);
                }
            }
        }

        private void OnActionChosen(object sender, o14S<yUdP> e)
        {
            // Without a selected tree item there is nowhere to attach the action, so the choice is
            // ignored and C14R is not called.
            if (interactionTree.Sus() == null)
            {
                return;
            }
            // The list shows localized names, so the text is turned back into the unlocalized name
            // before it is passed to Yg9S, together with a script built from the selected item's
            // JZH value.
            string name = IxConstants.Unlocalize(e.o147().Text);
            rDe selected = interactionTree.Sus();
            Dg9N.Dg9g.KVOo.jVt9 script = Dg9N.Dg9g.KVOo.jVt9.TVtH(interactionTree.JZH(selected), true);
            interactionTree.Yg9S(name, script);
            e.C14R(true);
        }

        private void OnClosed(object sender, J15P e)
        {
            // Document is cleared inside the Wg9M scope, and the tree is disposed only after that
            // scope has ended.
            using (IDisposable update = interactionTree.Wg9M())
            {
                interactionTree.Document = null;
            }
            interactionTree.Dispose();
        }

        private void OnShown(object sender, EventArgs e)
        {
            kNk4();
            if (SelectionId != Guid.Empty)
            {
                // Finds the node with vZ9 and passes it to Cu9, then calls USr, the same call
                // OnEventChosen makes after setting a selection.
                interactionTree.Cu9(interactionTree.vZ9(SelectionId));
                interactionTree.USr();
            }
        }

        private void OnActivated(object sender, EventArgs e)
        {
            interactionTree.Focus();
        }

        private void OnItemEdited(object sender, N15m<D1wy> e)
        {
            // Commits the edited value when there is one, then re-marks the event items and
            // resyncs the title, because an edit can change both.
            e.Value?.Commit();
            kNk4();
            interactionTree.YZD(false);
            SyncTitle();
        }

        private void OnTreeChanged(object sender, EventArgs e)
        {
        }

        private void ShowEventsPage()
        {
            addSelector.ROLO(0);
        }

        private void ShowActionsPage()
        {
            addSelector.ROLO(1);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // With no selection the selector shows the events page and the details are cleared.
            // With a selection it shows the actions page.
            if (interactionTree.Sus() == null)
            {
                ShowEventsPage();
                detailsPanel.Content = null;
            }
            else
            {
                ShowActionsPage();
                pgHp actionItem = interactionTree.Sus() as pgHp;
                if (actionItem != null)
                {
                    // The cast throws if BLZk on a pgHp returns anything other than XgT9. xgTB is
                    // called before OgTf supplies the details content.
                    XgT9 editor = (XgT9)actionItem.BLZk();
                    editor.xgTB();
                    detailsPanel.Content = editor.OgTf();
                }
                else
                {
                    detailsPanel.Content = null;
                }
            }
            // Runs on every branch so the scroller re-lays itself out after the content changes.
            detailsScroller.COF6(false, false);
        }

        private void PaintTreePlaceholder(object sender, i1Ju e)
        {
            // Paints only when ySD returns 0.
            if (interactionTree.ySD() != 0)
            {
                return;
            }
            // Example: the triangle occupies x 16 to 23, so the text starts at x 28 and y 28 and
            // its bottom is 48. The first row set then starts at 58 and returns 115, so the second
            // set starts at 139.
            pA5n arrowBounds = new pA5n(16.0, 32.0, 7.0, 5.0);
            ShapePath arrow = ShapePath.CreateTriangle(arrowBounds, -90.0, null);
            e.a1Jl().QFgk(yUir.zUBD().PrimaryTextColor.pABp(), arrow);
            pA5n textBounds = new pA5n(arrowBounds.Right + 5.0, 28.0, interactionTree.Width, 20.0);
            e.a1Jl().PFgp(sIVi.UIVh(ELQe.ULf1(183352)), C123.v128().TUYB(), yUir.zUBD().PrimaryTextColor.pABp(), textBounds);
            double nextTop = DrawPlaceholderRows(e.a1Jl(), textBounds.Bottom + 10.0);
            DrawPlaceholderRows(e.a1Jl(), nextTop + 24.0);
        }

        private void PaintDetailsPlaceholder(object sender, i1Ju e)
        {
            if (detailsPanel.Content != null)
            {
                return;
            }
            // Draws four shapes stacked with 17-unit gaps. With Y 20 and height 90 the block ends
            // at 110, the line starts at 127, and the label and value start at 164. The value sits
            // 10 to the right of the label.
            pA5n block = new pA5n(detailsPanel.Padding.Left, 20.0, detailsPanel.Width - detailsPanel.Padding.Width, 90.0);
            pA5n line = new pA5n(block.X, block.Bottom + 17.0, block.Width * 0.6, 20.0);
            pA5n label = new pA5n(line.X, line.Bottom + 17.0, line.Width * 0.4, 20.0);
            pA5n value = new pA5n(label.Right + 10.0, label.Y, line.Width * 0.75, 20.0);
            e.a1Jl().aFg7(placeholderBrush, block);
            e.a1Jl().aFg7(placeholderBrush, line);
            e.a1Jl().aFg7(placeholderBrush, label);
            e.a1Jl().aFg7(placeholderBrush, value);
        }

        static PNkk()
        {
            // Charcoal with alpha 30 gives the faint fill used for every placeholder shape.
            fABu color = fABu.Charcoal;
            color = color.WithAlpha(30);
            placeholderBrush = color.pABp();
        }

        private AVc7 CreateRaisedEventItem(IxRaisedEventInfo info)
        {
            // The cast throws InvalidCastException unless the target's GyV4 is a
            // ReferenceDiagramObject. Its display name and referred package id are shared by every
            // raised-event item.
            ReferenceDiagramObject reference = (ReferenceDiagramObject)Target.GyV4();
            Guid packageId = reference.ReferredPackageId;
            string displayName = reference.DisplayName;
            AVc7 result = new AVc7(info.Name, displayName, packageId, info.RaisedEventInfoId, false);
            result.Font = C123.v128().TUYB();
            return result;
        }

        private static yUdP CreateActionItem(string action)
        {
            // Names with this prefix lose its first occurrence and become ComboBox item labels.
            // All other names become plain labels in ItemFont.
            if (action.StartsWith(ELQe.ULf1(53624)))
            {
                return Quaratia.Components.ComboBox.CreateItemLabel(StringExtensions.ReplaceFirst(action, ELQe.ULf1(53624), "", 0));
            }
            return new yUdP(action, ItemFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
        }

        /// <summary>
        /// Draws a row of three shapes and, 17 below it, a row of two, then returns the bottom of
        /// the second row. Example with a tree 400 wide: width is 140, the first row's shapes are
        /// at x 16, 166 and 232 with widths 140, 56 and 112, and the second row's are at x 16 and
        /// 82 with widths 56 and 168. The return value is top plus 57.
        /// </summary>
        private double DrawPlaceholderRows(PAk1 graphics, double top)
        {
            double width = interactionTree.Width * 0.35;
            pA5n first = new pA5n(16.0, top, width, 20.0);
            pA5n second = new pA5n(first.Right + 10.0, first.Y, width * 0.4, 20.0);
            pA5n third = new pA5n(second.Right + 10.0, first.Y, width * 0.8, 20.0);
            pA5n nextFirst = new pA5n(16.0, first.Bottom + 17.0, width * 0.4, 20.0);
            pA5n nextSecond = new pA5n(nextFirst.Right + 10.0, nextFirst.Y, width * 1.2, 20.0);
            graphics.fFgD(placeholderBrush, new pA5n[] { first, second, third, nextFirst, nextSecond });
            return nextSecond.Bottom;
        }
    }
}
