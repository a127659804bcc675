/*
 * Hosts one interaction panel in a single proportional grid cell and keeps it in step with the
 * client's selection. The constructor assigns the client, whose setter subscribes to document,
 * selection and client state events, and then builds the panel. Selection changes retarget the
 * panel, update the current item and panel visibility, and then notify subscribers. Those
 * subscribers register through xtZ5 and UtZe and are raised by itZE, which also runs when the
 * panel's content changes.
 */
namespace vuV
{
    using System;

    public class ruP : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// All three strings are filled by the static constructor from the same lookup key.
        /// </summary>
        public static readonly string AtZN;
        public static readonly string BtZS;
        public static readonly string XtZn;
        private global::Interactions.UIComponents.InteractionPanel contentView;
        private hdw.Xdn client;
        private bool isSuspended;
        private yFn.SFf currentItem;
        private MxHm.ItemType attachedModel;
        private bool stateFlag;
        private VJc.ProjectDocument documentInfo;
        /// <summary>
        /// Holds the subscribers that xtZ5 and UtZe add and remove; RaiseChanged invokes them with
        /// this instance as sender.
        /// </summary>
        private readonly rVz.qVm changedHandlers;

        [System.Runtime.CompilerServices.SpecialName]
        public global::Interactions.UIComponents.InteractionPanel UtZl() => 
            this.contentView;

        [System.Runtime.CompilerServices.SpecialName]
        private void SetContentView(global::Interactions.UIComponents.InteractionPanel a)
        {
            this.contentView = a;
        }

        /// <summary>
        /// Assigning a value subscribes this instance to three client events. Reassigning adds the
        /// new subscriptions without removing the old ones.
        /// </summary>
        private hdw.Xdn Client
        {
            get => 
                this.client;
            set
            {
                this.client = value;
                this.client.PCAU().X09V(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
                this.Client.DCA6().SyncOuterObject.Info.uW9Q(new EventHandler(this.OnSelectionChanged));
                this.Client.dCAI(new EventHandler<L2v.n22>(this.OnClientStateChanged));
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bool CanUpdate()
        {
            if (this.isSuspended)
            {
                return false;
            }
            return this.Client != null;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private yFn.SFf GetCurrentItem() => 
            this.currentItem;

        [System.Runtime.CompilerServices.SpecialName]
        private void SetCurrentItem(yFn.SFf a)
        {
            this.currentItem = a;
        }

        private void OnSelectionChanged(object a, EventArgs b)
        {
            // Selection of type global::Quaratia.Diagram.Interface.PanelState, or any selection that is not a yFn.SFf, leaves selected
            // null, so the view is given null.
            yFn.SFf selected = (this.Client.cCAx() is global::Quaratia.Diagram.Interface.PanelState) ? null : this.Client.cCAx() as yFn.SFf;
            this.UtZl().Target = selected == null ? null : selected.jCaS();
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetSuspended), false))
            {
                // The current item is taken from the result of calling qCEh on the selection, not
                // from the selection itself, so it can differ from the panel's target.
                this.SetCurrentItem(this.Client.cCAx() == null ? null : this.Client.cCAx().qCEh() as yFn.SFf);
            }
            // Visibility rule: if rCA5().Wm0P() is false, the panel is visible. Otherwise it is
            // visible only when something is selected that is not a dFt.oFv. For example, a
            // PanelState selection makes selected null, which is not an oFv, so the panel stays
            // visible.
            bool visible;
            if (!this.Client.rCA5().Wm0P())
            {
                visible = true;
            }
            else if (this.Client.cCAx() != null)
            {
                visible = !(selected is dFt.oFv);
            }
            else
            {
                visible = false;
            }
            this.UtZl().Visible = visible;
            // Subscribers are notified after both the target and the visibility are updated.
            this.itZE();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public MxHm.ItemType itZH() => 
            this.attachedModel;

        [System.Runtime.CompilerServices.SpecialName]
        private void SetAttachedModel(MxHm.ItemType a)
        {
            this.attachedModel = a;
        }

        public ruP(hdw.Xdn a)
        {
            this.changedHandlers = new rVz.qVm();
            // The client must be assigned before CreateContentView, because the panel is
            // constructed from this.Client.
            Client = a;
            // nshJ and Oshq each receive a single OneProportion track, giving one cell that the
            // panel fills.
            this.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            this.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            this.CreateContentView();
        }

        private void CreateContentView()
        {
            // The panel gets a minimum width of 260 so the grid cannot shrink it below that.
            global::Interactions.UIComponents.InteractionPanel c = new global::Interactions.UIComponents.InteractionPanel(this.Client, false, false, true);
            c.MinimumWidth = 260d;
            this.SetContentView(c);
            this.UtZl().ContentChanged += new EventHandler(this.OnContentChanged);
            this.AddControl(this.UtZl(), true);
        }

        private VnM.jni CreateAdaptiveViewBar()
        {
            // Builds a toolbar holding one mini-sized adaptive view button with a localized
            // tooltip. The caller is responsible for placing the returned bar.
            VnM.jni bar = new VnM.jni(false, 11d, true, (System.Collections.Generic.IEnumerable<GnV.JnP>)null);
            bar.Height = Jqt.Jqv.etk5;
            Eff.wfO button = new Eff.wfO();
            button.Image = uvO.Hv0.adaptive_view;
            button.WsGT(Quaratia.Platform.ControlSize.Mini);
            button.esGr(false);
            button.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(64328));
            button.osDP(new EventHandler<C20.a2t>(this.OnAdaptiveViewClick));
            bar.AddControls(new GnV.JnP[] { button });
            return bar;
        }

        private void OnAdaptiveViewClick(object a, C20.a2t b)
        {
        }

        private void OnClientStateChanged(object a, L2v.n22 b)
        {
            // When yvgg reports true, the interaction tree is reset by passing null to NFg.
            if (b.yvgg())
            {
                this.UtZl().InteractionTree.NFg(null);
            }
        }

        private void OnContentChanged(object a, EventArgs b)
        {
            this.itZE();
        }

        private void OnDocumentChanged(object a, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> b)
        {
            // Caches the client's current rCA5 value each time the document changes.
            this.documentInfo = this.Client.rCA5();
        }

        [System.Runtime.CompilerServices.SpecialName]
        private Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType GetDocumentType()
        {
            // Falls back to Standard when there is no client or when rCA5 is null. This reads the
            // field directly rather than the property.
            if (this.client == null || this.client.rCA5() == null)
            {
                return Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard;
            }
            return this.client.rCA5().sm03();
        }

        public override void UpdateState()
        {
            // The size is taken from the host before the base update runs, so the base logic works
            // with the current host size.
            base.Size = base.Host.rCGN();
            base.UpdateState();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void xtZ5(EventHandler a)
        {
            // The true flag is passed through to rVz.qVm's Add together with the handler.
            this.changedHandlers.Add(a, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void UtZe(EventHandler a)
        {
            this.changedHandlers.Remove(a);
        }

        private void RaiseChanged(EventArgs a)
        {
            this.changedHandlers.Raise(this, a);
        }

        public void itZE()
        {
            // Public entry point for raising the change notification; it passes EventArgs.Empty.
            this.RaiseChanged(EventArgs.Empty);
        }

        static ruP()
        {
            ruP.AtZN = hVv.VV2.DT1g(wxDc.FxDB.bJku(64374));
            ruP.BtZS = hVv.VV2.DT1g(wxDc.FxDB.bJku(64374));
            ruP.XtZn = hVv.VV2.DT1g(wxDc.FxDB.bJku(64374));
        }

        private void SetSuspended(bool a)
        {
            this.isSuspended = a;
        }
    }
}
