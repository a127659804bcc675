/*
 * Builds a property-editing panel on a grid and keeps it in step with the client's current widgets
 * and editors. The constructor stores the client, subscribes to its sync, editor-update and
 * style-edit notifications, sets the track sizes, adds a hidden header, a 1-unit spacer and a list
 * panel, and then builds a root group with its child groups. Assigning Widgets is the main path:
 * it records the selection, stores a flattened and a raw copy of the widgets, points the list
 * panel at them, and then raises WidgetsChanged and DataChanged and updates the editors. Handlers
 * for the three events are kept in separate rVz.qVm lists.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Controls;

namespace hGr
{
    public partial class jGI : global::MelsaVan.Models.Grid.GridTrackSizeList, ix7i.yx7y, Vp0.Gpt
    {
        public static readonly string jtja;
        /// <summary>
        /// Handler list behind WidgetsChanged, raised with this panel as sender by Utjh and by the
        /// Widgets setter.
        /// </summary>
        private readonly rVz.qVm widgetsChangedHandlers = new rVz.qVm();
        /// <summary>
        /// Created in the constructor with a minimum width of 260; the Widgets setter sets its
        /// Targets and Target.
        /// </summary>
        private readonly global::Interactions.UIComponents.InteractionPanel listPanel;
        public static readonly string MtjP;
        /// <summary>
        /// Hidden right after construction; the Widgets setter passes it the editor's effective
        /// selection.
        /// </summary>
        private readonly Tul.pur headerPanel;
        /// <summary>
        /// Written only by qtp2, which sets it to null whenever no editor's bounds contain the
        /// point.
        /// </summary>
        private YGy.wGb matchingEditor;
        /// <summary>
        /// Written only through SetFocusedEditor, which xtpf calls on every path, and read through
        /// atAA.
        /// </summary>
        private YGy.wGb focusedEditor;
        /// <summary>
        /// Written by Utjh, which raises WidgetsChanged on each call, and read through ptjt.
        /// </summary>
        private bool toggled;
        /// <summary>
        /// Base property lists; CreateGroups derives most group property sets from these three
        /// lists.
        /// </summary>
        private static readonly List<WidgetSpecificProps> commonProps;
        private static readonly List<WidgetSpecificProps> extendedProps;
        private static readonly List<WidgetSpecificProps> fullProps;
        /// <summary>
        /// Parent of every group built in CreateGroups; OnSyncOuterObject passes the client's NCQo
        /// value to it.
        /// </summary>
        private BGh.EGc rootGroup;
        private mG9.HGE defaultGroup;
        /// <summary>
        /// Built in CreateGroups and inserted into the list panel at the end of the constructor.
        /// </summary>
        private VnM.jni spacerPanel;
        private static readonly global::Quaratia.RectD sharedSettings;
        private readonly hdw.Xdn client;
        /// <summary>
        /// Flattened widgets, returned by the Widgets getter and given to the list panel as
        /// Targets.
        /// </summary>
        private Jr9.brh<YJv.oJ2> expandedWidgets = new Jr9.brh<YJv.oJ2>();
        /// <summary>
        /// The widgets exactly as assigned, with no flattening; the setter uses their count to
        /// choose the list panel's Target.
        /// </summary>
        private Jr9.brh<YJv.oJ2> widgetList = new Jr9.brh<YJv.oJ2>();
        private readonly rVz.qVm selectionChangedHandlers = new rVz.qVm();
        private readonly rVz.qVm dataChangedHandlers = new rVz.qVm();
        private List<mG9.HGE> groups;
        private Eff.wfO auxiliary1;
        private Eff.wfO auxiliary2;
        private Eff.wfO auxiliary3;
        private Eff.wfO auxiliary4;
        private static readonly sPO.LPv<int, ox7b.IImage> idLookup;
        private static readonly sPO.LPv<string, ox7b.IImage> nameLookup;
        private static readonly pxAF.gxAJ sharedFormat;
        private static readonly ControlSize defaultSize;
        public readonly Dictionary<GnV.JnP, ICollection<string>> Etjc = new Dictionary<GnV.JnP, ICollection<string>>();
        public readonly Dictionary<GnV.JnP, WidgetSpecificProps> dtjN = new Dictionary<GnV.JnP, WidgetSpecificProps>();
        private WidgetSpecificProps? pendingProp;
        private static readonly Dictionary<WidgetSpecificProps, int> propOrder;
        /// <summary>
        /// While this is true, IsReady returns false even when a client exists.
        /// </summary>
        private bool blocked;
        internal static jGI instance;

        public event EventHandler WidgetsChanged
        {
            add
            {
                widgetsChangedHandlers.Add(value, true);
            }

            remove
            {
                widgetsChangedHandlers.Remove(value);
            }
        }

        private void OnWidgetsChanged(EventArgs a)
        {
            widgetsChangedHandlers.Raise(this, a);
        }

        public global::Interactions.UIComponents.InteractionPanel qtA6()
        {
            return listPanel;
        }

        public Tul.pur FtAp()
        {
            return headerPanel;
        }

        /// <summary>
        /// The client field must be assigned before anything uses Client, because that property
        /// only returns the field.
        /// </summary>
        public jGI(hdw.Xdn client)
        {
            VxDz.txDm.oWct5B();
            this.client = client;
            Client.DCA6().SyncOuterObject.Info.uW9Q(OnSyncOuterObject);
            Client.DCA6().UpdateEditors.Info.uW9Q(OnUpdateEditors);
            Client.dCAI(FtA2);
            Client.DCA6().TriggerIxStyleEdit.Info.uW9Q(OnTriggerIxStyleEdit);
            // Three track sizes: fit, fixed at 1, and one proportion. They match, in order, the
            // three controls added below: the header, the 1-high spacer and the list panel.
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(1d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });

            Tul.pur header = new Tul.pur(Client, false);
            header.tCsB(wxDc.FxDB.bJku(31478));
            headerPanel = header;
            // The header starts hidden.
            FtAp().UtZB().Visible = false;

            global::Interactions.UIComponents.InteractionPanel panel = new global::Interactions.UIComponents.InteractionPanel(Client, true, true, true);
            panel.MinimumWidth = 260d;
            listPanel = panel;

            GnV.JnP spacer = new GnV.JnP();
            MinimumHeight = 1d;
            spacer.Height = 1d;
            spacer.tCsB(wxDc.FxDB.bJku(32224));
            // The order of this array sets which track each control fills: header first, spacer
            // second, list panel last.
            AddControls(new GnV.JnP[] { FtAp(), spacer, qtA6() });

            // CreateGroups has to run before InsertContent, because spacerPanel is assigned there
            // and would still be null otherwise.
            CreateGroups();
            qtA6().InsertContent(spacerPanel);
        }

        public override void UpdateState()
        {
            base.UpdateState();
        }

        /// <summary>
        /// The sender must be an LxTE.yxTh or the cast throws. Its Value becomes null if it is not
        /// a CommandEditBase. The result of wWdS is read before mMUh runs, and editors are
        /// refreshed only when that result is true.
        /// </summary>
        private void OnTriggerIxStyleEdit(object a, EventArgs b)
        {
            LxTE.yxTh yxTh = (LxTE.yxTh)a;
            global::MelsaVanLib.Edits.CommandEditBase toggle = yxTh.Value as global::MelsaVanLib.Edits.CommandEditBase;
            bool results = yxTh.wWdS();
            Client.Editor.mMUh(toggle, false);
            if (results)
            {
                RefreshEditors();
            }
        }

        /// <summary>
        /// Calls QCRL and then itrH on each editor returned by ttpF, in that order.
        /// </summary>
        private void RefreshEditors()
        {
            foreach (YGy.wGb current in ttpF())
            {
                current.QCRL();
                current.itrH();
            }
        }

        /// <summary>
        /// Remembers the first editor whose HostBounds result contains the argument, or null when none
        /// does, so a failed lookup never leaves an old match behind.
        /// </summary>
        public bool qtp2(global::Geometry.Vector2D a)
        {
            foreach (YGy.wGb item in ttpF())
            {
                gxqi.Qxqy qxqy = item.HostBounds;
                if (qxqy.Contains(a))
                {
                    matchingEditor = item;
                    return true;
                }
            }

            matchingEditor = null;
            return false;
        }

        public YGy.wGb atAA()
        {
            return focusedEditor;
        }

        private void SetFocusedEditor(YGy.wGb a)
        {
            focusedEditor = a;
        }

        /// <summary>
        /// The first editor for which cCAR holds becomes focused. Failing that, one accepted by
        /// bxo().IsDescendantOf is taken; a null bxo() skips that test. With no match the focus is cleared
        /// and false is returned.
        /// </summary>
        public bool xtpf()
        {
            foreach (YGy.wGb item in ttpF())
            {
                if (!Client.cCAR(item))
                {
                    if (Client.bxo() == null)
                    {
                        continue;
                    }

                    if (!Client.bxo().IsDescendantOf(item))
                    {
                        continue;
                    }
                }

                SetFocusedEditor(item);
                return true;
            }

            SetFocusedEditor(null);
            return false;
        }

        /// <summary>
        /// rootGroup is set during construction, so it is already available when this notification
        /// arrives.
        /// </summary>
        private void OnSyncOuterObject(object a, EventArgs b)
        {
            rootGroup.MtLR(Client.NCQo());
        }

        /// <summary>
        /// Does nothing while the client's DCQI is true. Otherwise, inside an ItAe scope, it calls
        /// X96(false) on the tree and updates the editors. When WtAz yields exactly one group and
        /// that group's ItLK is false, it hands the group and its EtLB panel to qtAf by reference.
        /// </summary>
        private void OnUpdateEditors(object a, EventArgs b)
        {
            if (Client.DCQI())
            {
                return;
            }

            using (ItAe())
            {
                qtA6().InteractionTree.X96(false);
                UpdateEditors(false);
                List<mG9.HGE> list = Wgh.zgc.ITqD<mG9.HGE>(WtAz());
                if (list.Count == 1)
                {
                    mG9.HGE hGE = Wgh.zgc.First<mG9.HGE>(list);
                    VnM.jni jni = hGE.EtLB();
                    if (!hGE.ItLK())
                    {
                        qtAf(hGE, ref jni);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same tree call as the first step of OnUpdateEditors, but outside an ItAe scope
        /// and without updating the editors.
        /// </summary>
        public void atpc()
        {
            qtA6().InteractionTree.X96(false);
        }

        private void Noop()
        {
        }

        public bool ptjt()
        {
            return toggled;
        }

        /// <summary>
        /// Raises WidgetsChanged even when the value is unchanged.
        /// </summary>
        public void Utjh(bool a)
        {
            toggled = a;
            OnWidgetsChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the groups list and builds the spacer panel and the root group, which has an
        /// empty property list. Every later group takes rootGroup as its parent and is passed to
        /// ctpY. Group property sets come from commonProps, extendedProps or fullProps, combined
        /// through vTql or STqI with extra properties, or from literal arrays.
        /// </summary>
        private void CreateGroups()
        {
            groups = new List<mG9.HGE>();

            VnM.jni spacer = new VnM.jni(true, 0d, true, null);
            spacer.zsCZ(0d);
            spacer.ms7S(true);
            spacer.tCsB(wxDc.FxDB.bJku(31478));
            spacerPanel = spacer;

            rootGroup = new BGh.EGc(null, hVv.VV2.DT1g(wxDc.FxDB.bJku(33926)), Array.Empty<WidgetSpecificProps>());
            ctpY(rootGroup);

            // The default group is kept in its own field as well as being registered through ctpY.
            defaultGroup = new mG9.HGE(rootGroup, wxDc.FxDB.bJku(18186), hVv.VV2.DT1g(wxDc.FxDB.bJku(85088)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85102)),
                Wgh.zgc.vTql<WidgetSpecificProps>(commonProps, new[] { WidgetSpecificProps.Propagate }));
            ctpY(defaultGroup);

            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(17656), hVv.VV2.DT1g(wxDc.FxDB.bJku(85118)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85132)),
                Wgh.zgc.STqI<WidgetSpecificProps>(commonProps, new[] { WidgetSpecificProps.ShapeReferencePage, WidgetSpecificProps.HasIxStyle })));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(17840), hVv.VV2.DT1g(wxDc.FxDB.bJku(85148)), hVv.VV2.DT1g(wxDc.FxDB.bJku(2936)),
                Wgh.zgc.STqI<WidgetSpecificProps>(commonProps, new[] { WidgetSpecificProps.HasIxStyle })));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16486), hVv.VV2.DT1g(wxDc.FxDB.bJku(85162)), hVv.VV2.DT1g(wxDc.FxDB.bJku(33952)),
                Wgh.zgc.vTql<WidgetSpecificProps>(commonProps, new[] { WidgetSpecificProps.Propagate })));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(17900), hVv.VV2.DT1g(wxDc.FxDB.bJku(85192)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85214)),
                new[] { WidgetSpecificProps.Tooltip, WidgetSpecificProps.HasIxStyle }));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16288), hVv.VV2.DT1g(wxDc.FxDB.bJku(85238)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85258)),
                new[] { WidgetSpecificProps.Tooltip }));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(18026), hVv.VV2.DT1g(wxDc.FxDB.bJku(85280)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85320)),
                new[] { WidgetSpecificProps.IsolateRadioButtons, WidgetSpecificProps.IsolateSelectionButtons }));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16426), hVv.VV2.DT1g(wxDc.FxDB.bJku(36644)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85362)),
                new[] { WidgetSpecificProps.Propagate, WidgetSpecificProps.IsolateRadioButtons, WidgetSpecificProps.IsolateSelectionButtons }));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16166), hVv.VV2.DT1g(wxDc.FxDB.bJku(85384)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85408)),
                Wgh.zgc.STqI<WidgetSpecificProps>(extendedProps, new[] { WidgetSpecificProps.InputType, WidgetSpecificProps.Hint, WidgetSpecificProps.MaxLength, WidgetSpecificProps.Readonly })));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16798), hVv.VV2.DT1g(wxDc.FxDB.bJku(85434)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85456)),
                Wgh.zgc.STqI<WidgetSpecificProps>(extendedProps, new[] { WidgetSpecificProps.Hint, WidgetSpecificProps.Readonly })));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16612), hVv.VV2.DT1g(wxDc.FxDB.bJku(85480)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85500)),
                extendedProps));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16554), hVv.VV2.DT1g(wxDc.FxDB.bJku(85522)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85542)),
                extendedProps));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16672), hVv.VV2.DT1g(wxDc.FxDB.bJku(85566)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85594)),
                Wgh.zgc.STqI<WidgetSpecificProps>(fullProps, new[] { WidgetSpecificProps.AssignRadio })));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(16738), hVv.VV2.DT1g(wxDc.FxDB.bJku(85622)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85642)),
                fullProps));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(17722), hVv.VV2.DT1g(wxDc.FxDB.bJku(85666)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85692)),
                new[] { WidgetSpecificProps.Disable, WidgetSpecificProps.Tooltip }));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(83964), hVv.VV2.DT1g(wxDc.FxDB.bJku(85720)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85744)),
                new[] { WidgetSpecificProps.HasIxStyle }));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(84026), hVv.VV2.DT1g(wxDc.FxDB.bJku(85770)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85792)),
                new[] { WidgetSpecificProps.HasIxStyle }));
            ctpY(new mG9.HGE(rootGroup, wxDc.FxDB.bJku(18114), hVv.VV2.DT1g(wxDc.FxDB.bJku(85816)), hVv.VV2.DT1g(wxDc.FxDB.bJku(85838)),
                new[] { WidgetSpecificProps.HasIxStyle }));
        }

        internal hdw.Xdn Client
        {
            get
            {
                return client;
            }
        }

        /// <summary>
        /// The cast throws if the client's DiagramEditor is not a PM6.RMZ.
        /// </summary>
        internal PM6.RMZ DiagramEditor
        {
            get
            {
                return (PM6.RMZ)Client.DiagramEditor;
            }
        }

        /// <summary>
        /// Returns true only when blocked is false and a client exists.
        /// </summary>
        private bool IsReady()
        {
            if (!blocked)
            {
                return Client != null;
            }

            return false;
        }

        public IEnumerable<YJv.oJ2> Widgets
        {
            get
            {
                // Returns the flattened set, not the widgets as assigned.
                return expandedWidgets;
            }

            set
            {
                // The selection is recorded, and SelectionChanged is raised, before either widget
                // list is rebuilt.
                SetSelection(Wgh.zgc.ITqD<YJv.oJ2>(value));
                expandedWidgets = new Jr9.brh<YJv.oJ2>();
                // A single entry is added as it is. Any other count, including zero, goes through
                // FlattenLayers with true, so two selected widgets contribute whatever
                // FlattenLayers yields for them.
                if (Wgh.zgc.Count((object)value) == 1)
                {
                    expandedWidgets.Add(value);
                }
                else
                {
                    foreach (YJv.oJ2 widget in LJz.DiagramObjectExtensions.FlattenLayers(value, true))
                    {
                        expandedWidgets.Add(widget);
                    }
                }

                widgetList = new Jr9.brh<YJv.oJ2>();
                foreach (YJv.oJ2 widget in value)
                {
                    widgetList.Add(widget);
                }

                // Targets, the header selection and Target are all set inside one update scope.
                using (BeginUpdateScope(true))
                {
                    int count = Wgh.zgc.Count<YJv.oJ2>(widgetList);
                    qtA6().Targets = expandedWidgets;
                    FtAp().OtZm(Client.Editor.GetEffectiveSelection());
                    // Zero or one widget: RTqu hands back the first widget, or null on an empty
                    // list, and its jCaS value or null goes to Target. Two or more always pass null.
                    if (count <= 1)
                    {
                        YJv.oJ2 first = Wgh.zgc.RTqu<YJv.oJ2>(widgetList);
                        qtA6().Target = first != null ? first.jCaS() : null;
                    }
                    else
                    {
                        qtA6().Target = null;
                    }
                }

                // These steps run after the update scope has closed and in this order:
                // WidgetsChanged, then DataChanged, then UpdateEditors with the negation of lyt6,
                // then ztAV.
                OnWidgetsChanged(EventArgs.Empty);
                RaiseDataChanged();
                UpdateEditors(!DiagramEditor.lyt6);
                ztAV();
            }
        }

        public event EventHandler SelectionChanged
        {
            add
            {
                selectionChangedHandlers.Add(value, true);
            }

            remove
            {
                selectionChangedHandlers.Remove(value);
            }
        }

        /// <summary>
        /// KtAH runs with the list before the SelectionChanged handlers are raised.
        /// </summary>
        private void SetSelection(List<YJv.oJ2> a)
        {
            KtAH(a);
            selectionChangedHandlers.Raise(this, EventArgs.Empty);
        }

        public event EventHandler DataChanged
        {
            add
            {
                dataChangedHandlers.Add(value, true);
            }

            remove
            {
                dataChangedHandlers.Remove(value);
            }
        }

        /// <summary>
        /// Handlers run inside an ItAe scope, the same kind of scope OnUpdateEditors uses.
        /// </summary>
        private void RaiseDataChanged()
        {
            using (ItAe())
            {
                dataChangedHandlers.Raise(this, EventArgs.Empty);
            }
        }
    }
}
