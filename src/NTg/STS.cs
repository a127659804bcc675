/*
 * A styling panel that lays out a nested panel of per-property editors above a clickable link in a
 * one-column, two-row grid, and keeps its own height and editor visibility in step with them. The
 * constructor builds the controls, fills G7wH for each key of m7wa and applies the starting state
 * last. Editors made by the nested panel are wired back to this owner through AttachEditor and
 * unwired in Dispose. The state-change, property-change, reset and dispose paths run their steps
 * inside a scope built from a setter for p7fk and its current value, and that scope is disposed
 * before they return.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using hEV.TEK;
using lEp;
using Qw3;
using qreK;

namespace NTg
{
    public partial class STS : FTd.pT3
    {
        /// <summary>
        /// The link made in InitializeControls; its height feeds OnEditorPanelChanged and its
        /// clicks reach OnLinkClicked.
        /// </summary>
        public eCr.MCy w7fJ;

        /// <summary>
        /// Weak handler lists managed by c7fi/P7f3 and M7fS/p7f5; in this file handlers are only
        /// added and removed.
        /// </summary>
        private readonly WeakEvents.WeakEvent<C5a.j5B<bool>> primaryHandlers;
        private readonly WeakEvents.WeakEvent<C5a.j5B<bool>> secondaryHandlers;
        public bool p7fk;

        /// <summary>
        /// The base constructor runs first with style and ignoreList; the state is applied only
        /// after the controls exist and G7wH has been filled.
        /// </summary>
        public STS(sQP.HQ4 style, IxStyleState state, IEnumerable<FRF.sR1> ignoreList = null)
            : base(style, ignoreList)
        {
            primaryHandlers = new WeakEvents.WeakEvent<C5a.j5B<bool>>();
            secondaryHandlers = new WeakEvents.WeakEvent<C5a.j5B<bool>>();
            InitializeControls();
            o7w5(y7wi());
            // Each key of m7wa gets a fresh TnY2<Err8.rrra>() value, and the indexer overwrites
            // any entry already stored under that key.
            foreach (IxStyleState key in m7wa.Keys)
            {
                G7wH[key] = Gryj.sryw.TnY2<Err8.rrra>();
            }
            B7wm(state);
        }

        private void InitializeControls()
        {
            X7wI();
            eYjO(10d);
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });

            // The second argument replaces the nested panel's default label width of 72.
            StyleEditorPanel editorPanel = new StyleEditorPanel(this, n7wK.pFVH().gnOp());
            // The count of I7wJ() is scaled by 5, so a count of 4 passes 20.
            editorPanel.B7pj(FHt.jHD.Count((object)I7wJ()) * 5);
            editorPanel.x7pg(NrVy.prKz.Enpm());
            Q7wl(editorPanel);
            j7wE(Y7wu());
            // Any change in the nested panel re-runs the height sum in OnEditorPanelChanged.
            Y7wu().iYhF(new EventHandler<e7a.X7Z>(OnEditorPanelChanged));

            eCr.MCy link = new eCr.MCy(
                string.Concat(fraD.xraI.qESJ(117386), DfF.nf1.i2JE(fraD.xraI.qESJ(117394))),
                hOX.TOf.Current.EqHg(),
                AxStringAlignment.Near,
                AxStringAlignment.Center,
                ControlSize.Regular,
                true);
            link.FF7y(fraD.xraI.qESJ(32452));
            link.pqBW(new XrKJ.WrKo?(hOX.TOf.Uqam().LinkMouseoverColor));
            link.Cursor = srkn.frkx.Oc9I();
            link.yFVP(true);
            // The field must be set here, because LYU6 and the click subscription below read w7fJ.
            w7fJ = link;

            LYU6(new kwG[] { Y7wu(), w7fJ });
            w7fJ.eYmH(new EventHandler<P57.H55>(OnLinkClicked));
            // Runs after both children are in place so that editor visibility starts out settled.
            hFEu();
        }

        /// <summary>
        /// Hint state wins over any mode; otherwise the mode picks the list, with unlisted modes
        /// taking the default case, and every list starts with BASE_STYLE. hFEu uses this list when
        /// no editor is left visible.
        /// </summary>
        public PName[] J7fj()
        {
            if (e7w9() == IxStyleState.Hint)
            {
                return new PName[] { PName.BASE_STYLE, PName.FORE_GROUND_FILL, PName.ITALIC };
            }

            StyleMode mode = y7w6();
            switch (mode)
            {
                case StyleMode.Shape:
                case StyleMode.Text:
                case StyleMode.Placeholder:
                case StyleMode.CustomShape:
                    return new PName[] { PName.BASE_STYLE, PName.FILL, PName.FORE_GROUND_FILL };
                case StyleMode.ImageBox:
                    return new PName[] { PName.BASE_STYLE, PName.OPACITY, PName.IMAGE, PName.IMAGE_FILTER };
                default:
                    return new PName[] { PName.BASE_STYLE, PName.FILL, PName.FORE_GROUND_FILL, PName.OPACITY };
            }
        }

        private void OnEditorPanelChanged(object sender, EventArgs e)
        {
            // Link height plus the same 10 passed to eYjO plus panel height, e.g. 20 + 10 + 150 =
            // 180.
            Height = w7fJ.Height + 10d + Y7wu().Height;
        }

        private void OnEditorReset(object sender, EventArgs e)
        {
            using (H7wh.rGpg())
            {
                H7wh.wGpE();
            }
        }

        private void OnEditorIndexChanged(object sender, C5a.j5B<int> e)
        {
            // The new index reaches JOSA only when KOFS accepts dGCA(); otherwise the event is
            // dropped.
            if (q0Y.U0i.KOFS(H7wh.dGCA()))
            {
                H7wh.hGCx().JOSA.lOO2(e.Value);
            }
        }

        private void OnEditorValueCommitted(object sender, C5a.j5B<GrVi.drVX> e)
        {
            // The cast throws if the sender is not an rV7; this handler is only subscribed in
            // AttachEditor, whose editors are rV7.
            gVO.rV7 editor = (gVO.rV7)sender;
            // The scope pairs SetOwnerFlag with the current H7wh.pOjn, and the finally block
            // disposes it even if BjSz throws.
            Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetOwnerFlag), H7wh.pOjn);
            try
            {
                yxO.zx7.BjSz(H7wh, e.Value, editor.svY());
            }
            finally
            {
                if (scope != null)
                {
                    ((IDisposable)scope).Dispose();
                }
            }
        }

        private void OnLinkClicked(object sender, P57.H55 e)
        {
            // Clicks do nothing unless yYLP() is true.
            if (!w7fJ.yYLP())
            {
                return;
            }
            // f7wk is switched off for the U7wD call and switched back on only when CYQ4() is
            // false afterwards, so it stays off otherwise.
            f7wk(false);
            PTX.NTf.U7wD(H7wh, e7w9(), y7wi());
            if (!CYQ4())
            {
                f7wk(true);
            }
        }

        /// <summary>
        /// Adds to the primary list with true as the second argument; P7f3 removes the same
        /// delegate.
        /// </summary>
        [SpecialName]
        public void c7fi(EventHandler<C5a.j5B<bool>> handler)
        {
            primaryHandlers.Add(handler, true);
        }

        [SpecialName]
        public void P7f3(EventHandler<C5a.j5B<bool>> handler)
        {
            primaryHandlers.Remove(handler);
        }

        [SpecialName]
        public void M7fS(EventHandler<C5a.j5B<bool>> handler)
        {
            secondaryHandlers.Add(handler, true);
        }

        [SpecialName]
        public void p7f5(EventHandler<C5a.j5B<bool>> handler)
        {
            secondaryHandlers.Remove(handler);
        }

        /// <summary>
        /// Runs K7we, then R7fY, then I7wq inside the p7fk scope.
        /// </summary>
        protected override void TFEp(object sender, EventArgs e)
        {
            Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetFlagDuringStateChange), p7fk);
            try
            {
                K7we();
                R7fY();
                I7wq();
            }
            finally
            {
                if (scope != null)
                {
                    ((IDisposable)scope).Dispose();
                }
            }
        }

        /// <summary>
        /// When StylesDiffer reports no difference, only K7we runs and the method returns, with
        /// finally still disposing the scope. Otherwise Style is replaced by a new rrra with a null
        /// first argument and Overrides set to false, after which the panel gets F7pn(true) and
        /// I7wq runs.
        /// </summary>
        public void c7fn()
        {
            Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetFlagDuringReset), p7fk);
            try
            {
                if (!CRj.LogicExtensions.StylesDiffer(G7wS(), e7w9()))
                {
                    K7we();
                    return;
                }
                Err8.rrra defaultStyle = new Err8.rrra((SzW.rz2)null, fraD.xraI.qESJ(117440), true);
                defaultStyle.Overrides = false;
                Style = defaultStyle;
                Y7wu().F7pn(true);
                I7wq();
            }
            finally
            {
                if (scope != null)
                {
                    ((IDisposable)scope).Dispose();
                }
            }
        }

        /// <summary>
        /// Nj18, w7wY, clearing Style and detaching every editor all happen inside the scope;
        /// base.Dispose runs only after that scope is disposed.
        /// </summary>
        public override void Dispose()
        {
            Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetFlagDuringDispose), p7fk);
            try
            {
                w7wP.Nj18();
                w7wY();
                Style = null;
                foreach (gVO.rV7 editor in Y7wu().s7pM())
                {
                    DetachEditor(editor);
                }
            }
            finally
            {
                if (scope != null)
                {
                    ((IDisposable)scope).Dispose();
                }
            }
            base.Dispose();
        }

        /// <summary>
        /// Subscribes four handlers and registers JOSA with the editor; DetachEditor must undo each
        /// of these, or the editor keeps a reference back to this owner.
        /// </summary>
        private void AttachEditor(gVO.rV7 editor)
        {
            editor.zvR().bYi1(new EventHandler(OnEditorVisibilityChanged));
            editor.Xvm(new EventHandler<C5a.j5B<GrVi.drVX>>(OnEditorValueCommitted));
            editor.CvL(new EventHandler<C5a.j5B<int>>(OnEditorIndexChanged));
            editor.Uvk(new EventHandler(OnEditorReset));
            // The same JOSA object is handed to ApT in DetachEditor and receives index changes in
            // OnEditorIndexChanged.
            editor.Hpf(H7wh.hGCx().JOSA);
        }

        private void OnEditorVisibilityChanged(object sender, EventArgs e)
        {
            // Focus returns to this control when the sender, cast to TWr, becomes hidden.
            if (!((nWe.TWr)sender).Visible)
            {
                Focus();
            }
        }

        private void DetachEditor(gVO.rV7 editor)
        {
            editor.zvR().XYiu(new EventHandler(OnEditorVisibilityChanged));
            editor.bvU(new EventHandler<C5a.j5B<GrVi.drVX>>(OnEditorValueCommitted));
            editor.nvh(new EventHandler<C5a.j5B<int>>(OnEditorIndexChanged));
            editor.JvA(new EventHandler(OnEditorReset));
            editor.ApT(H7wh.hGCx().JOSA);
        }

        /// <summary>
        /// Each control's visibility is set from its own dOMS(). If none ends up visible, including
        /// when E7pQ is empty, the J7fj defaults are shown through zFEJ, which creates any missing
        /// editors.
        /// </summary>
        public override void hFEu()
        {
            bool allHidden = true;
            foreach (Waa control in Y7wu().E7pQ)
            {
                control.Visible = control.dOMS();
                if (control.Visible)
                {
                    allHidden = false;
                }
            }
            if (allHidden)
            {
                Y7wu().zFEJ(true, J7fj());
            }
        }

        protected override void OFEC(object sender, u7n.R7b<PName> e)
        {
            // Same flag scope through PEL.DzjR; it starts with w7wY where TFEp starts with K7we.
            using (PEL USqv = PEL.DzjR(new sHu.JHH<bool>(SetFlagDuringPropertyChange), p7fk))
            {
                w7wY();
                R7fY();
                I7wq();
            }
        }

        /// <summary>
        /// Unlike the setters below, this one writes H7wh.pOjn, not p7fk.
        /// </summary>
        private void SetOwnerFlag(bool value)
        {
            H7wh.pOjn = value;
        }

        private void SetFlagDuringStateChange(bool value)
        {
            p7fk = value;
        }

        private void SetFlagDuringReset(bool value)
        {
            p7fk = value;
        }

        private void SetFlagDuringDispose(bool value)
        {
            p7fk = value;
        }

        private void SetFlagDuringPropertyChange(bool value)
        {
            p7fk = value;
        }

        /// <summary>
        /// A nested editor panel that creates property editors on demand and keeps them in the
        /// order of their names in U7pH.
        /// </summary>
        private sealed class StyleEditorPanel : xEM
        {
            private readonly STS owner;

            public StyleEditorPanel(STS owner, double labelWidth = 72d)
                : base(ControlSize.Regular, true, true, labelWidth, 120d)
            {
                x7pg(NrVy.prKz.Enpm());
                // owner must be set before AddEditors, because zFE3 reads owner.g7wc and calls
                // owner.AttachEditor.
                this.owner = owner;
                lYUx(q7p9, true);
                AddEditors(PName.BASE_STYLE, PName.TYPEFACE);
            }

            private void AddEditors(params PName[] names)
            {
                FHt.jHD.y21F<PName>(names, new Action<PName>(AddEditor));
            }

            /// <summary>
            /// A null control from the base is returned as is. Otherwise the control receives the
            /// current Style value when there is one, gets the owner's g7wc handler if its name is
            /// in SnYp, and is attached to the owner when it is a Sal host.
            /// </summary>
            protected override Waa zFE3(PName name)
            {
                Waa control = base.zFE3(name);
                if (control == null)
                {
                    return control;
                }
                if (Style != null)
                {
                    ApplyProperty(Style[name], Style.Capabilities);
                }
                if (Gryj.sryw.SnYp.Contains(name))
                {
                    control.HOMJ(new EventHandler<C5a.j5B<bool>>(owner.g7wc));
                }
                Sal editorHost = control as Sal;
                if (editorHost != null)
                {
                    owner.AttachEditor(editorHost.AOaW);
                }
                return control;
            }

            /// <summary>
            /// An existing editor found by I7Di is returned as is. A new one is inserted before the
            /// first child whose name comes later in U7pH, or appended if none does. Example: with
            /// U7pH [BASE_STYLE, FILL, OPACITY] and children BASE_STYLE, OPACITY, creating FILL
            /// (index 1) stops at OPACITY, so FILL goes to position 1.
            /// </summary>
            private Waa GetOrCreateEditor(PName name)
            {
                Waa control = I7Di(name, false, -1d);
                if (control != null)
                {
                    return control;
                }
                control = zFE3(name);
                if (control == null)
                {
                    return null;
                }
                int index = FHt.jHD.O21y<PName>(U7pH, name);
                Waa next = FHt.jHD.i2e2<Waa>(
                    FHt.jHD.S2Eh<Waa>(FYQI()),
                    new rHg.wHn<Waa>(other => FHt.jHD.O21y<PName>(U7pH, other.iOMq()) > index));
                int position;
                if (next != null)
                {
                    position = FHt.jHD.O21y<kwG>(FYQI(), next);
                }
                else
                {
                    position = FHt.jHD.Count((object)FYQI());
                }
                cYU9(position, control, true);
                return control;
            }

            /// <summary>
            /// Showing creates missing editors, while hiding only touches editors that already
            /// exist.
            /// </summary>
            public override void zFEJ(bool visible, params PName[] names)
            {
                foreach (PName name in names)
                {
                    if (visible)
                    {
                        Waa control = GetOrCreateEditor(name);
                        if (control != null)
                        {
                            control.Visible = true;
                        }
                    }
                    else
                    {
                        Waa control = I7Di(name, false, -1d);
                        if (control != null)
                        {
                            control.Visible = false;
                        }
                    }
                }
            }

            protected override void cFEB(IEnumerable<PropertyValue> properties, Capabilities capabilities)
            {
                foreach (PropertyValue property in properties)
                {
                    ApplyProperty(property, capabilities);
                }
            }

            /// <summary>
            /// Nulls and properties that ycmc rejects for these capabilities are skipped. A
            /// property that is not overridden only updates an editor that already exists, while an
            /// overridden one creates its editor if needed.
            /// </summary>
            private void ApplyProperty(PropertyValue property, Capabilities capabilities)
            {
                if (property == null || !Jrkg.lrkS.ycmc(capabilities, property.Name, null))
                {
                    return;
                }
                if (!property.Overridden && I7Di(property.Name, false, -1d) == null)
                {
                    return;
                }
                Waa control = GetOrCreateEditor(property.Name);
                if (control != null)
                {
                    control.vF6l(property, capabilities);
                }
            }

            /// <summary>
            /// Fits GetOrCreateEditor to the Action&lt;PName&gt; that y21F takes.
            /// </summary>
            private void AddEditor(PName name)
            {
                GetOrCreateEditor(name);
            }
        }
    }
}
