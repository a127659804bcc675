/*
 * Hosts a control inside a view set through GqHF and translates between control units and view
 * pixels using the factor from Fqiv.nqif.Scale. Attached text-input elements are recorded, and
 * each element's content is kept in step with its layout. That content is either a frame handed to
 * the view or an overlay registered with the view's root. Per-view overlays created by Render can
 * be invalidated by key. The class also starts native drag-and-drop through ole32, passing itself
 * as the drop source. Most members dereference the view without a null check, so GqHF must be
 * called before they are used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using static Quaratia.Win32Wrapper.User32;

namespace QqHV
{
    public class BqHc : Quaratia.UI.Controls.ControlHost, sLGA.ILGO, IDisposable
    {
        /// <summary>
        /// Set by BeginUpdate and cleared by EndDrag, so a nested BeginUpdate call gets null
        /// instead of a second disposable.
        /// </summary>
        private bool _isDragging;

        private lqHN.yqHg _view;

        /// <summary>
        /// One overlay per key, filled by Render; rendering the same key twice throws from
        /// Dictionary.Add.
        /// </summary>
        private Dictionary<global::Views.ZoomableView, Aqjg.nqjr> _overlays;

        private bool _flag;

        private YqMn.bqMv _root;

        /// <summary>
        /// Elements recorded by AttachTextInput; fqHU re-lays out each of them.
        /// </summary>
        private List<MU4H.IU49> _elements;

        [DllImport("ole32.dll", EntryPoint = "DoDragDrop")]
        private static extern int DoDragDrop(System.Runtime.InteropServices.ComTypes.IDataObject dataObject, sLGA.ILGO dropSource, int allowedEffects, int[] effect);

        public lqHN.yqHg rqHL() {
            return _view;
        }

        public void GqHF(lqHN.yqHg view) {
            _view = view;
        }

        public BqHc() {
            dLvA.DLvO.MTTr();
            _overlays = new Dictionary<global::Views.ZoomableView, Aqjg.nqjr>();
            _elements = new List<MU4H.IU49>();
        }

        /// <summary>
        /// Each overlay gets VqjO before the view itself is disposed, if a view is set.
        /// </summary>
        public void Dispose() {
            foreach (Aqjg.nqjr overlay in _overlays.Values)
                overlay.VqjO();

            rqHL()?.Dispose();
        }

        public override global::Geometry.Size2D ViewportSize { get {
            lqHN.yqHg view = rqHL();
            global::Geometry.Size2D size = view != null ? view.Rect.Size : global::Geometry.Size2D.Zero;
            // For example, an 800x600 pixel view at scale 2 gives a 400x300 viewport; with no view
            // it is zero.
            return size / (double)Fqiv.nqif.Scale(rqHL());
        } }

        public override global::Geometry.Size2D Size { get {
            // Unlike ViewportSize this is in view pixels and throws if no view is set.
            return rqHL().Rect.Size;
        } }

        public override global::Quaratia.Geometry.Vector2D MousePosition { get {
            dLmz.oLmp cursor;
            hLHR.dLHC.VLjQ(out cursor);
            return global::Quaratia.Platform.Tools.WindowsHelper.ToPointD(cursor);
        } }

        public override bool HasFocus {
            get { return _flag; }
            set { _flag = value; }
        }

        private YqMn.bqMv GetRoot() {
            return _root;
        }

        private void SetRoot(YqMn.bqMv root) {
            _root = root;
        }

        /// <summary>
        /// The element is recorded whatever its content is. Overlay content is registered with the
        /// view's root and positioned at once, while frame content is handed to the view. Any other
        /// content is only tracked.
        /// </summary>
        public override void AttachTextInput(MU4H.IU49 element) {
            _elements.Add(element);
            object content = element.vU4o().HLzF();
            if (content is MqYG.cqY3 overlay) {
                SetRoot(rqHL().Root);
                GetRoot().kLVN(overlay, null);
                UpdateTextInput(element);
                return;
            }
            hqiW.yqi0 frame;
            if ((frame = content as hqiW.yqi0) != null)
                rqHL().uFVZ(frame);
        }

        public override xAkU.PAk1 CreateGraphics(LineHeightOptions lineHeight) {
            return rqHL().fFVe(lineHeight);
        }

        public override void HideToolTip() {
        }

        /// <summary>
        /// The update flag is cleared before entering the blocking native call, and the one-element
        /// array receives the resulting effect.
        /// </summary>
        public override AxDragDropEffects DoDragDrop(G1Ch.m1Cm data, AxDragDropEffects allowedEffects) {
            EndDrag();
            int[] effect = new int[1];
            DoDragDrop((System.Runtime.InteropServices.ComTypes.IDataObject)data.J1CC().NativeObject, this, (int)allowedEffects, effect);
            return allowedEffects;
        }

        public override void Refresh() {
            rqHL()?.Root?.Window?.RqOH();
        }

        public override global::Quaratia.Geometry.Vector2D PointToClient(global::Quaratia.Geometry.Vector2D point) {
            // The view maps the point into its pixel space, and dividing by the scale brings it
            // back to control units; without a view the point passes through unchanged.
            if (rqHL() != null)
                return rqHL().hFVk(point) / (double)Fqiv.nqif.Scale(rqHL());
            return point;
        }

        public override global::Quaratia.Geometry.Vector2D PointToScreen(global::Quaratia.Geometry.Vector2D point) {
            // This is the inverse of PointToClient, so the scale is applied before the view maps
            // the point.
            if (rqHL() != null)
                return rqHL().jFVa(point * (double)Fqiv.nqif.Scale(rqHL()));
            return point;
        }

        public override void Invalidate(global::Geometry.Rect rect) {
            lqHN.yqHg view = rqHL();
            // The rectangle is converted from control units to view pixels before the view's jFV4
            // result is invalidated.
            if (view != null)
                view.jFV4().dqjs(rect * (double)Fqiv.nqif.Scale(rqHL()));
        }

        public override void Render(global::Views.ZoomableView key) {
            Aqjg.nqjr overlay = new Aqjg.nqjr(rqHL(), key);
            rqHL().tFV0(overlay);
            _overlays.Add(key, overlay);
        }

        /// <summary>
        /// The rectangle is scaled to pixels and shifted by the view's scroll offset wFVK; unknown
        /// keys are ignored.
        /// </summary>
        public override void Invalidate(global::Views.ZoomableView key, global::Geometry.Rect? rect = null) {
            if (_overlays.ContainsKey(key))
                _overlays[key].dqjs(rect * (double)Fqiv.nqif.Scale(rqHL()) - rqHL().wFVK());
        }

        /// <summary>
        /// This mirrors AttachTextInput: overlays are removed from the root stored when an overlay
        /// was attached, and frames are handed back to the view through ALWB.
        /// </summary>
        public override void DetachTextInput(MU4H.IU49 element) {
            object content = element.vU4o().HLzF();
            _elements.Remove(element);
            MqYG.cqY3 overlay;
            if ((overlay = content as MqYG.cqY3) != null) {
                GetRoot().lLVc(overlay);
            } else {
                hqiW.yqi0 frame;
                if ((frame = content as hqiW.yqi0) != null)
                    rqHL().ALWB(frame);
            }
        }

        public override void ShowToolTip(XOFN.YOFg source, global::Quaratia.Geometry.Vector2D location, string text) {
            global::Quaratia.Geometry.Vector2D point = source.uOFt(location);
            YqMn.bqMv root = rqHL().Root;
            if (root != null)
                root.Window.TqO9(point, text);
        }

        public override IDisposable BeginUpdate() {
            // Only the outermost call takes effect, and disposing the returned object runs EndDrag
            // to allow the next one.
            if (!_isDragging) {
                EndDrag();
                _isDragging = true;
                return new YVS5.dVSP(new rVaK.dVau(EndDrag), null);
            }
            return null;
        }

        private void EndDrag() {
            _isDragging = false;
        }

        /// <summary>
        /// Depth-first, so child hosts are refreshed before the frame's own host.
        /// </summary>
        private void RefreshHosts(hqiW.yqi0 frame) {
            foreach (hqiW.yqi0 child in frame.Children)
                RefreshHosts(child);

            frame.Host?.fqHU();
        }

        public void fqHU() {
            foreach (MU4H.IU49 element in _elements)
                UpdateTextInput(element);

        }

        /// <summary>
        /// Starts from the view's rectangle and intersects it with each ancestor's along the pL6W
        /// chain, so an overlay is clipped to the area actually visible through all parents.
        /// </summary>
        private global::Geometry.Rect GetClipRect() {
            global::Geometry.Rect result = Fqiv.nqif.Dqie(rqHL());
            lqHN.yqHg view = rqHL();
            while (view.pL6W() != null) {
                result = result.Intersection(Fqiv.nqif.Dqie(view.pL6W()));
                view = view.pL6W();
            }
            return result;
        }

        /// <summary>
        /// Location and size are computed in pixels; for example, an element at (10,20) with scale
        /// 1.5 lands at (15,30). A negative height is clamped to zero.
        /// </summary>
        public override void UpdateTextInput(MU4H.IU49 element) {
            if (element.vU4o() == null)
                return;
            object content = element.vU4o().HLzF();
            float scale = Fqiv.nqif.Scale(rqHL());
            global::Quaratia.Geometry.Vector2D location = element.gOF3(element.YU4e(), true) * (double)scale;
            global::Geometry.Size2D size = (element.Size + element.IU4W()) * (double)scale;
            size = new global::Geometry.Size2D(size.Width, Math.Max(size.Height, 0.0));
            hqiW.yqi0 frame = content as hqiW.yqi0;
            if (frame != null) {
                frame.Rect = (global::Geometry.Rect)(location, size);
                frame.Visible = element.Visible;
                // Resizing a frame can move nested hosts, so each host in its subtree re-lays out
                // its own elements.
                RefreshHosts(frame);
                return;
            }
            MqYG.cqY3 overlay = content as MqYG.cqY3;
            if (overlay != null) {
                overlay.cqGU(GetClipRect());
                // Overlays sit outside the view's own coordinates, so the offset from mqin is
                // added to the scaled location.
                overlay.sqGM(location + Fqiv.nqif.mqin(rqHL()));
                overlay.qqGF(size);
                overlay.Visible = element.Visible;
            }
        }

        protected override void CaptureMouse() {
            rqHL().gFIx();
        }

        protected override bool FocusHost()
        {
            // When GlobalFlag is false the root window is first given WinForms focus, and then the
            // view itself is focused.
            if (!Quaratia.UI.Controls.ControlHost.GlobalFlag)
            {
                YqMn.bqMv root = rqHL().Root;
                if (root != null)
                {
                    ((System.Windows.Forms.Control)root.Window).Focus();
                }
            }

            rqHL().rFVp();
            Quaratia.UI.Controls.ControlHost.FocusedHost = this;
            return true;
        }

        protected override void ReleaseMouse() {
            rqHL().RFV8();
        }

        /// <summary>
        /// Works in a space shifted by offset, clamps to the viewport, then shifts back. For
        /// example, rect (-5,10,50,20) with zero offset and bounds 40x300 gives left 0, top 10,
        /// right min(40,50)=40 and bottom 30, so the result is (0,10,40,20).
        /// </summary>
        private global::Geometry.Rect ClipToBounds(global::Geometry.Rect rect, global::Geometry.Size2D offset) {
            global::Geometry.Size2D bounds = ViewportSize;
            global::Geometry.Rect shifted = new global::Geometry.Rect(rect.X + offset.Width, rect.Y + offset.Height, rect.Width, rect.Height);
            double left = Math.Max(0.0, shifted.X);
            double top = Math.Max(0.0, shifted.Y);
            double right = Math.Min(bounds.Width, left + shifted.Width);
            double bottom = Math.Min(bounds.Height, top + shifted.Height);
            double x = left - offset.Width;
            double y = top - offset.Height;
            return new global::Geometry.Rect(x, y, right - left, bottom - top);
        }

        public override global::Quaratia.Geometry.Vector2D ScrollLocation {
            get {
                return rqHL().wFVK() / (double)Fqiv.nqif.Scale(rqHL());
            }
            set {
                ScrollTo(value);
            }
        }

        /// <summary>
        /// Snaps a location to whole pixels; for example, 10.3 at scale 2 becomes 20.6, rounds to
        /// 21 and returns 10.5.
        /// </summary>
        protected override global::Quaratia.Geometry.Vector2D AdjustScrollLocation(global::Quaratia.Geometry.Vector2D point) {
            float scale = Fqiv.nqif.Scale(rqHL());
            global::Quaratia.Geometry.Vector2D scaled = point * (double)scale;
            return scaled.Round(0, MidpointRounding.AwayFromZero) / (double)scale;
        }

        /// <summary>
        /// The delta is from minus to, so moving to a larger location scrolls the content by a
        /// negative pixel amount, rounded to whole pixels.
        /// </summary>
        protected override void ApplyScroll(global::Quaratia.Geometry.Vector2D from, global::Quaratia.Geometry.Vector2D to) {
            global::Quaratia.Geometry.Vector2D delta = (from - to) * (double)Fqiv.nqif.Scale(rqHL());
            global::Quaratia.Geometry.Vector2D rounded = delta.Round(0, MidpointRounding.AwayFromZero);
            rqHL().dFVS(rounded.X, rounded.Y, true);
        }

        /// <summary>
        /// A nonzero escape flag returns one code. A held left or right button returns 0, and the
        /// middle button alone also returns 0. With none of these buttons held, a second code is
        /// returned.
        /// </summary>
        public uint DFIr(int escapePressed, [In] [MarshalAs(UnmanagedType.U4)] int keyState) {
            MouseInputKeyStateFlags keys = (MouseInputKeyStateFlags)keyState;
            if (escapePressed != 0)
                return 262401u;
            if (global::Quaratia.Platform.Tools.WindowsHelper.MK_LBUTTON(keys) || global::Quaratia.Platform.Tools.WindowsHelper.MK_RBUTTON(keys))
                return 0u;
            if (!global::Quaratia.Platform.Tools.WindowsHelper.MK_MBUTTON(keys))
                return 262400u;
            return 0u;
        }

        /// <summary>
        /// Returns 0 for every effect.
        /// </summary>
        public uint hFIg([In] [MarshalAs(UnmanagedType.U4)] int effect) {
            return 0u;
        }

        public void YqHM() {
        }

        public void WqHq() {
        }
    }
}
