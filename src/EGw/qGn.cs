/*
 * Keeps one lazily built selection widget per read-value operation and shows it in a popup under a
 * search box. GetWidget creates and caches each widget, setting its flags and item predicate from
 * the filter list for that operation. Uhwo and Ehwl then give the widget a value, put it and the
 * search box in a panel, and hand that panel to the popup at a given position. When a widget
 * reports a selection, OnWidgetSelected passes it on to handlers added through Yhwp and then calls
 * GsFf on the popup. The owner, object, display options, popup and parent control are read at
 * those moments, so set them through their setters first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using hdw;
using dG0;
using uJ0;
using Gxd9;
using pJE;
using global::Events;
using PGv;
using vxqL = global::Geometry.Vector2D;
using CF6;
using Cvq;

namespace EGw
{
    public class qGn : System.IDisposable
    {
        private readonly Xdn context;
        /// <summary>
        /// Cache of built widgets, keyed by operation. An operation whose filter list is empty is
        /// never stored here.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Quaratia.Client.Interaction.ReadValueOperation, iGt> widgetsByOperation;
        private ILifeCycleItem ownerSetting;
        private MxdE currentObject;
        private tJh displayOptions;
        private tn0.Vnt popup;
        private GnV.JnP parentControl;

        /// <summary>
        /// Subscribers to selections. They are added through Yhwp, removed through HhwX and cleared
        /// by fhwZ.
        /// </summary>
        private readonly global::Events.WeakEvent<RG2> widgetSelectedHandlers;

        #region lifecycle

        public qGn(Xdn iContext)
        {
            widgetsByOperation = new System.Collections.Generic.Dictionary<Quaratia.Client.Interaction.ReadValueOperation, iGt>();

            widgetSelectedHandlers = new global::Events.WeakEvent<PGv.RG2>();

            context = iContext;
        }

        /// <summary>
        /// Disposes only the widgets in the cache. Widgets that GetWidget returned without storing
        /// are not reached here.
        /// </summary>
        public void Dispose()
        {
            foreach (var widget in widgetsByOperation.Values)
            {
                widget.Dispose();
            }
        }

        #endregion

        #region Public properties

        public ILifeCycleItem OhwH()
        {
            return ownerSetting;
        }

        public void YhwF(ILifeCycleItem value)
        {
            ownerSetting = value;
        }

        public MxdE Yhw2()
        {
            return currentObject;
        }

        public void jhwf(MxdE value)
        {
            currentObject = value;
        }

        public tJh Mhwe()
        {
            return displayOptions;
        }

        public void lhwc(tJh value)
        {
            displayOptions = value;
        }

        public tn0.Vnt NhwS()
        {
            return popup;
        }

        public void Dhwn(tn0.Vnt value)
        {
            popup = value;
        }

        public GnV.JnP khwY()
        {
            return parentControl;
        }

        public void Qhw6(GnV.JnP value)
        {
            parentControl = value;
        }

        #endregion

        #region Private utility methods

        /// <summary>
        /// Opens the popup for a widget at the position iSearchResults. The owner and current
        /// object are applied again on each call, because the cached widget only took them once,
        /// when it was created.
        /// </summary>
        public void Ehwl(iGt iWidget, global::Geometry.Vector2D iSearchResults)
        {
            iWidget.ptzO(OhwH());
            iWidget.Qtzx(Yhw2());

            // The widget's TtLL handles the search box's bool value events, which links what is
            // typed to the widget.
            var tbVQp = new KLX.nLp(new System.EventHandler<S2p.ValueEventArgs<bool>>(iWidget.TtLL), true, true, true, Quaratia.Platform.ControlSize.RegularTall, false);
            tbVQp.handleKeysInPanel = true;
            tbVQp.NameProvider = new YgM.igb<tQX.ElementBase, string>(Wej.keC.uyZt);
            KLX.nLp tbLa = tbVQp;
            tbLa.filterTextField.hs7F(Quaratia.Platform.BorderStyle.None);
            iWidget.Search = tbLa;

            var searchPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // The three tracks match the three controls added below, in order: search box, a
            // 1-unit fixed track for the separator, then the widget.
            searchPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(1, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            searchPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            searchPanel.Margin = new global::Quaratia.RectD(1);

            // The widget's current size becomes its minimum before it goes into the grid, so the
            // grid cannot shrink it.
            iWidget.MinimumSize = iWidget.Size;

            var separator = new g0M.r0i(false);
            separator.Xsw0(wxDc.FxDB.bJku(88494));
            searchPanel.AddControls(new GnV.JnP[] { tbLa, separator, iWidget });

            var searchPanel3V = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            searchPanel3V.tCsB("Quaratia.Community.Search.Panel3V");
            // The outer panel is sized to fit the grid. For example, a 200x300 widget under a
            // 24-high search box gives a 202x327 panel.
            searchPanel3V.Size = new global::Quaratia.SizeD(iWidget.Width + 2, iWidget.Height + tbLa.Height + 3);
            // Keys typed anywhere in the panel go to OnSearchKeyDown, which handles Enter, Escape
            // and the combined shortcut.
            searchPanel3V.KeyStroke += new System.EventHandler<Cvq.gv7>(this.OnSearchKeyDown);
            searchPanel3V.AddControl(searchPanel, true);

            nfA.afH olt = new nfA.afH(true);
            olt.WsxL(true);
            olt.fsxn(searchPanel3V);
            olt.ssxQ(iSearchResults);
            olt.qsxc(khwY());

            // The popup gets its content, its position and its parent control before the search
            // box's mCDS is called.
            NhwS().vsF2(olt);
            tbLa.mCDS();
        }

        public void fhwZ()
        {
            widgetSelectedHandlers.Clear();
        }

        /// <summary>
        /// True when the operation's widget has a child whose d0J3 value equals the d0J3 value of
        /// iPath. The match is by that value alone, not by object identity.
        /// </summary>
        public bool hhwC(Quaratia.Client.Interaction.ReadValueOperation iReadOp, oFZ iPath)
        {
            return GetWidget(iReadOp).OtLA().Any<oFZ>((oFZ child) => child.d0J3() == iPath.d0J3());
        }

        /// <summary>
        /// Display options are applied only here. A cached widget keeps the options it was built
        /// with, even if lhwc sets new ones later.
        /// </summary>
        private iGt CreateWidget()
        {
            var widget = new iGt(context);
            widget.etzD(new System.EventHandler<RG2>(OnWidgetSelected));
            widget.Btzm(Mhwe());
            widget.ptzO(OhwH());
            widget.Qtzx(Yhw2());

            return widget;
        }

        /// <summary>
        /// Enter, Escape and the Back|U|Control value are all marked through RvPa(true). Only
        /// Escape also calls GsFf on the popup. Any other key is left as it is.
        /// </summary>
        private void OnSearchKeyDown(object iAutomation, gv7 iKeyEvent)
        {
            Quaratia.Constants.AxKeys keys = iKeyEvent.ivPu();
            if (keys == Quaratia.Constants.AxKeys.Enter)
            {
                iKeyEvent.RvPa(true);
                return;
            }

            if (keys == Quaratia.Constants.AxKeys.Escape)
            {
                NhwS().GsFf();
                iKeyEvent.RvPa(true);
                return;
            }

            // The key value must equal this whole combination of flags. A key that carries only
            // some of these flags does not match.
            if (keys == (Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
            {
                iKeyEvent.RvPa(true);
            }
        }

        /// <summary>
        /// The second argument is true for every subscriber added this way.
        /// </summary>
        public void Yhwp(System.EventHandler<RG2> iHandler)
        {
            widgetSelectedHandlers.Add(iHandler, true);
        }

        public void HhwX(System.EventHandler<RG2> iHandler)
        {
            widgetSelectedHandlers.Remove(iHandler);
        }

        /// <summary>
        /// Subscribers receive a new event with the same Path and this object as sender. GsFf is
        /// called on the popup only after they have all run.
        /// </summary>
        private void OnWidgetSelected(object iAutomation, RG2 iWidgetSelectedEvent)
        {
            widgetSelectedHandlers.Raise(this, new RG2(iWidgetSelectedEvent.Path));
            NhwS().GsFf();
        }

        #endregion

        /// <summary>
        /// Does nothing when GetWidget returns null, which happens when the operation's filter list
        /// is empty.
        /// </summary>
        public void Uhwo(Quaratia.Client.Interaction.ReadValueOperation iReadOp, vxqL iSearchResults, oFZ iValue)
        {
            iGt widget = GetWidget(iReadOp);
            if (widget != null)
            {
                widget.ktzq(iValue);
                Ehwl(widget, iSearchResults);
            }
        }

        /// <summary>
        /// Returns null both when no widget can be built and when the widget's own value is null.
        /// </summary>
        public oFZ Ihw8(Quaratia.Client.Interaction.ReadValueOperation iReadOp)
        {
            iGt widget = GetWidget(iReadOp);
            if (widget != null)
            {
                return widget.wtLX();
            }
            return null;
        }

        /// <summary>
        /// A widget is built and set up only on the first request for an operation. Later requests
        /// return the cached one, so anything set up here is fixed for that operation.
        /// </summary>
        private iGt GetWidget(Quaratia.Client.Interaction.ReadValueOperation iReadOp)
        {
            iGt widget;
            if (widgetsByOperation.ContainsKey(iReadOp))
            {
                return widgetsByOperation[iReadOp];
            }
            else
            {
                widget = CreateWidget();

                // Widget and WidgetVisibility skip the filter lookup. getReadOperation maps both
                // of them to an empty string.
                if (iReadOp != Quaratia.Client.Interaction.ReadValueOperation.WidgetVisibility
                    && iReadOp != Quaratia.Client.Interaction.ReadValueOperation.Widget)
                {
                    string[] filter = Quaratia.DocumentModel.Expressions.FCall.GetFilter(getReadOperation(iReadOp));

                    // The new widget is dropped without being cached or disposed, so every later
                    // call for this operation builds and drops another one.
                    if (!filter.Any())
                    {
                        return null;
                    }

                    // Each of these four checks turns on one widget flag. A filter can turn on any
                    // mix of them.
                    if (filter.Contains(wxDc.FxDB.bJku(18026)))
                    {
                        widget.Rtzg(true);
                    }
                    if (filter.Contains(wxDc.FxDB.bJku(16486)))
                    {
                        widget.htz3(true);
                    }
                    if (filter.Contains(wxDc.FxDB.bJku(16426)))
                    {
                        widget.PtzQ(true);
                    }
                    if (filter.Contains(wxDc.FxDB.bJku(18186)))
                    {
                        widget.OtzI(true);
                    }

                    // The widget accepts an item only if the item's Q0mt value appears in the
                    // filter list. The lambda holds on to that list.
                    widget.ltzJ((obj) => filter.Contains(rJw.PJn.Q0mt(obj)));
                }
                else
                {
                    // Three flags are turned on without a filter. The fourth flag, Rtzg, stays off
                    // for these two operations.
                    widget.htz3(true);
                    widget.PtzQ(true);
                    widget.OtzI(true);
                    // Here the widget accepts an item only when a0mM returns true for that item
                    // and one fixed string.
                    widget.ltzJ((obj) => rJw.PJn.a0mM(obj, wxDc.FxDB.bJku(18026)));
                }

                widgetsByOperation[iReadOp] = widget;
            }
            return widgetsByOperation[iReadOp];
        }

        #region Static utility methods

        /// <summary>
        /// Maps each operation to the string that GetFilter receives. Widget, WidgetVisibility and
        /// any value not listed here all give an empty string.
        /// </summary>
        private static string getReadOperation(Quaratia.Client.Interaction.ReadValueOperation iOperation)
        {
            switch (iOperation)
            {
                case Quaratia.Client.Interaction.ReadValueOperation.CheckSelected:
                    return wxDc.FxDB.bJku(1640);
                case Quaratia.Client.Interaction.ReadValueOperation.DropdownItem:
                    return wxDc.FxDB.bJku(1564);
                case Quaratia.Client.Interaction.ReadValueOperation.RadioGroup:
                    return wxDc.FxDB.bJku(1534);
                case Quaratia.Client.Interaction.ReadValueOperation.SelectionGroup:
                    return wxDc.FxDB.bJku(59824);
                case Quaratia.Client.Interaction.ReadValueOperation.TabGroup:
                    return wxDc.FxDB.bJku(1840);
                case Quaratia.Client.Interaction.ReadValueOperation.WidgetText:
                    return wxDc.FxDB.bJku(88530);
                case Quaratia.Client.Interaction.ReadValueOperation.WidgetRectangle:
                    return wxDc.FxDB.bJku(88560);
                case Quaratia.Client.Interaction.ReadValueOperation.CheckDisabled:
                    return wxDc.FxDB.bJku(1736);
                case Quaratia.Client.Interaction.ReadValueOperation.Widget:
                    return "";
                case Quaratia.Client.Interaction.ReadValueOperation.WidgetVisibility:
                    return "";
            }
            return "";
        }

        #endregion
    }
}
