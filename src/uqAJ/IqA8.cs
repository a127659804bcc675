/*
 * Sets up Direct2D drawing in one of two modes, chosen by whether the swap-chain owner's PqFr is
 * non-null. In that case it builds a D2D1 device over the DXGI device of that swap chain and
 * points a new device context at its back buffer. Otherwise it creates a window render target for
 * the handle and uses that target's device context. iqA2 must run first, and Dispose, eqAz and
 * eqMx check the same condition to pick their path.
 */
using System;
using DXGI = SharpDX.DXGI;
using D2D1 = SharpDX.Direct2D1;

namespace uqAJ
{
    public class IqA8 : IDisposable
    {
        private GqLp.jqL2 SwapChainOwner { get; set; }
        public GqLp.jqL2 yqMr()
        {
            return this.SwapChainOwner;
        }

        private void SetSwapChainOwner(GqLp.jqL2 value)
        {
            this.SwapChainOwner = value;
        }

        private D2D1.Device RenderDevice { get; set; }
        public D2D1.Device OqMc()
        {
            return this.RenderDevice;
        }

        private void SetDevice(D2D1.Device value)
        {
            this.RenderDevice = value;
        }

        public D2D1.WindowRenderTarget Target { get; private set; }
        private D2D1.DeviceContext Context { get; set; }
        public D2D1.DeviceContext zqMU()
        {
            return this.Context;
        }

        private void SetContext(D2D1.DeviceContext value)
        {
            this.Context = value;
        }

        public IqA8()
        {
            dLvA.DLvO.MTTr();
        }

        public void iqA2(IntPtr windowHandle, GqLp.jqL2 swapChainOwner, global::Geometry.SizeI size)
        {
            // swapChainOwner is dereferenced without a check, so it must not be null; it is stored
            // only in the swap-chain mode.
            if (swapChainOwner.PqFr() != null)
            {
                this.SetSwapChainOwner(swapChainOwner);
                this.SetDevice(new D2D1.Device(cqAG.NqA3.wqAm().RqA6(), this.yqMr().PqFr().GetDevice<DXGI.Device>()));
                this.pqAp();
                return;
            }

            D2D1.RenderTargetProperties renderProperties = new D2D1.RenderTargetProperties(new D2D1.PixelFormat(DXGI.Format.B8G8R8A8_UNorm, D2D1.AlphaMode.Ignore))
            {
                Usage = D2D1.RenderTargetUsage.None
            };
            D2D1.HwndRenderTargetProperties hwndProperties = new D2D1.HwndRenderTargetProperties();
            hwndProperties.Hwnd = windowHandle;
            hwndProperties.PresentOptions = D2D1.PresentOptions.Immediately;
            // The target starts at 1x1 pixels and is then resized to the requested size.
            hwndProperties.PixelSize = new SharpDX.Size2(1, 1);
            this.Target = new D2D1.WindowRenderTarget(cqAG.NqA3.wqAm().OqAD(), renderProperties, hwndProperties);
            this.Target.Resize(new SharpDX.Size2(size.Width, size.Height));
            this.SetContext(this.Target.QueryInterface<D2D1.DeviceContext>());
            // MaxAssetDimension is static and shared, so the instance initialized most recently
            // sets it for all instances.
            global::Quaratia.Platform.Win32.Direct2d.AxImage.MaxAssetDimension = this.zqMU().MaximumBitmapSize;
            // In this mode the device is taken from the context, so Dispose releases it here as
            // well.
            this.SetDevice(this.zqMU().Device);
        }

        /// <summary>
        /// Releases the context, and in window mode also the target, before the device, and clears
        /// each property after releasing it.
        /// </summary>
        public void Dispose()
        {
            if (this.yqMr() != null && this.yqMr().PqFr() != null)
            {
                this.eqAz();
            }
            else
            {
                if (this.zqMU() != null)
                {
                    this.zqMU().Dispose();
                }
                this.SetContext(null);
                this.Target?.Dispose();
                this.Target = (D2D1.WindowRenderTarget)null;
            }
            this.OqMc()?.Dispose();
            this.SetDevice(null);
        }

        private void pqAp()
        {
            using (DXGI.Surface backBuffer = ((DXGI.SwapChain)this.yqMr().PqFr()).GetBackBuffer<DXGI.Surface>(0))
            {
                this.SetContext(new D2D1.DeviceContext(this.OqMc(), D2D1.DeviceContextOptions.None));
                global::Quaratia.Platform.Win32.Direct2d.AxImage.MaxAssetDimension = this.zqMU().MaximumBitmapSize;
                // Back buffer 0 is wrapped as a Bitmap1 with premultiplied alpha that can only be
                // drawn into, not drawn from, and it becomes the context's target.
                var bitmapProperties = new D2D1.BitmapProperties1 {
                    BitmapOptions = D2D1.BitmapOptions.Target | D2D1.BitmapOptions.CannotDraw,
                    PixelFormat = new D2D1.PixelFormat(DXGI.Format.B8G8R8A8_UNorm, D2D1.AlphaMode.Premultiplied)
                };
                using (D2D1.Bitmap1 targetBitmap = new D2D1.Bitmap1(this.zqMU(), backBuffer, bitmapProperties)) 
                {
                    this.zqMU().Target = targetBitmap;
                }
            }
        }

        /// <summary>
        /// Does nothing in window mode; in swap-chain mode it disposes and clears the context but
        /// keeps the device.
        /// </summary>
        public void eqAz()
        {
            if (this.yqMr() == null || this.yqMr().PqFr() == null)
            {
                return;
            }

            if (this.zqMU() != null)
            {
                this.zqMU().Dispose();
            }

            this.SetContext(null);
        }

        /// <summary>
        /// In swap-chain mode width and height are ignored and the context is rebuilt on the
        /// current back buffer. In window mode the target is resized, and nothing happens if no
        /// target exists.
        /// </summary>
        public void eqMx(int width, int height)
        {
            if (this.yqMr() != null && this.yqMr().PqFr() != null)
            {
                this.pqAp();
                return;
            }

            if (this.Target == null)
            {
                return;
            }

            this.Target.Resize(new SharpDX.Size2(width, height));
        }
    } // class IqA8
} // namespace uqAJ
