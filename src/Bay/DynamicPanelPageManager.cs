/*
 * Manages a diagram control (partial class Uab) that keeps the size cache, read-only state,
 * toolbars, previews and group highlights in step with its client. Setting Client moves the
 * document, team, editor and other event subscriptions from the old client to the new one. The
 * constructor sets Client, wires commands and runs its setup calls in a fixed order. xCR9 picks a
 * toolbar from the selection and the focused object, and NodePreview builds a preview object
 * according to the element's type. OnPaint and UpdateHighlightedGroups share the highlight sets
 * and each item's marked state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;

// =======================================
namespace Bay
{
	public partial class 
		Uab
		: fQd.wQx
	{
        private bool stateFlag;
        private pJE.tJh diagram;
        /// <summary>
        /// Keyed by Guid with Vector2D values; emptied on every document-change event raised by the
        /// current client.
        /// </summary>
        private readonly sPO.LPv<Guid, global::Geometry.Vector2D>
            cachedSizes;

        private Guid packageGuid;

        private yxTX.GxTp
            hotspotToolbar;

		#region Menu Commands
		// ===============

		private mxTP.VxTl menuCommand1
			= null;

		private mxTP.VxTl menuCommand2
            = null;

		private mxTP.VxTl menuCommand3
			= null;

		private mxTP.VxTl menuCommand4
			= null;

		private mxTP.VxTl menuCommand5
			= null;

		private mxTP.VxTl menuCommand6
			= null;

		// ===============
		#endregion

		private haR.za6 trackedObject
            = null;

		private List<tQX.ElementBase>
            objectList
                = new List<tQX.ElementBase>();

        /// <summary>
        /// OnPaint draws group highlights only while this set is non-empty.
        /// </summary>
        private HashSet<tQX.ElementBase>
            highlightedObjects
                = new HashSet<tQX.ElementBase>();

        /// <summary>
        /// Holds every la8 ancestor of the current selection, as rebuilt by
        /// UpdateHighlightedGroups; its previous contents decide which groups get unmarked.
        /// </summary>
        private HashSet<tQX.ElementBase>
            highlightedGroups
                = new HashSet<tQX.ElementBase>();

		/// <summary>
		/// Set to true only as the last step of InitializeCommands, after all four local commands
		/// exist and have handlers.
		/// </summary>
		private bool
            commandsInitialized
			= false;

		/// <summary>
		/// These four commands are built in InitializeCommands, each with a title from bJku, an
		/// empty CommandShortcut array and one click handler.
		/// </summary>
		private jxTc.fxTB
			unlimboCommand
			= null;

		private jxTc.fxTB
			editContainerCommand
			= null;

		private jxTc.fxTB
			auxiliaryCommand
			= null;

		private jxTc.fxTB
			stateCommand
			= null;

		#region Toolbar Commands
		// ===============

		private yxTX.GxTp
			defaultToolbar
			= null;

		private yxTX.GxTp
			selectionToolbar
			= null;

		/// <summary>
		/// Returned by xCR9 for panels whose VisibleFromSettings is false.
		/// </summary>
		private yxTX.GxTp
			hiddenPanelToolbar
			= null;

		// ===============
		#endregion

		private bool
			isEnabled = true;

		private bool
            isActive = true
                ;

		private DynamicPanel dynamicPanel;

		private bool
			deferredFlag = false;

		private OrderSort
            orderSort;

		private bool
			copyFlag = false;

		private nF8.qFa
			pendingData;

    // =====
    private Guid
        PackageId
    {
        // Prefers the PackageId of cCAx() when it is a yFn.SFf; otherwise reads it through Vmsi(),
        // calling cCAx() a second time.
        get
        {
            var shellPackage
                = this.Client.cCAx() as yFn.SFf;

            if(shellPackage != null)
            {
                return shellPackage.PackageId;
            }

            return this.Client.cCAx().Vmsi().PackageId;
        }
    }

    // =====
    private Guid
        ShellId
    {
        get { return this.Client.cCAx().WCEd(); }
    }

    // =====
    public override hdw.Xdn
        Client
    {
        get { return base.Client; }
        set
        {
            // Handlers are detached before base.Client changes, because this.Client and
            // DiagramEditor read through base.Client; detaching afterwards would target the new
            // client and leave the old one calling into this object.
            if(this.Client != null)
            {
                this.Client.PCAU().V092(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
                this.Client.mCvd(new EventHandler(this.yt9P));
                this.Client.PCAU().Team.TvBu(new EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(this.OnTeamChanged));
                this.DiagramEditor.RemoveHandlerOne(new EventHandler(this.mt9k));
                this.DiagramEditor.wyws(new EventHandler(this.OnEditorChanged));
                this.Client.DCA6().AddStateInOutline.Info.yW9G(new EventHandler(this.tt9g));
            }

            base.Client = value;

            // Each handler removed above is added again on the new client; a null on either side
            // skips only that side's block.
            if(this.Client != null)
            {
                this.Client.PCAU().X09V(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
                this.Client.yCvh(new EventHandler(this.yt9P));
                this.Client.PCAU().Team.GvBJ(new EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(this.OnTeamChanged));
                this.DiagramEditor.hMzf(new EventHandler(this.mt9k));
                this.DiagramEditor.aywv(new EventHandler(this.OnEditorChanged));
                this.Client.DCA6().AddStateInOutline.Info.uW9Q(new EventHandler(this.tt9g));
            }
        }
    }

    #region Context Menu Delegate Helpers.

        // =====
        public
  new PM6.RMZ DiagramEditor
		{
			// A hard cast: a non-null editor of another type throws InvalidCastException, and a
			// null Client throws NullReferenceException.
			get { return (PM6.RMZ) this.Client.DiagramEditor; }
		}

		// =====
		private void
			OnEditorChanged( object sender, EventArgs e)
		{
			this.QCRL();
		}

		// =====
		private void
			OnDocumentChanged( object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>
                e)
		{
            // Every cached size is dropped, not only those of the changed elements.
            this.cachedSizes.Clear();
        }

		// =====
		private void
			OnTeamChanged( object sender, Quaratia.Team.TeamPackageActionsEventArgs e)
		{
			// Runs on any team package action, whatever the event args contain.
			UpdateReadOnly();
        }

		// =====
		public override gxqi.Qxqy
			AC2b()
		{
            var contentSize
                = this.Host.SCGZ();

			// Built from the host content width minus 18, then 0, 18 and this control's height;
			// for a content width of 300 the first value is 282.
			return
				new gxqi.Qxqy
				(
					contentSize.Width - 18d,
					0d,
					18d,
					this.Height
				);
		}

	#endregion Context Menu Delegate Helpers.

    #region VSPackage Services
    // =====
	private
		doj.UoC
		DocumentSettings
	{
        get { return this.Client.PCAU().DocumentSettings; }
	}

	#endregion

	// =====
	public Uab( Ppf.opO context ) : base()
	{
		// Created before Client is assigned, so OnDocumentChanged, which the Client setter
		// subscribes, never finds the cache null.
		this.cachedSizes = new sPO.LPv<Guid, global::Geometry.Vector2D>();

		// Casting through object compiles for any context type but throws InvalidCastException at
		// run time if context is not an hdw.Xdn; the assignment runs the setter and its
		// subscriptions.
		this.Client = (hdw.Xdn)(object)context;

		this.bVT(false);

		this.utHg(new nF8.qFa());
        this.InitializeCommands();

		ttdr();
		Ltdp();

		DtdX();
		BtdA();
		ztd6();

		// ---
		kFw( true );
		WtdU();

		// ---
        hVH.xyDb(true);
		// ---
	}

    // =====
    private void
        InitializeCommands()
    {
        // Each shared HVl command gets a handler on this instance; DuplicateState is attached to
        // the lWr4 command.
        HVl.KWr0()
            .hWds(new EventHandler(this.Qt9J));
        HVl.RWrs()
            .hWds(new EventHandler(this.yt9W));
        HVl.pWrW()
            .hWds(new EventHandler(this.Et9m));
        HVl.delete
            .hWds(new EventHandler(this.Tt9v));
        HVl.FWru()
            .hWds( new EventHandler(this.qt9a) );
        HVl.lWr4()
            .hWds(new EventHandler(this.DuplicateState));
        // -----------

        this.unlimboCommand = new jxTc.fxTB(
            wxDc.FxDB.bJku(68068),
            new uxTo.NxTY(null, null, new MelsaVan.Commands.Shortcuts.CommandShortcut[0]),
            null,
            null,
            null,
            null
        );
        this.unlimboCommand.hWds( new EventHandler( this.Unlimbo ) );

        this.editContainerCommand = new jxTc.fxTB(
            wxDc.FxDB.bJku(68086),
            new uxTo.NxTY(null, null, new MelsaVan.Commands.Shortcuts.CommandShortcut[0]),
            null,
            null,
            null,
            null
        );
        this.editContainerCommand.hWds( new EventHandler( this.EditContainer ) );
        // -----------

        this.auxiliaryCommand = new jxTc.fxTB(
            wxDc.FxDB.bJku(20972),
            new uxTo.NxTY(null, null, new MelsaVan.Commands.Shortcuts.CommandShortcut[0]),
            null,
            null,
            null,
            null
        );
        this.auxiliaryCommand.hWds( new EventHandler( this.ztdz ) );

        this.stateCommand = new jxTc.fxTB(
            wxDc.FxDB.bJku(20982),
            new uxTo.NxTY(null, null, new MelsaVan.Commands.Shortcuts.CommandShortcut[0]),
            null,
            null,
            null,
            null
        );
        this.stateCommand.hWds( new EventHandler( this.tt9t ) );

        // Set only after all four local commands are built and wired.
        this.commandsInitialized = true;
    }
	// -----

	#region Helpers.
	// =====

	// =====
	private
		void
		UpdateReadOnly()
	{
		// A null result from nCA0() counts as read-only, as does one whose kCQR() is false.
		var token 
            = this.Client
				.nCA0()
            ;

		this.ReadOnly 
			= token == null 
      || token.kCQR() == false;

		// EHm is called with the tracked object and -1 after every read-only update.
		this.EHm(this.trackedObject, -1);
	}

	// =====
	protected override void
		KCRo(
			string stateName
		)
	{
		// Only when GH6() equals 1 can gV9 be added; hasMoreStates compares the count of dHU()
		// with GH6(), so with an empty name the plain label is added only while that count is at
		// most 1.
		var isEmptyName
			= global::MelsaVan.StringExtensions
                .IsEmpty(stateName);
  
		var isNotFirstState
			= (this.GH6()) != 1;

		var hasMoreStates
			= Wgh.zgc.Count(this.dHU()) > this.GH6();

		// Runs before any early return, so it applies even when no label is added below.
		this.cC2p(this.gV9);

        if
			( isNotFirstState )
		{
			return;
		}

		if
			( isEmptyName == false )
		{
			this.gV9.Y = 46d;

			// ---

			var runs 
                = new x2q.j27
            [
                3
                ] 
			{
                    new 
    				x2q.j27
				(
					hVv.VV2.DT1g(
						wxDc.FxDB.bJku(68008)
					),
					null
				)
                {
                    Typeface
                            = this
                                .gV9
                                .Font
                                .Om5e()
                            ,
                    Color 
                        = norratra.HtN
                            .avcn()
                            .MediumTextColor
		        },
                new x2q.j27
		        (
			        stateName ?? "",
			        null
		        )
		        {
                    // Only this middle run, which carries stateName, applies Pm5K before Om5e and
                    // uses PrimaryTextColor; the two surrounding runs use the plain Om5e font and
                    // MediumTextColor.
                    Typeface
                            = this
                                .gV9
                                .Font
                                .Pm5K()
                                .Om5e()
                            ,
			        Color = 
                        norratra.HtN
                            .avcn()
                            .PrimaryTextColor
		        },
			    new x2q.j27
			    (
                    hVv.VV2.DT1g(
                        wxDc.FxDB.bJku(38276)
                    ),
                    null
			    )
			    {
                        Typeface
                            = gV9.Font
                                .Om5e()
                            ,
				        Color 
                            = norratra.HtN
                                .avcn().MediumTextColor
			    }
            }
            ;
			var alignment
                = Quaratia.Platform.AxStringAlignment.Near
                ;

			// All three runs go into one paragraph with Near alignment, 0 and the default text
			// list style.
			gV9.AttributedString
				= new Y2a.I2u
				(
					new T2Q.M2A
                        [
                            1
                        ] 
                        {
                            new T2Q.M2A
					            (
						            runs
       					            ,
						            alignment
						            ,

						            0d,
						            default(global::TextLists.TextListStyle)
					            )
                        }
                );

			// Label width follows this control's width each time the label is added.
			gV9.Width
				= this.Width;

			AddControl(
				gV9,
				true
			);

			return;
		}

		if
			( hasMoreStates )
		{
			return;
		}

		// Empty-name path: plain text from bJku(67962) at the same Y of 46 as the named path.
		this.gV9.Y = 46d;

		this.gV9.Text
			= wxDc.FxDB.bJku(67962);

		this.gV9.Width
			= this.Width;

		AddControl(
			gV9,
			true
		);
	}

	#endregion

    #region Client Helpers.

	// =====
	public override
		void
		OnPaint(
			rvy.pvb graphics
		)
	{
		// Group highlights are painted before base.OnPaint, so the normal content is drawn over
		// them. Items that are not group-highlighted are skipped.
		if(Wgh.zgc.IsEmpty(this.highlightedObjects) == false)
		{
			foreach(nQS.jQM item in this.cVd)
			{
				if(item.Aes().IsGroupHighlighted() == false)
				{
					continue;
				}

				// A new path is built for each highlighted item, holding a rectangle from the
				// item's Bounds cast to IPointQuad, and is filled with GroupHighlightColor through
				// Pm7S.
				var paint
					= new rxAc.PathData
					(
							default(global::Quaratia.RectD?),
							Quaratia.Platform.BoxModel.BorderBox
					);

				paint.VmNu(new global::Quaratia.RectD(0d));
				paint.AddRectangle((nxqb.IPointQuad) item.Bounds);

				graphics.uvkq().gCy3
				(
					norratra.HtN.avcn().GroupHighlightColor.Pm7S(),
					paint
				);
			}
		}

		base
			.OnPaint(
				graphics
			);
	}

	// =====
	protected override
		bool
		ShowPopupLeftSide
	{
		get
		{
		// While the client's FaP check is true this always reports false. Otherwise it reports
		// true only when this control's centre lies right of the diagram editor's.
		if(this.Client != null && this.Client.FaP() == true)
		{
			return false;
		}

		// Only the X values of Tt9e for this control and for the editor are compared; an equal X
		// gives false.
		var size
			= Tt9e(this);

		return
			size.X
				> Tt9e(this.DiagramEditor).X;
		}
	}

    #endregion Client Helpers.

	#region DiagramObject Overrides.
	// ===============
	
	// =====
	protected override GnV.JnP NodePreview( tQX.ElementBase diagramObject )
	{
		// Types are tested in a fixed order, kaa.Pau, then kaM.Kai, then haR.za6; an object
		// matching none gets null, and an object matching several takes the first branch.
		var dynPanel 
            = diagramObject as kaa.Pau;

		if(dynPanel != null)
		{
			return
				Bay.Uab.PtdF(
					dynPanel.nC6p()
				);
		}

		var hotspot
			= diagramObject as kaM.Kai;

		if(hotspot != null)
		{
			return new Bay.Uab.
                Rev(
                    hotspot.ztHX()
                );
		}

        var handler
            = diagramObject as haR.za6;

        if(handler != null)
        {
            return
                stdV(
                    ipv.sp2.uTTj(handler.Client).Diagram
                );
        }

		return null;
	}

	public
    static GnV.JnP
        PtdF(object diagramObject)
    {
        // initializePanels runs first so repeater item rects and nested panel contents are
        // computed before the preview; a non-null object that is not a YJv.oJ2 makes either cast
        // throw.
        initializePanels(diagramObject);

		if
			(
				diagramObject is 
                    Quaratia.DocumentModel.Objects.ImageMapRegion
            )
		{
			return
				new Bay.Uab
				.Ee0(
					(YJv.oJ2) diagramObject
                );
		}

        return
			new Bay.Uab.@get(
					( YJv.oJ2) diagramObject
			);
	}

    /// <summary>
    /// Hard cast: a non-null argument that is not a pJE.tJh throws InvalidCastException.
    /// </summary>
    public static GnV.JnP stdV(object diagram)
        => new Bay.Uab
            .ge2((pJE.tJh) diagram);

    /// <summary>
    /// A repeater is tested first and stops there after CalculateItemRects; a dynamic panel
    /// recurses only into its current panel diagram's objects; anything else, including null, does
    /// nothing.
    /// </summary>
    private static void initializePanels(object item)
    {
        var repeater = item as Quaratia.DocumentModel.Objects.Repeater;
        var dynamicPanel = item as Quaratia.DocumentModel.Objects.DynamicPanel;

        if (repeater != null)
        {
            repeater.CalculateItemRects(true, null, false);
            return;
        }

        if (dynamicPanel != null)
        {
            foreach (var child in dynamicPanel.CurrentPanelDiagram.DiagramObjects)
            {
                initializePanels(child);
            }
        }
    }

    // =====
    public
        Quaratia.Platform.CommandContext
        kt9X()
    { return
        Quaratia.Platform
            .CommandContext
            .DynamicPanel
        ;

    }

	// =====
    public override yxTX.GxTp xCR9( tQX.ElementBase diagramObject )
    {
        // Precedence: default toolbar when prs(xFQ()) holds or the object is a za6, hotspot
        // toolbar for a Kai, selection toolbar when nFk() contains a non-Kai element, else the
        // panel toolbar path below.
        if
            ( Wgh.zgc.prs(xFQ()) )
            return
                DefaultToolbar;

        if
            ( diagramObject is haR.za6 )
            return
                DefaultToolbar;

        if
            ( diagramObject is
                  kaM.Kai )
            return
                HotspotToolbar;

        if
            ( Wgh.zgc.WTqi<tQX.ElementBase>
                (
                    nFk(),
                    ( g ) => g is not kaM.Kai
                )
            )
        {
            return SelectionToolbar;
        }

        // Only objects that passed every test above reach this cast; a non-null object of any
        // other type throws, and a null one throws at nC6p().
        var panel = ( kaa.Pau) diagramObject;

        var panelObject = panel.nC6p();

        // The double cast compiles whatever nCA0() returns but throws at run time if the result is
        // a non-null object that is not an iHx.QHs.
        var client = ( iHx.QHs)(object) this.Client.nCA0();

        // When IsDisposed is true no toolbar is shown at all.
        if(panel.IsDisposed() == true)
        {
            return
                null;
        }

        if
            ( !panel.VisibleFromSettings )
        {
            return HiddenPanelToolbar;
        }

        // TPd is called with the panel's object before the lookup; the toolbar is then fetched by
        // the string from bJku(17506).
        client
            .TPd(panelObject, true);

        return
            client
            .JCQv()
            .IW7R(
                wxDc.FxDB.bJku(17506)
            ); 
    }

	// ===============
	#endregion

	#region Toolbar Commands
	// ===============

	// ---
	private yxTX.GxTp
		DefaultToolbar
	{
		get { return this.defaultToolbar; }
		set { this.defaultToolbar = value; }
	}

	// =====
	private yxTX.GxTp
		HotspotToolbar
	{
		get
		{
			// Each read resets the FWru item's visibility: with one entry in xFQ() it is shown,
			// with two it is hidden.
			this.hotspotToolbar
				.OWoi(HVl.FWru().Name)
					.Visible = xFQ().Count == 1;

			return
				this.hotspotToolbar;
		}
	}

	// ---
	private yxTX.GxTp
		SelectionToolbar
	{
		get { return this.selectionToolbar; }
		set { this.selectionToolbar = value; }
	}

	// =====
	private yxTX.GxTp
		HiddenPanelToolbar
	{
		get { return this.hiddenPanelToolbar; }
		set { this.hiddenPanelToolbar = value; }
	}

	#endregion

	#region Context Menu Delegate Helpers.
	// =====

	private void
		UpdateHighlightedGroups()
	{
        // The copy is taken before Clear so that groups dropping out of the highlight can be
        // unmarked at the end.
        var previous =
            new HashSet<tQX.ElementBase>(
				highlightedGroups
			);

		highlightedGroups
			.Clear()
            ;

		foreach( Guid id in xFQ() )
		{
			// If y9g returns null for an id, the walk below is skipped for that id.
			tQX.ElementBase item
				= y9g( id );

			// Each selected item's ancestor chain is walked to its root, so every enclosing la8
			// group is marked, not only the nearest one.
			while( item != null )
			{
				if( item is daG.la8 )
				{
					highlightedGroups.Add( item );
					item.SetMarked( true );
				}

				item
					= item.GetParent();
			}
		}

		// After ExceptWith, only groups that lost their mark remain, so groups still selected
		// are not toggled off.
		previous
			.ExceptWith(
				highlightedGroups
			);

		// Example: old set {A, B}, new set {B, C}; previous becomes {A}, so only A is unmarked,
		// while B and C were marked in the loop above.
		foreach(
			tQX.ElementBase item
				in previous
		)
		{
          item.SetMarked(false);
		}
	}
	
	#endregion
}
}
