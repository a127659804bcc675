/*
 * Zoom, scrolling, ruler and editor-switching logic for one partial of the diagram canvas view.
 * The fit methods work out a scale from the client rectangle, pass it through ClampZoom and assign
 * Zoom. The Zoom setter then hands the value to the diagram, rescales the scroll host and rulers
 * through ApplyZoom, keeps the old visible centre in view and drops the cached render buffers.
 * SetEditor swaps the active editor inside a scope that blocks re-entrant switches, notifies
 * listeners and raises EditorChanged. The shortcut methods at the end pick their targets and route
 * through SetEditor.
 */
using System;
using System.Collections.Generic;

using RectD = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;
using SizeD = global::Geometry.Size2D;
using ModelObject = eI6b.FI6j;
using PageEditor = BcuX.BcuW;
using EditorSet = WcKk.RcKa;
using Sequence = eVaz.mVap;
using Scope = YVS5.dVSP;
using Operation = mAlW.zAl0;

namespace Lc1K
{
    public partial class Mc1u
    {
        #region Zoom

        /// <summary>
        /// Fits either the selection outline or the whole page into the client area; nothing
        /// happens without a diagram, or when fitting to the selection and mcHA() returns 0.
        /// </summary>
        public void ZoomToFit(bool toSelection = false)
        {
            if (Diagram == null)
                return;
            RectD bounds;
            if (toSelection)
            {
                if (mcHA() == 0)
                    return;
                bounds = global::eIpl.DiagramObjectExtensions.OutlineBounds(Selection);
            }
            else
            {
                bounds = Diagram.IICi(false);
                SizeD viewSize = lyUF.QyUL.jyU9(Diagram).Size;
                var adaptiveView = Client.hLn7().CurrentAdaptiveView;
                // When an adaptive view is current and syAx() holds, the adaptive view's width and
                // height replace the page size.
                if (adaptiveView != null && lyUF.QyUL.jyU9(Diagram).syAx())
                {
                    viewSize.Width = adaptiveView.Width;
                    viewSize.Height = adaptiveView.Height;
                }
                RectD viewBounds = viewSize.ToRect();
                // The view rectangle, after rA5S(SizeD.One), is combined with the content bounds
                // through zAZk, so the fit covers both.
                bounds = eAZd.PAZt.zAZk(bounds, viewBounds.rA5S(SizeD.One), true);
            }
            // Adding RectD(15, 15, -30, -30) insets the client rectangle by 15 on every side; an
            // 800x600 client leaves 770x570.
            RectD availableSpace = ncTE() + new RectD(15d, 15d, -30d, -30d);
            // The smaller ratio makes both dimensions fit: bounds 1540x570 in 770x570 give
            // min(0.5, 1.0) = 0.5.
            double scale = ClampZoom(Math.Min(availableSpace.Width / bounds.Width, availableSpace.Height / bounds.Height));
            RectD scaledBounds = bounds * scale;
            RectD client = ncTE();
            RectD centered = eAZd.PAZt.Center(scaledBounds, client.mA4m());
            PointD offset = -centered.Location;
            scaledBounds = bounds * scale;
            // Scroll location is scaledBounds.Location minus centered.Location; scaled bounds at
            // (100,50) centred at (20,10) scroll to (80,40).
            PointD location = offset + scaledBounds.Location;
            // Zoom is assigned before scrolling because its setter moves ScrollLocation to keep
            // the old centre; the next line then overrides that with the fitted position.
            Zoom = scale;
            Hcsj().ScrollLocation = location;
            UcUp(true);
        }

        /// <summary>
        /// Fits by width only: 770 available for content 1540 gives zoom 0.5. CenterView(false)
        /// then positions the page, and a given yVal replaces only the vertical scroll afterwards.
        /// </summary>
        public void ZoomToFit(double contentWidth, double? yVal = null)
        {
            RectD availableSpace = ncTE() + new RectD(15d, 15d, -30d, -30d);
            double scaledZoom = ClampZoom(availableSpace.Width / contentWidth);
            Zoom = scaledZoom;
            CenterView(false);
            if (!yVal.HasValue)
                return;
            Quaratia.UI.Controls.ControlHost scroller = Hcsj();
            PointD scrollLocation = Hcsj().ScrollLocation;
            scroller.ScrollLocation = new PointD(scrollLocation.X, yVal.Value);
        }

        /// <summary>
        /// With toSelection, scrolls so the zoomed selection outline sits where Center puts it in
        /// the client area; an empty selection leaves the scroll unchanged.
        /// </summary>
        public void CenterView(bool toSelection = false)
        {
            if (toSelection)
            {
                if (mcHA() == 0)
                    return;
                RectD selectionBounds = global::eIpl.DiagramObjectExtensions.OutlineBounds(Selection) * Zoom;
                RectD client = ncTE();
                RectD selectionCenter = eAZd.PAZt.Center(selectionBounds, client.mA4m());
                Hcsj().ScrollLocation = new PointD(selectionBounds.X - selectionCenter.X, selectionBounds.Y - selectionCenter.Y);
                return;
            }
            SizeD diagramSize = lyUF.QyUL.jyU9(Diagram).Size;
            var adaptiveView = Client.hLn7().CurrentAdaptiveView;
            if (adaptiveView != null && lyUF.QyUL.jyU9(Diagram).syAx())
            {
                diagramSize.Width = adaptiveView.Width;
                diagramSize.Height = adaptiveView.Height;
            }
            // A zero-width page resets the scroll to PointD.HA5T instead of centring.
            if (diagramSize.Width == 0d)
            {
                Hcsj().ScrollLocation = PointD.HA5T;
                return;
            }
            RectD diagramBounds = diagramSize.ToRect() * Zoom;
            RectD clientBounds = ncTE();
            // The centring area is the client rectangle from mA4m with its top moved down by 15
            // and its height reduced by 15.
            RectD diagramArea = clientBounds.mA4m() + new RectD(0d, 15d, 0d, -15d);
            diagramBounds = eAZd.PAZt.Center(diagramBounds, diagramArea);
            // Clamping X at 0 keeps a page wider than the client at scroll x 0 instead of a
            // negative centred offset.
            diagramBounds.X = Math.Max(0d, diagramBounds.X);
            Quaratia.UI.Controls.ControlHost scroller = Hcsj();
            double x = -diagramBounds.X;
            int y;
            // Only the horizontal centring is used; the vertical scroll is -15 for any page with
            // height and 0 otherwise.
            if (diagramBounds.Height != 0d)
                y = -15;
            else
                y = 0;
            scroller.ScrollLocation = new PointD(x, y);
        }

        /// <summary>
        /// Records the centre of the visible rectangle before zooming to 1, then re-reads the
        /// visible size; centre (500,400) with a new 800x600 view scrolls to (100,100).
        /// </summary>
        private void ResetZoom()
        {
            RectD visibleBounds = ycT3();
            PointD center = visibleBounds.Center;
            Zoom = 1d;
            visibleBounds = ycT3();
            SizeD visibleSize = visibleBounds.Size;
            ScrollLocation = center - visibleSize.ToPoint() / 2d;
        }

        public double Zoom
        {
            // Reads the zoom from the diagram, or 1 when there is none.
            get
            {
                var diagram = Diagram;
                if (diagram == null)
                    return 1d;
                return diagram.gIR3();
            }
            set
            {
                // While ocB4 is set, every assignment is ignored, including the update of qcBJ.
                if (ocB4)
                    return;
                // Changes below 1e-05 count as no change; then only the render caches are reset,
                // and only if the value differs from the last stored qcBJ.
                if (!global::Utilities.Numerics.NumericExtensions.IsNear(Zoom, value, 1e-05))
                {
                    // The centre is captured before zooming so the same diagram point stays
                    // centred afterwards.
                    RectD visibleBounds = ycT3();
                    PointD center = visibleBounds.Center;
                    WcLV(true);
                    if (Diagram != null)
                        ((oyUQ.gyUo)Diagram.PFrl()).Diagram.PIRG(value);
                    ApplyZoom();
                    visibleBounds = ycT3();
                    SizeD visibleSize = visibleBounds.Size;
                    ScrollLocation = center - visibleSize.ToPoint() / 2d;
                    // Caches are cleared and LcOm raised only after the scroll position is
                    // restored.
                    ResetRenderCaches();
                    LcOm(EventArgs.Empty);
                }
                else if (!global::Utilities.Numerics.NumericExtensions.IsNear(qcBJ, value, 1e-05))
                {
                    ResetRenderCaches();
                }
                // qcBJ records every accepted assignment, whether or not the zoom itself changed.
                qcBJ = value;
            }
        }

        /// <summary>
        /// Both fit methods pass their ratio through here with bounds 0.1 and 10; the Zoom setter
        /// itself accepts any value.
        /// </summary>
        private double ClampZoom(double scale)
        {
            return global::Utilities.Numerics.NumericExtensions.Clamp(scale, 0.1, 10d);
        }

        /// <summary>
        /// Scales the scroll host origin, its content size lciS and the HciR extent by the current
        /// zoom.
        /// </summary>
        private void ApplyZoom()
        {
            double zoom = Zoom;
            Hcsj().aOYN(CanvasOrigin * zoom);
            Hcsj().ContentSize = lciS * zoom;
            SizeD size = CanvasExtent;
            HciR.JO9W(size.SizeMove(CanvasOrigin) * zoom);
            // The ratio is read from RciD before WcaJ(zoom) updates it, so the ruler range KcB8 is
            // rescaled relative to the ruler's previous factor; a previous factor of 1 and a zoom
            // of 2 double it.
            double ratio = zoom / RciD.Lca8();
            RciD.WcaJ(zoom);
            fciC.WcaJ(zoom);
            UpdateRulerRange(KcB8 * ratio);
        }
        #endregion Zoom

        #region Scrolling
        /// <summary>
        /// A zero origin scrolls to PointD.HA5T. Otherwise the scroll goes to the negated origin
        /// minus an offset: origin (200,100) with the fixed (10,30) gives (-210,-130).
        /// </summary>
        public void ResetScroll()
        {
            PointD origin = bcjC();
            if (origin.IsZero)
            {
                ScrollLocation = PointD.HA5T;
                return;
            }
            PointD location = -bcjC();
            PointD offset;
            // The fixed (10,30) offset applies when TcbS() is false; otherwise the offset comes
            // from Bcso().gc7Q().
            if (!TcbS())
                offset = new PointD(10d, 30d);
            else
                offset = Bcso().gc7Q();
            ScrollLocation = location - offset;
        }

        private void SyncRulerOffsets()
        {
            // Both rulers get the scroll location multiplied by the zoom, so they stay aligned
            // with the zoomed canvas.
            PointD location = ScrollLocation * Zoom;
            RciD.Qcao(location);
            fciC.Qcao(location);
        }

        /// <summary>
        /// Uses the given range or GetRulerRange, with negative width or height raised to 0.
        /// </summary>
        private void UpdateRulerRange(RectD? range = null)
        {
            RectD value;
            if (!range.HasValue)
                value = GetRulerRange();
            else
                value = range.Value;
            RectD bounds = value;
            if (bounds.Width < 0d)
                bounds.Width = 0d;
            if (bounds.Height < 0d)
                bounds.Height = 0d;
            // The rulers refresh only when the range changed and PA4f() fails for the old or the
            // new range. They redraw fully through COF6 when xA4n() holds for either range, and
            // otherwise through NLku.
            if (KcB8 != bounds)
            {
                if (!KcB8.PA4f() || !bounds.PA4f())
                {
                    bool fullRefresh;
                    if (!bounds.xA4n())
                        fullRefresh = KcB8.xA4n();
                    else
                        fullRefresh = true;
                    KcB8 = bounds;
                    if (fullRefresh)
                    {
                        RciD.COF6(false, false);
                        fciC.COF6(false, false);
                    }
                    else
                    {
                        RciD.NLku();
                        fciC.NLku();
                    }
                }
            }
            // Offsets are synced on every call, even when the range is unchanged.
            SyncRulerOffsets();
        }

        /// <summary>
        /// A selected DynamicPanel other than Ucjn() sets the range; failing that, hcUX is used
        /// when jcjX() is non-null, otherwise RectD.NaN.
        /// </summary>
        private RectD GetRulerRange()
        {
            Quaratia.DocumentModel.Objects.DynamicPanel panel;
            if (Sequence.EV7h<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection, out panel) && panel != Ucjn())
                return jcUZ(panel, false);
            if (jcjX() != null)
                return hcUX(false);
            return RectD.NaN;
        }

        /// <summary>
        /// Skipped while rcB2 is set. Both buffers are disposed and nulled, then UcUp(true) is
        /// called.
        /// </summary>
        private void ResetRenderCaches()
        {
            if (rcB2)
                return;
            ocUN();
            ocUI();
            var backBuffer = BciQ;
            if (backBuffer != null)
                backBuffer.Dispose();
            BciQ = null;
            var overlayBuffer = jcif;
            if (overlayBuffer != null)
                overlayBuffer.Dispose();
            jcif = null;
            UcUp(true);
        }
        #endregion Scrolling

        #region Diagram Changed

        public bool IsEditorActive
        {
            get
            {
                return Bcum.mcud.mcuo(CurrentEditor);
            }
        }

        public event EventHandler EditorChanged
        {
            add
            {
                dcBz.Add(value, true);
            }
            remove
            {
                dcBz.Remove(value);
            }
        }

        internal void OnEditorChanged()
        {
            dcBz.Raise(this, EventArgs.Empty);
        }

        public PageEditor CurrentEditor
        {
            get
            {
                return EcYx;
            }
            private set
            {
                EcYx = value;
            }
        }

        #endregion Diagram Changed

        #region Select
        /// <summary>
        /// Returns a scope built by QVS4 over dcFe; SetEditor skips Focus while TcYr is set.
        /// </summary>
        public IDisposable SuppressFocus()
        {
            return Scope.QVS4(new bVak.tVal<bool>(dcFe), TcYr);
        }

        /// <summary>
        /// SetEditor opens this scope around its own work and returns at once while scYg is set, so
        /// a nested SetEditor call during a switch is ignored.
        /// </summary>
        public IDisposable SuppressEditorSwitch()
        {
            return Scope.QVS4(new bVak.tVal<bool>(VcF0), scYg);
        }

        /// <summary>
        /// Assigning the editor that is already current does nothing. Otherwise the outgoing editor
        /// gets mLa7 before the swap, and the new one remembers its predecessor through WLkH when
        /// rememberPrevious is set.
        /// </summary>
        public void SetEditor(PageEditor editor, bool rememberPrevious = true, bool invalidate = false)
        {
            if (scYg)
                return;
            IDisposable switchScope = SuppressEditorSwitch();
            try
            {
                if (!ReferenceEquals(CurrentEditor, editor))
                {
                    if (invalidate)
                        WcLV(true);
                    RcLI();
                    if (CurrentEditor != null)
                    {
                        CurrentEditor.mLa7(this, editor);
                        // When the outgoing editor's QLaK() holds, dcjs gets PointD.HA5T and pcYQ
                        // is set to it.
                        if (CurrentEditor.QLaK())
                        {
                            PointD origin = PointD.HA5T;
                            dcjs(origin);
                            pcYQ = origin;
                        }
                    }
                    if (rememberPrevious)
                        editor.WLkH(CurrentEditor);
                    CurrentEditor = editor;
                    CurrentEditor.FL0X(this);
                    wcOl(true);
                    // bcYu is reset to double.MinValue, then every Eci8 listener is told through
                    // vLkt before EditorChanged fires.
                    bcYu = double.MinValue;
                    foreach (xcSS.tcSZ listener in Eci8)
                        listener.vLkt();
                    OnEditorChanged();
                    if (!TcYr)
                        Focus();
                }
            }
            finally
            {
                // The finally block releases the switch scope even when a hook throws, so later
                // switches are not blocked.
                if (switchScope != null)
                    switchScope.Dispose();
            }
        }

        internal Scope BeginSuspendScope()
        {
            return Scope.QVS4(new bVak.tVal<bool>(jcFW), false);
        }
        #endregion Select

        #region Hack and shortcuts to other components
        /// <summary>
        /// Passes rememberPrevious as false so that going back is not itself recorded as a
        /// predecessor.
        /// </summary>
        public void ReturnToPreviousEditor()
        {
            SetEditor(CurrentEditor.ScKT(), false, false);
        }

        /// <summary>
        /// Takes the first rcAT(false) object that passes sh.eyr.fbr; with none, nothing changes.
        /// Otherwise HcM2 is called and the object is handed to LcK5 before switching to it.
        /// </summary>
        public void OpenFirstMatchingObject()
        {
            IEnumerable<ModelObject> objects = rcAT(false);
            ModelObject target = Sequence.vV7G<ModelObject>(objects, new pVaY.jVai<ModelObject>(sh.eyr.fbr));
            if (target == null)
                return;
            HcM2(target, false, true);
            Editors.LcK5.WcKd = target;
            SetEditor(Editors.LcK5, true, false);
        }

        /// <summary>
        /// With a null argument, looks up the first VectorShape from ccHV() that passes sh.eyr.fbs
        /// and writes it back through the ref. Returns true when no shape is found, otherwise
        /// false.
        /// </summary>
        public bool ActivateVectorShape(ref Quaratia.DocumentModel.Objects.VectorShape vectorShape)
        {
            if (vectorShape == null)
            {
                IEnumerable<Quaratia.DocumentModel.Objects.VectorShape> vectorShapes = Sequence.qVk1<Quaratia.DocumentModel.Objects.VectorShape>(ccHV());
                vectorShape = Sequence.vV7G<Quaratia.DocumentModel.Objects.VectorShape>(vectorShapes, new pVaY.jVai<Quaratia.DocumentModel.Objects.VectorShape>(sh.eyr.fbs));
            }
            if (vectorShape == null)
                return true;
            // fcM5 is called only when more than one item is selected, with the selection and the
            // shape combined through QVkB.
            if (Selection.Count > 1)
                fcM5(Sequence.QVkB<ModelObject>(Selection, new ModelObject[] { vectorShape }), false);
            return false;
        }

        public void ExitStateEditor()
        {
            bool isStateEditor = ReferenceEquals(CurrentEditor, Editors.OcKP);
            bool hasPrevious = CurrentEditor.ScKT() != null;
            // The non-short-circuit & evaluates both tests. The method returns only to a previous
            // editor from OcKP.
            if (!(isStateEditor & hasPrevious))
                return;
            ReturnToPreviousEditor();
        }

        public void ApplyToObjectsWithProperty(Operation op, Quaratia.Constants.PName pn)
        {
            var propertyFilter = new sv();
            propertyFilter.propName = pn;
            // Filters rcAT(false) through the sv closure holding the property name; an empty
            // result skips TcEL.
            List<ModelObject> targets = Sequence.lVD1<ModelObject>(Sequence.CVkx<ModelObject>(rcAT(false), new LVaf.gVah<ModelObject, bool>(propertyFilter.fer)));
            if (!Sequence.yV7Q<ModelObject>(targets))
                return;
            Editors.OcKP.TcEL(targets, op);
        }

        public EditorSet Editors
        {
            get
            {
                return RcYc;
            }
            set
            {
                RcYc = value;
            }
        }

        public bool EditImages(IEnumerable<ModelObject> source, bool isBackground = false)
        {
            // Flattens layered source objects and keeps only ImageBox items.
            List<Quaratia.DocumentModel.Objects.ImageBox> images = Sequence.lVD1<Quaratia.DocumentModel.Objects.ImageBox>(Sequence.qVk1<Quaratia.DocumentModel.Objects.ImageBox>(eIpl.DiagramObjectExtensions.FlattenLayers(source, true)));
            if (!Sequence.yV7Q<Quaratia.DocumentModel.Objects.ImageBox>(images))
                return false;
            // Background and foreground editing each need their own check from Client.qLnu() to
            // pass VMvM(); failing it returns false without switching.
            if (isBackground && !Client.qLnu().NMld().VMvM())
                return false;
            if (!isBackground && !Client.qLnu().WMlE().VMvM())
                return false;
            // UcK6 gets the images and the background flag before it becomes current, and true
            // reports that the switch happened.
            Editors.UcK6.XcZX(images);
            Editors.UcK6.BcZu(isBackground);
            SetEditor(Editors.UcK6, true, false);
            return true;
        }
        #endregion Hack and shortcuts to other components
    }
}
