/*
 * Tracks the popups that are open and the implementation objects that show them, and keeps the two
 * in step through events. Open builds an implementation through the abstract CreateImplementation
 * and records it in two-way maps keyed by popup and by host. It then subscribes to popup and
 * implementation events. Those handlers refresh, move, drag or close the implementation, and
 * CloseImplementation undoes the subscriptions and map entries made by Open. The class also opens
 * URLs in a chosen browser, re-encodes PNG images to an 8-bit palette, and tracks whether content
 * has been applied.
 */
using System;
using System.Diagnostics;
using System.IO;
using ControlImplementation.Popups;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Processing.Processors.Quantization;

namespace ControlImplementation
{
    /// <summary>
    /// Provides control logic functionality. Lifetime of implementations should correspond to underlying models, not UI.
    /// </summary>
    abstract public class ImplBase
    {
        /// <summary>
        /// Two-way map between each open popup and its implementation, so a popup can be found from
        /// its implementation and the reverse. Every handler looks the popup up here, so an entry
        /// must exist before handlers can fire.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<JU8a.Popup, GUT5.uUTP> popupImplementations;
        /// <summary>
        /// Holds only popups opened with a host. CloseImplementation removes entries by value, so a
        /// host entry goes when its implementation closes.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<Quaratia.UI.Controls.ControlHost, GUT5.uUTP> hostImplementations;
        /// <summary>
        /// One drag anchor shared by all popups. NaN means no drag is in progress.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D dragStartLocation;
        /// <summary>
        /// Set by SetContent after ApplyContent returns, so ApplyContent can tell a first or reset
        /// application from a repeat.
        /// </summary>
        protected bool isContentApplied;

        protected abstract GUT5.uUTP CreateImplementation(JU8a.Popup popup, global::Quaratia.Geometry.Vector2D location);
        protected abstract void OnOpened(GUT5.uUTP implementation);
        protected abstract void RefreshImplementation(GUT5.uUTP implementation);
        protected abstract void RefreshImplementationExtra(GUT5.uUTP implementation);
        abstract public void ApplyContent(BMwZ.mMwX content);
        public abstract Stream ConvertImage(Stream stream, Quaratia.Platform.AxImageFormat sourceFormat, global::Geometry.Size2D size, Quaratia.Platform.AxImageFormat targetFormat);

        public XOFN.YOFg GetOwner(Quaratia.UI.Controls.ControlHost host)
        {
            if (!hostImplementations.ContainsKey(host)) {
                return null;
            }

            // Follows host to implementation, then through the reverse lookup to the popup, and
            // returns that popup's Host.
            return popupImplementations.GetKeyFromValue(hostImplementations[host]).Host;
        }

        public void Open(JU8a.Popup popup, global::Quaratia.Geometry.Vector2D location, Quaratia.UI.Controls.ControlHost host = null)
        {
            var existing = popupImplementations[popup];

            // Reopening a popup that already has an implementation logs the popup title, the time
            // and a stack trace. It then closes the old implementation, wrapped in GUJV(true) and
            // GUJV(false), before a new one is built.
            if (existing != null) {
                global::Logging.Logger.zVzF(string.Concat(
                    lLQ0.ELQe.ULf1(393710),
                    popup.Title ?? lLQ0.ELQe.ULf1(30002),
                    lLQ0.ELQe.ULf1(12774),
                    DateTime.Now.ToString(),
                    lLQ0.ELQe.ULf1(227446),
                    Environment.TickCount.ToString(),
                    Environment.NewLine,
                    Environment.StackTrace));
                popup.GUJV(true);
                CloseImplementation(existing);
                popup.GUJV(false);
            }

            var implementation = CreateImplementation(popup, location);

            // The adapter gets the host's View, or null when no host is passed.
            implementation.WindowlessControlHost.View = new PopupHostAdapter(popup, host?.View);

            if (host != null) {
                hostImplementations[host] = implementation;
            }

            // This runs before the popup is stored in the map, so the loop checks only other open
            // popups. It raises OnCommitted on the first one whose Content passes popup.Host.COFm,
            // then stops.
            if (popup.Host != null) {
                foreach (var other in popupImplementations.Keys) {
                    if (popup.Host.COFm(other.Content)) {
                        other.OnCommitted(new B148.r144(popup.Content));
                        break;
                    }
                }
            }

            popup.QUJg(string.Concat(
                DateTime.Now.ToString(),
                lLQ0.ELQe.ULf1(227446),
                Environment.TickCount.ToString(),
                Environment.NewLine,
                Environment.StackTrace));

            // The map entry is written before the handlers below are attached, because each
            // handler looks the popup up in this map.
            popupImplementations[popup] = implementation;

            popup.VisibleChanged += new EventHandler(OnPopupClosing);
            popup.jU2l(new EventHandler(OnPopupChanged));
            popup.rU2W(new EventHandler(OnCloseOnOuterClickChanged));
            popup.Committed += new EventHandler<B148.r144>(OnPopupWindowAdded);
            popup.PositionChanged += new EventHandler(OnPopupLocationChanged);
            implementation.VisibleChanged += OnImplementationVisibleChanged;

            // Drag handlers are attached only when rUpE is true. For other popups the drag logic
            // never runs.
            if (popup.rUpE) {
                popup.iU27(new EventHandler<q1JU.P1J1>(OnPopupMouseMove));
                popup.ContentLeftMouseDown += new EventHandler<q1JU.P1J1>(OnPopupMouseDown);
            }

            OnOpened(implementation);

            // Opening finishes without animation when PU2A returns null.
            var animation = popup.PU2A();
            if (animation == null) {
                return;
            }
            animation.Start();
        }

        private void OnPopupMouseDown(object sender, q1JU.P1J1 args)
        {
            dragStartLocation = args.Location;
        }

        private void OnPopupMouseMove(object sender, q1JU.P1J1 args)
        {
            // Releasing the left button clears the anchor, so a new drag needs a fresh mouse down.
            if (!global::Quaratia.Platform.PlatformEnumExtensions.Left(args.J1JM())) {
                dragStartLocation = global::Quaratia.Geometry.Vector2D.NaN;
                return;
            }

            if (dragStartLocation.IsNaN) {
                return;
            }

            // Small movements are ignored until CASy, applied to the anchor and the current point,
            // reaches 4. The anchor is not cleared after DragPopup, so every later move with the
            // button held calls DragPopup again.
            if (eAZd.PAZt.CASy(dragStartLocation, args.Location) < 4d) {
                return;
            }

            var popup = (JU8a.Popup)sender;
            var implementation = popupImplementations.ContainsKey(popup) ? popupImplementations[popup] : null;

            if (implementation != null) {
                implementation.DragPopup();
            }
        }

        public global::Quaratia.Geometry.Vector2D GetLocation(JU8a.Popup popup)
        {
            var implementation = popupImplementations[popup];

            // A popup with no implementation reports Zero rather than failing.
            if (implementation == null) {
                return global::Quaratia.Geometry.Vector2D.Zero;
            }

            return implementation.AxLocation;
        }

        private void OnPopupLocationChanged(object sender, EventArgs args)
        {
            var popup = (JU8a.Popup)sender;
            var implementation = popupImplementations.ContainsKey(popup) ? popupImplementations[popup] : null;

            if (implementation != null) {
                // Copies the popup's Position into the implementation's AxLocation, so moving the
                // popup moves what it is shown on.
                implementation.AxLocation = popup.Position;
            }
        }

        public void Close(Quaratia.UI.Controls.ControlHost host)
        {
            if (hostImplementations.ContainsKey(host)) {
                CloseImplementation(hostImplementations[host]);
            }
        }

        private void CloseImplementation(GUT5.uUTP implementation)
        {
            // OnImplementationVisibleChanged is detached before Visible is set to false and
            // ClosePopup runs. If hiding raises VisibleChanged, this stops it from calling this
            // method again on the same implementation.
            implementation.ContainerInfo.CU87(EventArgs.Empty);
            implementation.VisibleChanged -= OnImplementationVisibleChanged;
            implementation.ContainerInfo.EU2e(new EventHandler(OnPopupClosing));
            implementation.ContainerInfo.nU2X(new EventHandler(OnCloseOnOuterClickChanged));
            implementation.ContainerInfo.XU2a(new EventHandler(OnPopupChanged));
            implementation.ContainerInfo.SU2f(new EventHandler<B148.r144>(OnPopupWindowAdded));
            implementation.ContainerInfo.SU2u(new EventHandler(OnPopupLocationChanged));
            implementation.ContainerInfo.Visible = false;
            implementation.ClosePopup();
            // The implementation is removed from both maps last, after its handlers are detached,
            // so later lookups for this popup or host find nothing.
            popupImplementations.Remove(implementation.ContainerInfo);
            hostImplementations.RemoveValue(implementation);
        }

        private void OnPopupChanged(object sender, EventArgs args)
        {
            var popup = (JU8a.Popup)sender;

            RefreshImplementation(popupImplementations[popup]);

            // RefreshImplementation runs on every change. RefreshImplementationExtra also runs
            // only when GUJJ returns true.
            if (popup.GUJJ()) {
                RefreshImplementationExtra(popupImplementations[popup]);
            }
        }

        private void OnPopupClosing(object sender, EventArgs args)
        {
            var popup = (JU8a.Popup)sender;

            if (popupImplementations.ContainsKey(popup)) {
                CloseImplementation(popupImplementations[popup]);
            }
        }

        private void OnImplementationVisibleChanged(object sender, EventArgs args)
        {
            var implementation = (GUT5.uUTP)sender;

            if (!implementation.Visible) {
                CloseImplementation(implementation);
            }
        }

        private void OnCloseOnOuterClickChanged(object sender, EventArgs args)
        {
            var popup = (JU8a.Popup)sender;
            // Copies the popup's IsEnabled into CloseOnOuterMouseClick.
            popupImplementations[popup].CloseOnOuterMouseClick = popup.IsEnabled;
        }

        private void OnPopupWindowAdded(object sender, B148.r144 args)
        {
            popupImplementations[(JU8a.Popup)sender].AddWindow(args.o147());
        }

        public virtual void OpenUrl(string url, Quaratia.Platform.Browser browser)
        {
            if (browser == Quaratia.Platform.Browser.None) {
                return;
            }

            // The map of browser paths comes from vLpj. A browser missing from it is opened as
            // Default through TLpL.
            var browserPaths = B12G.C123.O127().vLpj();

            // Browsers without a known path fall back to the default one.
            if (!browserPaths.ContainsKey(browser)) {
                browser = Quaratia.Platform.Browser.Default;
            }

            if (browser == Quaratia.Platform.Browser.Default) {
                B12G.C123.O127().TLpL(url);
                return;
            }

            // Double quotes are replaced with %22 so the URL cannot end the wrapped argument
            // early; for example a"b becomes a%22b. A null url stays null here.
            var argument = url?.Replace("\"", "%22");
            B12G.C123.O127().HLps(browserPaths[browser], lLQ0.ELQe.ULf1(37130) + argument + lLQ0.ELQe.ULf1(37130));
        }

        /// <summary>
        /// Take the original image reference and re-encode it as an 8-bit palette png.
        /// The optimized reference is returned only when it is smaller than the original.
        /// </summary>
        /// <param name="originalImageRef">original image reference</param>
        /// <returns>optimized image reference</returns>
        protected SOWk.CacheableImageSource OptimizePng(SOWk.CacheableImageSource originalImageRef)
        {
            var state = new OptimizationInfo() { originalImageRef = originalImageRef, sw = null };

            if (DebugTools.DebugSettings.Switch13) {
                state.sw = new Stopwatch();
                state.sw.Start();
            }

            // The stream is rewound before loading, because its position may have been left
            // elsewhere.
            state.originalImageRef.SOXM().Seek(0, SeekOrigin.Begin);

            using (var image = Image.Load(state.originalImageRef.SOXM())) {
                // Convert lossless to lossy with WuQuantizer.
                var output = new MemoryStream();
                // At most 256 colours with Atkinson dithering, written below as an 8-bit palette
                // PNG.
                var quantOptions = new QuantizerOptions() { MaxColors = 256, Dither = KnownDitherings.Atkinson };
                var quantizer = new WuQuantizer(quantOptions);

                var encoder = new PngEncoder() {
                    ColorType = PngColorType.Palette,
                    Quantizer = quantizer,
                    BitDepth = PngBitDepth.Bit8
                };

                image.Save(output, encoder);

                state.optimizedImageRef = new SOWk.CacheableImageSource(output, lLQ0.ELQe.ULf1(2594), null, true);

                // Only in this timing path is the original stream identified for bits per pixel,
                // with its position saved and restored around the call. LogTiming is then queued
                // through gLpN.
                if (DebugTools.DebugSettings.Switch13) {
                    state.sw.Stop();
                    long position = state.originalImageRef.SOXM().Position;
                    state.originalImageRef.SOXM().Seek(0, SeekOrigin.Begin);
                    state.info = Image.Identify(state.originalImageRef.SOXM());
                    state.originalImageRef.SOXM().Seek(position, SeekOrigin.Begin);
                    B12G.C123.O127().gLpN(new rVaK.dVau(state.LogTiming), true);
                }

                // When the result is not smaller, Empty is returned instead of the original. For
                // example, a 10,000-byte original that re-encodes to 12,000 bytes gives Empty, so
                // callers must check for it.
                return state.optimizedImageRef.Length < state.originalImageRef.Length
                    ? state.optimizedImageRef
                    : SOWk.CacheableImageSource.Empty;
            }
        }

        public void SetContent(BMwZ.mMwX content, bool reset = false)
        {
            // With reset, the flag is cleared before ApplyContent runs, so ApplyContent sees the
            // content as not yet applied. The flag is set again afterwards.
            if (reset) {
                isContentApplied = false;
            }

            ApplyContent(content);

            isContentApplied = true;
        }

        public void ResetContent(BMwZ.mMwX content)
        {
            // Unlike SetContent, this leaves the flag false after ApplyContent returns.
            isContentApplied = false;
            ApplyContent(content);
        }

        public static string CleanText(object value)
        {
            // value must be a string, because it is cast before Replace. The result is also
            // trimmed of leading and trailing white space.
            return ((string)value).Replace(lLQ0.ELQe.ULf1(393832), lLQ0.ELQe.ULf1(393864)).Trim();
        }

        protected ImplBase()
        {
            popupImplementations = new global::TwoWayCollections.TwoWayDictionary<JU8a.Popup, GUT5.uUTP>();
            hostImplementations = new global::TwoWayCollections.TwoWayDictionary<Quaratia.UI.Controls.ControlHost, GUT5.uUTP>();
            // Starting at NaN means no drag starts until a mouse down sets an anchor.
            dragStartLocation = global::Quaratia.Geometry.Vector2D.NaN;
        }

        /// <summary>
        /// Carries the state for the deferred LogTiming callback. sw and info are set only when
        /// Switch13 is on, which is the only path that queues LogTiming.
        /// </summary>
        private sealed class OptimizationInfo
        {
            public Stopwatch sw;

            public SOWk.CacheableImageSource originalImageRef;
            public SOWk.CacheableImageSource optimizedImageRef;
            public IImageInfo info;

            internal void LogTiming()
            {
                // The last argument is the size ratio; for example, 4,000 optimized bytes against
                // a 10,000-byte original gives 0.4.
                B12G.C123.u12S(string.Format(lLQ0.ELQe.ULf1(545482),
                    sw.ElapsedMilliseconds,
                    info.PixelType.BitsPerPixel,
                    originalImageRef.Length,
                    optimizedImageRef.Length,
                    (double)optimizedImageRef.Length / originalImageRef.Length));
            }
        }
    }
}
