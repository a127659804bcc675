/*
 * Implements the slicing tool as a Handler over a DiagramController. Activate raises a client info
 * flag and adjusts the selection. Through iFvk it binds a SliceController for a single selected
 * VectorShape, then sets the cursor and registers the handler with jGpq; pFjZ lowers the flag and
 * releases the controller. The controller is stored in the object returned by GOFw rather than in
 * a field here. Drawing, keyboard and end requests reach it through GetSliceController, with null
 * checks guarding most uses.
 */
namespace Quaratia.Client.Handlers
{
    using Quaratia.Client.Diagramming;
    using Quaratia.Constants;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using FeaturesRuntime;
    using Platform;
    using Windowless;

    public class SliceOverlay : Handler
    {
        /// <summary>
        /// Built once in the static constructor. UpdateCursor picks defaultCursor, and the other
        /// four are reachable through the static getters.
        /// </summary>
        private static readonly AxCursor defaultCursor;
        private static readonly AxCursor secondaryCursor;
        private static readonly AxCursor tertiaryCursor;
        private static readonly AxCursor quaternaryCursor;
        private static readonly AxCursor quinaryCursor;
        /// <summary>
        /// One-shot request set by RequestKeepActive and consumed by the next armed abort in AF8g.
        /// </summary>
        internal bool keepActive;
        /// <summary>
        /// Set by a non-abort AF8g call; an abort only does its work while this is true.
        /// </summary>
        private bool isArmed;
        /// <summary>
        /// Returned by NFj4 and rewritten by UpdateCursor; it is null while the slice controller is
        /// toggled.
        /// </summary>
        private AxCursor currentCursor;

        public static AxCursor GetDefaultCursor()
        {
            return defaultCursor;
        }

        public static AxCursor GetSecondaryCursor()
        {
            return secondaryCursor;
        }

        public static AxCursor GetTertiaryCursor()
        {
            return tertiaryCursor;
        }

        public static AxCursor GetQuaternaryCursor()
        {
            return quaternaryCursor;
        }

        public static AxCursor GetQuinaryCursor()
        {
            return quinaryCursor;
        }

        static SliceOverlay()
        {
            RuntimeInitializer.Initialize();
            defaultCursor = new AxCursor(StringDecryptor.Decrypt(196472));
            secondaryCursor = new AxCursor(StringDecryptor.Decrypt(196510));
            tertiaryCursor = new AxCursor(StringDecryptor.Decrypt(196556));
            quaternaryCursor = new AxCursor(StringDecryptor.Decrypt(196594));
            quinaryCursor = new AxCursor(StringDecryptor.Decrypt(196634));
        }

        internal SliceOverlay(DiagramController diagramController) : base(diagramController)
        {
            RuntimeInitializer.Initialize();
        }

        public override AxCursor NFj4()
        {
            return currentCursor;
        }

        public override void NF81(Handler handler)
        {
            // When IsKindOf reports true for the incoming handler, base handling is skipped
            // entirely.
            if (AxReflectionUtil.IsKindOf(handler))
            {
                return;
            }

            base.NF81(handler);
        }

        public void Activate(bool parentisVisible, DiagramController diagramController)
        {
            // Raises the client info flag that pFjZ lowers again on deactivation.
            diagramController.Client.KF3R().xca3().Info.jcoi(true);
            // With parentisVisible, a selected Widget is passed to PGv3. Otherwise DGv1 runs
            // unless the selection is a DynamicPanel, which is left for iFvk to handle.
            if (parentisVisible)
            {
                Widget widget = diagramController.Selection.As<Widget>();
                if (widget != null)
                {
                    diagramController.PGv3(widget, false, true);
                }
            }
            else if (!diagramController.Selection.IsType<DynamicPanel>())
            {
                diagramController.DGv1(false, false);
            }

            // iFvk must run before UpdateCursor, because the cursor choice reads IsToggled from
            // the controller that iFvk binds.
            iFvk(diagramController);
            UpdateCursor();
            diagramController.jGpq(this, true, false);
        }

        public override void iFvk(DiagramController diagramController)
        {
            VectorShape vectorShape;
            DynamicPanel dynamicPanel;
            base.iFvk(diagramController);
            // Only a single selected VectorShape gets a controller: it is obtained from
            // GOFw().GOqQ, stored, and ROut is called on it.
            if (Selection.TryGetSingle(out vectorShape))
            {
                SetSliceController(GOFw().GOqQ(vectorShape));
                GetSliceController().ROut();
                return;
            }

            // SetToggled(false) must come before the controller is cleared, since it does nothing
            // once the controller is null.
            SetToggled(false);
            SetSliceController(null);
            // A single selected DynamicPanel passes its CurrentPanelDiagram to jGXQ with a null
            // second argument.
            if (Selection.TryGetSingle(out dynamicPanel))
            {
                LOSG.jGXQ(dynamicPanel.CurrentPanelDiagram, null);
            }
        }

        public override void pFjZ(DiagramController diagramController, Handler other)
        {
            // The flag is lowered even when no controller is bound; BOuz runs before the reference
            // is cleared.
            diagramController.Client.KF3R().xca3().Info.jcoi(false);
            if (GetSliceController() == null)
            {
                return;
            }

            GetSliceController().BOuz();
            SetSliceController(null);
        }

        internal bool IsToggled()
        {
            // Without a controller the tool reports untoggled, so UpdateCursor falls back to
            // defaultCursor.
            if (GetSliceController() == null)
            {
                return false;
            }

            return GetSliceController().uOla();
        }

        internal void SetToggled(bool value)
        {
            if (GetSliceController() == null)
            {
                return;
            }

            GetSliceController().OOlH(value);
        }

        public void Toggle()
        {
            // With no controller SetToggled does nothing, but the cursor is still refreshed.
            SetToggled(!IsToggled());
            UpdateCursor();
        }

        private void UpdateCursor()
        {
            DiagramController diagramController = LOSG;
            SliceOverlay sliceOverlay1 = this;
            AxCursor axCursor;

            // Untoggled selects defaultCursor; toggled stores a null cursor and pushes it through
            // NGt4.
            if (!IsToggled())
            {
                axCursor = SliceOverlay.GetDefaultCursor();
            }
            else
            {
                axCursor = null;
            }

            AxCursor cursor = axCursor;
            sliceOverlay1.currentCursor = axCursor;
            diagramController.NGt4(cursor);
        }

        public void RequestKeepActive()
        {
            keepActive = true;
        }

        public override bool AF8g(AxMouseButtons btn, bool abort = false, bool force = false, bool force2 = false)
        {
            // Two-step sequence: a call with abort false arms and returns false, and a later abort
            // while armed does the work. For example, arm then abort returns false then true,
            // while an abort without arming returns false and stays disarmed.
            if (!abort || !isArmed)
            {
                isArmed = !abort;
                return false;
            }

            // lOSg becomes false when keepActive was requested, and keepActive is reset so the
            // request covers this one abort only. The abort is then forwarded, and the controller
            // binding is rebuilt from the current selection.
            dOFT().aOSy.lOSg = !keepActive;
            keepActive = false;
            dOFT().aOSy.AF8g(btn, true, false, false);
            iFvk(LOSG);
            isArmed = false;
            return true;
        }

        public override bool jF8M()
        {
            if (GetSliceController() == null)
            {
                return false;
            }

            // eOF0 is shifted by the controller's hOgf().nO3P() value before testing.
            AxRect alignOffset = eOF0();
            alignOffset = alignOffset - GetSliceController().hOgf().nO3P();
            // When EFWK on the sizing rectangle rejects the shifted rectangle, slicing ends
            // through tOus(false) and the event counts as handled.
            if (!GetSliceController().gORr.SizingRect.EFWK(alignOffset))
            {
                GetSliceController().tOus(false);
                return true;
            }

            // An empty rectangle is left unhandled; otherwise it goes to hOll with
            // HitResult.None().
            if (alignOffset.IsEmpty(true))
            {
                return false;
            }

            GetSliceController().hOll(alignOffset, HitResult.None());
            return true;
        }

        public override void fF8F(Canvas g)
        {
            // The eOF0 rectangle is drawn before base drawing, and only when LOF8 reports true.
            if (LOF8())
            {
                Handler.AOFx(g, eOF0());
            }

            base.fF8F(g);
        }

        public SliceController GetSliceController()
        {
            return GOFw().POqz();
        }

        private void SetSliceController(SliceController value)
        {
            GOFw().sOqL(value);
        }

        public override void hF8u(DiagramController diagramController, Canvas g)
        {
            SliceController sliceController = GetSliceController();
            if (sliceController != null)
            {
                sliceController.aOuM(g);
            }
        }

        public override bool PF8C(DiagramController diagramController)
        {
            return EndSlicing(false);
        }

        public bool EndSlicing(bool leaveSelected = false)
        {
            // With a controller, tOus receives leaveSelected and true is returned; without one,
            // LOSG.yGpn runs and false is returned. PF8C and sF8h both call this with false.
            if (GetSliceController() != null)
            {
                GetSliceController().tOus(leaveSelected);
                return true;
            }

            LOSG.yGpn();
            return false;
        }

        public override bool sF8h(DiagramController diagramController)
        {
            return EndSlicing(false);
        }

        public override bool YFj6(DiagramController diagramController, AxKeys key)
        {
            // D1 and D2 are consumed even when no controller is bound, so the base handler never
            // sees them; D2 rounds with a value of 3.
            if (key == AxKeys.D1)
            {
                SliceController sliceController = GetSliceController();
                if (sliceController != null)
                {
                    sliceController.SharpenSelectedPoints(false);
                }

                return true;
            }

            if (key == AxKeys.D2)
            {
                SliceController sliceController1 = GetSliceController();
                if (sliceController1 != null)
                {
                    sliceController1.RoundSelectedPoints(false, 3);
                }

                return true;
            }

            return base.YFj6(diagramController, key);
        }
    }
}
