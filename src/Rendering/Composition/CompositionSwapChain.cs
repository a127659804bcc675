/*
 * Creates a DXGI flip-model swap chain for a window. When transparent, the swap chain is created
 * for composition and shown through a DirectComposition target and visual on the window; otherwise
 * it is bound directly to the window handle. Resize only has an effect after Initialize. Dispose
 * releases whichever objects exist and nulls them, so a second call does nothing.
 */
using System;
using SharpDX.Direct3D;
using SharpDX.DXGI;

namespace Rendering.Composition
{
    public class CompositionSwapChain : IDisposable
    {
        private SharpDX.DirectComposition.Device compositionDevice;

        private SharpDX.DirectComposition.Target compositionTarget;

        private SharpDX.DirectComposition.Visual compositionVisual;

        public SwapChain1 SwapChain { get; private set; }

        public CompositionSwapChain()
        {
        }

        public void Initialize(IntPtr windowHandle, QxD5.Size2 size, bool transparent)
        {
            FeatureLevel featureLevel = OxLM.RxLi.zBJU().GetDevice().FeatureLevel;
            // An opaque window on a feature level 10_0 or 10_1 device gets no swap chain at all:
            // SwapChain stays null and Resize later returns without work.
            if (!transparent && (featureLevel == FeatureLevel.Level_10_0 || featureLevel == FeatureLevel.Level_10_1))
            {
                return;
            }

            SwapChainDescription1 description = new SwapChainDescription1();
            description.SampleDescription = new SampleDescription(1, 0);
            description.Usage = Usage.RenderTargetOutput;
            // The flip-sequential model requires at least two buffers and single-sample buffers,
            // matching the sample description above.
            description.BufferCount = 2;
            description.SwapEffect = SwapEffect.FlipSequential;
            description.Scaling = Scaling.Stretch;
            description.Format = Format.B8G8R8A8_UNorm;
            // Premultiplied alpha lets composition blend the content with whatever lies behind the
            // window; opaque output ignores the alpha channel.
            description.AlphaMode = transparent ? AlphaMode.Premultiplied : AlphaMode.Ignore;
            description.Width = size.Width;
            description.Height = size.Height;
            description.Stereo = false;

            SwapChain1 swapChain;
            if (transparent)
            {
                // Without a window handle the swap chain is created for composition and only
                // becomes visible through the visual set up below.
                swapChain = new SwapChain1(OxLM.RxLi.vBJA().Factory, OxLM.RxLi.zBJU().GetDevice(), ref description, null);
            }
            else
            {
                swapChain = new SwapChain1(OxLM.RxLi.vBJA().Factory, OxLM.RxLi.zBJU().GetDevice(), windowHandle, ref description, null, null);
            }

            this.SwapChain = swapChain;

            if (!transparent)
            {
                return;
            }

            this.compositionDevice = new SharpDX.DirectComposition.Device(this.SwapChain.GetDevice<SharpDX.DXGI.Device>());
            // The true argument makes the composition target topmost, above the window's own
            // content.
            this.compositionTarget = SharpDX.DirectComposition.Target.FromHwnd(this.compositionDevice, windowHandle, true);
            this.compositionVisual = new SharpDX.DirectComposition.Visual(this.compositionDevice);
            this.compositionVisual.SetContent(this.SwapChain);
            this.compositionTarget.SetRoot(this.compositionVisual);
            // Nothing set on the target or visual shows until the device commits.
            this.compositionDevice.Commit();
        }

        public void Resize(int width, int height)
        {
            if (this.SwapChain == null)
            {
                return;
            }

            // Keeps the current buffer count, format and flags, so only the size changes. DXGI
            // requires any references to the old back buffers to be released before this call.
            this.SwapChain.ResizeBuffers(this.SwapChain.Description.BufferCount, width, height, this.SwapChain.Description1.Format, this.SwapChain.Description1.Flags);
        }

        public void Dispose()
        {
            if (this.SwapChain != null)
            {
                this.SwapChain.Dispose();
            }

            this.SwapChain = null;

            if (this.compositionDevice != null)
            {
                this.compositionDevice.Dispose();
            }

            this.compositionDevice = null;

            if (this.compositionTarget != null)
            {
                this.compositionTarget.Dispose();
            }

            this.compositionTarget = null;

            if (this.compositionVisual != null)
            {
                this.compositionVisual.Dispose();
            }

            this.compositionVisual = null;
        }
    }
}
