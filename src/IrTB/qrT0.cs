/*
 * Builds and owns a Direct2D drawing surface on one of two paths chosen by KIIA. When the given
 * CompositionSwapChain has a swap chain, a Direct2D device is built on that swap chain's DXGI
 * device, and a device context draws into the swap chain's back buffer. Otherwise a
 * WindowRenderTarget is created on the window handle, and the device context and device are
 * queried from it. tIIx, QIIs and Dispose check for the swap chain again on each call to pick the
 * matching path.
 */
namespace IrTB
{
    public class qrT0 : System.IDisposable
    {
        /// <summary>
        /// Set only on the swap-chain path, so on the window path it stays unset and the other
        /// methods see no swap chain.
        /// </summary>
        private Rendering.CompositionSwapChain resourceManager;
        private SharpDX.Direct2D1.Device device;
        /// <summary>
        /// Only the window path assigns this; on the swap-chain path drawing goes through the
        /// device context and this stays null.
        /// </summary>
        private SharpDX.Direct2D1.WindowRenderTarget target;
        private SharpDX.Direct2D1.DeviceContext deviceContext;
        [System.Runtime.CompilerServices.SpecialName]
        public Rendering.CompositionSwapChain xII9()
        {
            return resourceManager;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetResourceManager(Rendering.CompositionSwapChain value)
        {
            resourceManager = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public SharpDX.Direct2D1.Device SIIQ()
        {
            return device;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetDevice(SharpDX.Direct2D1.Device value)
        {
            device = value;
        }
        public SharpDX.Direct2D1.WindowRenderTarget Target
        {
            get
            {
                return target;
            }

            /// <summary>
            /// 所有需要地点渲染制作的都是在这块上进行处理的。
            /// </summary>
            private set
            {
                target = value;
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public SharpDX.Direct2D1.DeviceContext tIIf()
        {
            return deviceContext;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetDeviceContext(SharpDX.Direct2D1.DeviceContext value)
        {
            deviceContext = value;
        }
        /// <summary>
        /// Creates the render target, either on the swap chain or on the window.
        /// 创建渲染目标（基于交换链或窗口）。
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="resourceManager"></param>
        /// <param name="initSize"></param>
        public void KIIA(nint hWnd, Rendering.CompositionSwapChain resourceManager, VraU.HraJ initSize)
        {
            SharpDX.Direct2D1.HwndRenderTargetProperties chwndProps;
            SharpDX.Direct2D1.RenderTargetProperties renderTargetProperties;
            // resourceManager must not be null, because GetSwapChain is called on it before any
            // check; a null swap chain inside it selects the window path.
            if (resourceManager.GetSwapChain() != null)
            {
                SetResourceManager(resourceManager);
                // The Direct2D device wraps the DXGI device behind the swap chain, and
                // RecreateTarget relies on it already being set.
                SetDevice(new SharpDX.Direct2D1.Device(urTp.SrTM.tIIO().sIIJ(), xII9().GetSwapChain().GetDevice<SharpDX.DXGI.Device>()));
                RecreateTarget();
                return;
            }

            chwndProps = default(SharpDX.Direct2D1.HwndRenderTargetProperties);
            chwndProps.Hwnd = hWnd;
            chwndProps.PresentOptions = SharpDX.Direct2D1.PresentOptions.Immediately;
            // The target starts at 1×1 pixels and is resized right after creation; with initSize
            // pEFI 800 and REFE 600, the Resize call below leaves an 800×600 target.
            chwndProps.PixelSize = new SharpDX.Size2(1, 1);
            // Alpha is ignored here, unlike the premultiplied alpha of the swap-chain bitmap.
            renderTargetProperties = new SharpDX.Direct2D1.RenderTargetProperties(new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Ignore));
            renderTargetProperties.Usage = SharpDX.Direct2D1.RenderTargetUsage.None;
            Target = new SharpDX.Direct2D1.WindowRenderTarget(urTp.SrTM.tIIO().vIIS(), renderTargetProperties, chwndProps);
            Target.Resize(new SharpDX.Size2(initSize.pEFI, initSize.REFE));
            // The window path does not create a context or a device; it takes both from the window
            // target itself.
            SetDeviceContext(Target.QueryInterface<SharpDX.Direct2D1.DeviceContext>());
            SetDevice(tIIf().Device);
        }
        public void Dispose()
        {
            // On the swap-chain path only the context needs releasing, through QIIs, because
            // Target is never set there; the window path releases the context before the target it
            // came from.
            Rendering.CompositionSwapChain dXGIResourceManager = xII9();
            SharpDX.DXGI.SwapChain1 swapChain = ((dXGIResourceManager != null) ? dXGIResourceManager.GetSwapChain() : null);
            if (swapChain != null)
            {
                QIIs();
            }
            else
            {
                SharpDX.Direct2D1.DeviceContext dc = tIIf();
                if (dc != null)
                {
                    dc.Dispose();
                }

                SetDeviceContext(null);
                SharpDX.Direct2D1.WindowRenderTarget windowRenderTarget = Target;
                if (windowRenderTarget != null)
                {
                    windowRenderTarget.Dispose();
                }

                Target = null;
            }

            // Both paths release the device last, after everything built on it.
            SharpDX.Direct2D1.Device device = SIIQ();
            if (device != null)
            {
                device.Dispose();
            }

            SetDevice(null);
        }
        /// <summary>
        /// Recreates the swap chain render target.
        /// 重新创建交换链-渲染目标。
        /// </summary>
        private void RecreateTarget()
        {
            // Always binds back buffer 0 of the current swap chain; the surface wrapper is
            // released once the bitmap has been built on it.
            using (SharpDX.DXGI.Surface surface = xII9().GetSwapChain().GetBackBuffer<SharpDX.DXGI.Surface>(0))
            {
                SetDeviceContext(new SharpDX.Direct2D1.DeviceContext(SIIQ(), SharpDX.Direct2D1.DeviceContextOptions.None));
                SharpDX.Direct2D1.BitmapProperties1 bitmapProperties1 = new SharpDX.Direct2D1.BitmapProperties1();
                // Target together with CannotDraw makes the bitmap a drawing destination only,
                // never a source image.
                bitmapProperties1.BitmapOptions = SharpDX.Direct2D1.BitmapOptions.Target | SharpDX.Direct2D1.BitmapOptions.CannotDraw;
                bitmapProperties1.PixelFormat = new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied);
                SharpDX.Direct2D1.BitmapProperties1 bitmapProperties = bitmapProperties1;
                using (SharpDX.Direct2D1.Bitmap1 target = new SharpDX.Direct2D1.Bitmap1(tIIf(), surface, bitmapProperties))
                {
                    // Once the bitmap is set as the target, the context holds its own reference to
                    // it, so disposing the local bitmap here does not detach it.
                    tIIf().Target = target;
                }
            }
        }
        /// <summary>
        /// Does nothing on the window path; on the swap-chain path it releases and clears the
        /// context but keeps the device, so RecreateTarget can build a new context later.
        /// </summary>
        public void QIIs()
        {
            Rendering.CompositionSwapChain dXGIResourceManager = xII9();
            SharpDX.DXGI.SwapChain1 swapChain = ((dXGIResourceManager != null) ? dXGIResourceManager.GetSwapChain() : null);
            if (swapChain == null)
            {
                return;
            }

            SharpDX.Direct2D1.DeviceContext dc = tIIf();
            if (dc != null)
            {
                dc.Dispose();
            }

            SetDeviceContext(null);
        }
        /// <summary>
        /// Resizes this window target after a host resize.
        /// 在主机重绘后调整此窗口目标的大小。
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void tIIx(int width, int height)
        {
            // On the swap-chain path width and height are unused, and the context is rebuilt
            // against back buffer 0 at whatever size it has; on the window path, Resize runs only
            // if KIIA created a target.
            Rendering.CompositionSwapChain dXGIResourceManager = xII9();
            SharpDX.DXGI.SwapChain1 swapChain = ((dXGIResourceManager != null) ? dXGIResourceManager.GetSwapChain() : null);
            if (swapChain != null)
            {
                RecreateTarget();
                return;
            }

            if (Target != null)
            {
                Target.Resize(new SharpDX.Size2(width, height));
            }
        }
        public qrT0()
        {
        }
    }
}
