/*
 * Hosts an editor pane in a floating window, with a header row above the pane's editor. The header
 * holds the pane's own header element and a collapse button. The button switches the pane between
 * collapsed and expanded and resizes the host window to match. Mouse down, move and up on the
 * header drag the host window; moves are measured from the window rectangle and screen point saved
 * at mouse down. HostWindow must be assigned before collapsing, closing or dragging, because those
 * paths use it without checking for null.
 */
namespace XBw
{
    using System;
    using fraD;
    using FuC;
    using irxv;
    using JCo;
    using jdMP;
    using Klo8;
    using MNA;
    using PPo;
    using Qw3;
    using sWC;
    using sO9;
    using vQ_H;
    using YnV;
    using e7a;
    using DrxM;
    using Gtn.GsQx;
    using Gtn.Gx3w;
    using Gtn.rsD6;
    using Gtn.ssHQ;
    using Gtn.xsC2;
    using Gtn.hsTJ;
    using Gtn.TsVj;
    using Gtn;
    using kui.uB3e;
    using K7T;
    using kui.HBWX;
    using kui.OBWs;
    using doC;
    using iej;
    using IWs.qPCR;
    using IWs.qO8E;
    using IWs.oO86;
    using IWs.mPCl;
    using IWs;
    using kui.sBWh;
    using kui.kBW8;
    using jB2;
    using Lib;
    using NrVy;
    using Lib.uGaT;
    using Lib.YgaN;
    using Lib.pga4;
    using Lib.gaaX;
    using Lib.OpaL;
    using Lib.cpab;
    using B7o;
    using PrKP;
    using kui.MPS0;
    using Lib.Zf0v;
    using kui.FzBv;
    using kui.tzCM;
    using Lraj;
    using hOX;
    using GridDefinitions;
    using g3Z;

    /// <summary>
    /// A two-row grid: row 0 is fixed to the pane header's height, and row 1 takes the rest for the
    /// pane's editor.
    /// </summary>
    public class FloatingEditorFrame : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// One star row and two columns. The Fit column holds the pane header and the Star column
        /// holds the button host, which is right-aligned.
        /// </summary>
        private readonly GridDefinitions.GridDefinition headerPanel;

        private readonly sWC.MWO collapseButton;

        private MNA.vNg hostWindow;

        private bool isDragging;

        /// <summary>
        /// Cleared by Dispose, so members that read EditorPane after disposal see null.
        /// </summary>
        private jB2.vBC editorPane;

        public FloatingEditorFrame(jB2.vBC pane) : base()
        {
            Lraj.eraw.uYtZJ6();
            EditorPane = pane;
            qYrN(new GridSizing.GridSize[2]{GridSizing.GridSize.Fixed(pane.yOkw().Height, double.MinValue), GridSizing.GridSize.Star});
            CYrC(new GridSizing.GridSize[1]{GridSizing.GridSize.Star});
            GridDefinitions.GridDefinition header = new GridDefinitions.GridDefinition();
            header.qYrN(new GridSizing.GridSize[1]{GridSizing.GridSize.Star});
            header.CYrC(new GridSizing.GridSize[2]{GridSizing.GridSize.Fit, GridSizing.GridSize.Star});
            headerPanel = header;
            headerPanel.lYUx(pane.yOkw(), true);
            // The image is built for the expanded state, which matches the first argument of
            // false.
            sWC.MWO button = new sWC.MWO(GetToggleImage(false), (xrnm.wrnp) new System.ValueTuple<double, double>(5.0, 5.0), false, false, (System.Func<PrKP.xrK4, PrKP.xrK4>) null);
            button.CornerRadius = 3.0;
            button.PYL2(new NrVy.prKz(8.0, 11.0));
            button.jYAI(fraD.xraI.qESJ(199302));
            collapseButton = button;
            collapseButton.eYmH(new System.EventHandler<P57.H55>(OnCollapseButtonClick));
            sO9.UIBase buttonHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(NrVy.prKz));
            buttonHost.Content = collapseButton;
            headerPanel.lYUx(buttonHost, true);
            // The header is added before the editor, which puts it in row 0 above the editor.
            LYU6(new Qw3.kwG[2]{headerPanel, pane.Editor});
            headerPanel.MouseDown += new System.EventHandler<K7T.C7v>(OnHeaderMouseDown);
            headerPanel.HYhV(new System.EventHandler<K7T.C7v>(OnHeaderMouseMove));
            headerPanel.HYhM(new System.EventHandler<K7T.C7v>(OnHeaderMouseUp));
            global::B7o.O78.cq50().WqDA(new System.EventHandler(OnRedrawRequested));
        }

        private void OnRedrawRequested(object sender, System.EventArgs e)
        {
            WYUT(true, false);
        }

        private static global::BrbP.Jrb4 GetToggleImage(bool collapsed)
        {
            if (collapsed)
            {
                return t7O.c77.expand_editor;
            }

            return t7O.c77.collapse_editor;
        }

        /// <summary>
        /// With toggle false, the controls are brought in line with the pane's current XOk8 state.
        /// With toggle true, that state is inverted and then applied.
        /// </summary>
        public void ToggleCollapsed(bool toggle = false)
        {
            bool collapsed;
            if (toggle)
            {
                collapsed = !EditorPane.XOk8();
            }
            else
            {
                collapsed = EditorPane.XOk8();
            }

            collapseButton.Image = GetToggleImage(collapsed);
            // Resizing is allowed only while expanded.
            HostWindow.AllowResize = !collapsed;
            MNA.vNg window = HostWindow;
            // The minimum size is set before Collapse or Expand runs. The window's limit is
            // therefore already relaxed or raised when the pane changes size.
            xrnm.wrnp minSize;
            if (!collapsed)
            {
                minSize = EditorPane.MF8A();
            }
            else
            {
                minSize = EditorPane.rOkX();
            }
            window.SetMinSize(minSize);

            if (collapsed)
            {
                EditorPane.Collapse();
            }
            else
            {
                EditorPane.Expand();
            }

            eNh.WNk manager = WindowManager;
            MNA.vNg target = HostWindow;
            // The size is read after Collapse or Expand, so it reflects the pane's new size. When
            // expanded, lF8U is combined into it through zcIc.
            xrnm.wrnp size;
            if (!collapsed)
            {
                xrnm.wrnp paneSize = EditorPane.Size;
                size = paneSize.zcIc(EditorPane.lF8U());
            }
            else
            {
                size = EditorPane.Size;
            }

            manager.nsV(target, size);
            WindowManager.GsD(HostWindow);
        }

        private void OnCollapseButtonClick(object sender, P57.H55 e)
        {
            // Passing true flips the state, unlike the external call with the default argument,
            // which only resynchronises.
            ToggleCollapsed(true);
            collapseButton.Host.YYTK();
        }

        /// <summary>
        /// Does nothing when no host window is attached, so calling it a second time is harmless.
        /// </summary>
        public void Close()
        {
            if (HostWindow == null)
            {
                return;
            }

            // The client's LF3U link is cleared only when it points at this pane.
            if (ReferenceEquals(EditorPane.Client.LF3U(), EditorPane))
            {
                EditorPane.Client.vF3i(null, null);
            }

            // Must run before the window is closed and detached, because it asks the host window's
            // manager for the window's location.
            RestorePaneLocation();
            EditorPane.Hide();
            OYUP();
            HostWindow.CloseWindow();
            System.IDisposable disposable = HostWindow as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }

            // Assigning through the property also unsubscribes OnCommandKeyPressed from the old
            // window.
            HostWindow = null;
            Qw3.kwG parent = xYQN();
            if (parent != null)
            {
                parent.nFrK(this);
            }

            HostWindow = null;
        }

        public void RestorePaneLocation()
        {
            EditorPane.Location = HostWindow.WindowManager.Ass(HostWindow);
            EditorPane.zOkf();
        }

        /// <summary>
        /// Reverses BeginDrag: the header's jYQP flag is released and the saved drag origin is
        /// reset. IsMoving is cleared so later mouse moves are ignored.
        /// </summary>
        private void OnHeaderMouseUp(object sender, K7T.C7v e)
        {
            headerPanel.jYQP(false);
            IsDragging = false;
            HostWindow.HeaderMouseDownScreenLoc = irxv.srxh.BcjK;
            HostWindow.MouseDownWindowRect = DrxM.prxs.Pc7C;
            HostWindow.IsMoving = false;
        }

        private void OnHeaderMouseMove(object sender, K7T.C7v e)
        {
            MNA.vNg window = HostWindow;
            // Mouse moves outside a drag, or after Close, are ignored.
            if (window == null || !window.IsMoving)
            {
                return;
            }

            irxv.srxh screenLocation = ((Qw3.kwG) sender).HYUR(e.Location);
            DragTo(screenLocation);
        }

        /// <summary>
        /// The offset is always taken from the mouse-down point, not from the previous move. The
        /// window is placed at its mouse-down location plus that offset, so repeated moves do not
        /// accumulate error. For example, a window at (100,50) pressed at (200,60) and moved to
        /// (230,80) gets an offset of (30,20) and lands at (130,70).
        /// </summary>
        public void DragTo(irxv.srxh screenLocation)
        {
            irxv.srxh offset = screenLocation - HostWindow.HeaderMouseDownScreenLoc;
            // Movement up to and including MovingThreshold is treated as no drag. This keeps a
            // plain click on the header from moving the window or setting IsDragging.
            if (lrVk.hrVA.snXx(offset, irxv.srxh.BcjK) <= HostWindow.MovingThreshold)
            {
                return;
            }

            MNA.vNg window = HostWindow;
            DrxM.prxs startRect = HostWindow.MouseDownWindowRect;
            window.Location = startRect.Location + offset;
            Host.IYTe(srkn.frkx.pc9Q(), true);
            IsDragging = true;
        }

        private void OnHeaderMouseDown(object sender, K7T.C7v e)
        {
            BeginDrag(((Qw3.kwG) sender).HYUR(e.Location));
        }

        public void BeginDrag(irxv.srxh screenLocation)
        {
            // The header's jYQP flag is set here and cleared in OnHeaderMouseUp.
            headerPanel.jYQP(true);
            HostWindow.HeaderMouseDownScreenLoc = screenLocation;
            // The start rectangle is captured here, and DragTo adds offsets to its location.
            HostWindow.MouseDownWindowRect = HostWindow.Rect;
            HostWindow.IsMoving = true;
            IsDragging = true;
        }

        public eNh.WNk WindowManager
        {
            get
            {
                MNA.vNg window = HostWindow;
                if (window == null)
                {
                    return null;
                }

                return window.WindowManager;
            }
        }

        public MNA.vNg HostWindow
        {
            get
            {
                return hostWindow;
            }
            // The handler is detached from the previous window before attaching to the new one.
            // Reassigning the property therefore never leaves two subscriptions, and setting it to
            // null detaches fully.
            set
            {
                if (hostWindow != null)
                {
                    hostWindow.CommandKeyPressed -= new System.EventHandler<P7V.y7K>(OnCommandKeyPressed);
                }

                hostWindow = value;
                if (hostWindow != null)
                {
                    hostWindow.CommandKeyPressed += new System.EventHandler<P7V.y7K>(OnCommandKeyPressed);
                }
            }
        }

        private void OnCommandKeyPressed(object sender, P7V.y7K e)
        {
            // Key presses for which sqFt reports true are skipped.
            if (e.sqFt())
            {
                return;
            }

            if (Quaratia.Constants.AxKeys.Escape != e.bqSG())
            {
                return;
            }

            jB2.vBC pane = EditorPane;
            doC.coO client;
            if (pane != null)
            {
                client = pane.Client;
            }
            else
            {
                client = null;
            }

            // Only clients of type eew have their editor's cGB5 invoked. Other clients, or a null
            // pane, are left untouched.
            iej.eew editorClient = client as iej.eew;
            if (editorClient != null)
            {
                editorClient.Editor.cGB5();
            }
        }

        private bool IsDragging
        {
            get
            {
                return isDragging;
            }
            // Host is updated only when the value actually changes. Becoming true calls IYTe with
            // false, and becoming false calls VYT1.
            set
            {
                if (isDragging == value)
                {
                    return;
                }

                isDragging = value;
                if (isDragging)
                {
                    Host.IYTe(srkn.frkx.pc9Q(), false);
                }
                else
                {
                    Host.VYT1();
                }
            }
        }

        public bool HasHostWindow
        {
            get
            {
                return HostWindow != null;
            }
        }

        public jB2.vBC EditorPane
        {
            get
            {
                return editorPane;
            }
            private set
            {
                editorPane = value;
            }
        }

        /// <summary>
        /// The pane header's width is set to the frame width minus the collapse button's width, so
        /// both fit on the header row. The pane is then sized to the whole frame.
        /// </summary>
        protected override void OnResize(e7a.X7Z e)
        {
            base.OnResize(e);
            EditorPane.yOkw().eYL5(Width - collapseButton.Width);
            EditorPane.Size = Size;
        }

        public override void Dispose()
        {
            // The redraw handler is removed before base disposal. EditorPane is cleared
            // afterwards.
            global::hOX.TOf.Current.qqD6(new System.EventHandler(OnRedrawRequested));
            base.Dispose();
            EditorPane = null;
        }
    }
}
