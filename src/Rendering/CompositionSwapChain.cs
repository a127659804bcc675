/*
 * Creates a DXGI flip-model swap chain for a window. Without composition it is bound directly to
 * the window handle; with composition it is attached to the window through a DirectComposition
 * device, target and visual. Resize and Dispose both tolerate a missing swap chain. Dispose
 * releases the swap chain before the composition objects and nulls every field, so a second call
 * does nothing.
 */
#pragma warning disable 1591

namespace Rendering
{
    using System;
    using SharpDX.Direct3D11;
    using SharpDX.DXGI;
    using SharpDX;
    using SharpDX.Mathematics.Interop;
    using SharpDX.DirectComposition;

    public class CompositionSwapChain : System.IDisposable
    {
        private SharpDX.DirectComposition.Device compositionDevice;
        private SharpDX.DirectComposition.Target compositionTarget;
        private SharpDX.DirectComposition.Visual compositionVisual;
        private SharpDX.DXGI.SwapChain1 swapChain;
        [System.Runtime.CompilerServices.SpecialName]
        public SharpDX.DXGI.SwapChain1 GetSwapChain() { return swapChain; }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetSwapChain(SharpDX.DXGI.SwapChain1 value) { swapChain = value; }

        public void Initialize(nint windowHandle, VraU.HraJ size, bool useComposition)
        {
            SharpDX.Direct3D.FeatureLevel featureLevel = urTp.SrTM.wIIj().YIIH().FeatureLevel;
            // Without composition, a device at feature level 10.0 or 10.1 gets no swap chain, so
            // GetSwapChain stays null and Resize returns early.
            if (!useComposition
                && (featureLevel == SharpDX.Direct3D.FeatureLevel.Level_10_0
                    || featureLevel == SharpDX.Direct3D.FeatureLevel.Level_10_1))
            {
                return;
            }

            SharpDX.DXGI.SwapChainDescription1 description = default(SharpDX.DXGI.SwapChainDescription1);
            description.SampleDescription = new SharpDX.DXGI.SampleDescription(1, 0);
            description.Usage = SharpDX.DXGI.Usage.RenderTargetOutput;
            // The flip-sequential swap effect needs at least two buffers and single-sample output
            // (count 1, quality 0), so both are fixed here.
            description.BufferCount = 2;
            description.SwapEffect = SharpDX.DXGI.SwapEffect.FlipSequential;
            description.Scaling = SharpDX.DXGI.Scaling.Stretch;
            description.Format = SharpDX.DXGI.Format.B8G8R8A8_UNorm;
            // Premultiplied alpha is used only on the composition path, and a window-bound chain
            // ignores alpha.
            description.AlphaMode = useComposition ? SharpDX.DXGI.AlphaMode.Premultiplied : SharpDX.DXGI.AlphaMode.Ignore;
            description.Width = size.pEFI;
            description.Height = size.REFE;
            description.Stereo = (SharpDX.Mathematics.Interop.RawBool)false;

            SharpDX.DXGI.SwapChain1 created;
            if (useComposition)
            {
                // A composition chain is not tied to a window, and the window is attached later
                // through Target.FromHwnd.
                created = new SharpDX.DXGI.SwapChain1(urTp.SrTM.NIIq().GetFactory(), urTp.SrTM.wIIj().YIIH(), ref description, (SharpDX.DXGI.Output)null);
            }
            else
            {
                created = new SharpDX.DXGI.SwapChain1(urTp.SrTM.NIIq().GetFactory(), urTp.SrTM.wIIj().YIIH(), windowHandle, ref description, (SharpDX.DXGI.SwapChainFullScreenDescription?)null, (SharpDX.DXGI.Output)null);
            }
            SetSwapChain(created);

            if (!useComposition)
            {
                return;
            }

            // The composition device is built from the DXGI device that owns the swap chain, so
            // both use the same device.
            compositionDevice = new SharpDX.DirectComposition.Device(((SharpDX.DXGI.DeviceChild)GetSwapChain()).GetDevice<SharpDX.DXGI.Device>());
            compositionTarget = SharpDX.DirectComposition.Target.FromHwnd(compositionDevice, windowHandle, true);
            compositionVisual = new SharpDX.DirectComposition.Visual(compositionDevice);
            compositionVisual.SetContent(GetSwapChain());
            compositionTarget.SetRoot(compositionVisual);
            // DirectComposition applies the root and content only on Commit, and without it the
            // visual is not shown.
            compositionDevice.Commit();
        }

        public void Dispose()
        {
            GetSwapChain()?.Dispose();
            SetSwapChain(null);

            compositionDevice?.Dispose();
            compositionDevice = null;

            compositionTarget?.Dispose();
            compositionTarget = null;

            compositionVisual?.Dispose();
            compositionVisual = null;
        }

        public void Resize(int width, int height)
        {
            if (GetSwapChain() == null)
            {
                return;
            }
            // Buffer count, format and flags are read back so that only the size changes. For
            // example, Resize(800, 600) keeps two B8G8R8A8_UNorm buffers.
            GetSwapChain().ResizeBuffers(GetSwapChain().Description.BufferCount, width, height, GetSwapChain().Description1.Format, GetSwapChain().Description1.Flags);
        }
    }
}
