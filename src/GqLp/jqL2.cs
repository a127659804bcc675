/*
 * Creates a DXGI flip-model swap chain for a window, either bound straight to the window handle
 * or, in composition mode, shown through a DirectComposition target, root visual and device tied
 * to that window. dqLz builds these objects, PqFr exposes the swap chain, XqFx resizes its buffers
 * and Dispose releases everything. Call dqLz before PqFr or XqFx are of use: until then, or when
 * dqLz returns early, the swap chain is null and resizing does nothing.
 */
namespace GqLp
{
  using DXGI = SharpDX.DXGI;
  using DirectComposition = SharpDX.DirectComposition;
  using System;
  using System.Runtime.CompilerServices;

  public class jqL2 : IDisposable
  {
    private DirectComposition::Device compositionDevice;
    private DirectComposition::Target target;
    private DirectComposition::Visual visual;
    private DXGI::SwapChain1 swapChain;

    [SpecialName]
    public DXGI::SwapChain1 PqFr()
    {
      return this.swapChain;
    }

    [SpecialName]
    private void SetSwapChain(DXGI::SwapChain1 value)
    {
      this.swapChain = value;
    }

    public jqL2()
    {
      dLvA.DLvO.MTTr();
    }

    public void dqLz(nint hwnd, global::Geometry.SizeI size, bool useComposition)
    {
      SharpDX.Direct3D.FeatureLevel featureLevel = cqAG.NqA3.BqAw().rqMT().FeatureLevel;
      // Outside composition mode, feature levels 10_0 and 10_1 leave the object without a swap
      // chain.
      if (!useComposition && (featureLevel == SharpDX.Direct3D.FeatureLevel.Level_10_0 || featureLevel == SharpDX.Direct3D.FeatureLevel.Level_10_1))
        return;
      // Flip-sequential swap chains take a single-sampled buffer, so the sample count is 1 with
      // quality 0. Premultiplied alpha lets composed content blend with what lies behind it, while
      // the window-bound chain ignores alpha.
      DXGI::SwapChainDescription1 description = new DXGI::SwapChainDescription1
      {
        SampleDescription = new DXGI::SampleDescription(1, 0),
        Usage = DXGI::Usage.RenderTargetOutput,
        BufferCount = 2,
        SwapEffect = DXGI::SwapEffect.FlipSequential,
        Scaling = DXGI::Scaling.Stretch,
        Format = DXGI::Format.B8G8R8A8_UNorm,
        AlphaMode = useComposition ? DXGI::AlphaMode.Premultiplied : DXGI::AlphaMode.Ignore,
        Width = size.Width,
        Height = size.Height,
        Stereo = false
      };
      if (!useComposition)
      {
        this.SetSwapChain(new DXGI::SwapChain1(cqAG.NqA3.kqAQ().aqL5(), cqAG.NqA3.BqAw().rqMT(), hwnd, ref description, null, null));
        return;
      }
      // This swap chain has no window of its own and becomes visible only once set as the visual's
      // content.
      this.SetSwapChain(new DXGI::SwapChain1(cqAG.NqA3.kqAQ().aqL5(), cqAG.NqA3.BqAw().rqMT(), ref description, null));
      // The composition device is built on the same DXGI device the swap chain was created with.
      this.compositionDevice = new DirectComposition::Device(this.PqFr().GetDevice<DXGI::Device>());
      this.target = DirectComposition::Target.FromHwnd(this.compositionDevice, hwnd, true);
      this.visual = new DirectComposition::Visual(this.compositionDevice);
      this.visual.SetContent(this.PqFr());
      this.target.SetRoot(this.visual);
      // None of the target and visual changes take effect until Commit.
      this.compositionDevice.Commit();
    }

    public void Dispose()
    {
      DXGI::SwapChain1 currentSwapChain = this.PqFr();
      if (currentSwapChain != null)
        currentSwapChain.Dispose();
      // Each field is set to null after disposal, so a second Dispose call finds nothing left to
      // release.
      this.SetSwapChain(null);
      DirectComposition::Device currentDevice = this.compositionDevice;
      if (currentDevice != null)
        currentDevice.Dispose();
      this.compositionDevice = null;
      DirectComposition::Target currentTarget = this.target;
      if (currentTarget != null)
        currentTarget.Dispose();
      this.target = null;
      DirectComposition::Visual currentVisual = this.visual;
      if (currentVisual != null)
        currentVisual.Dispose();
      this.visual = null;
    }

    public void XqFx(int width, int height)
    {
      DXGI::SwapChain1 currentSwapChain = this.PqFr();
      if (currentSwapChain == null)
        return;
      // Only the size changes; buffer count, format and flags are read back from the current
      // description, so resizing to 800 by 600 keeps 2 B8G8R8A8 buffers.
      currentSwapChain.ResizeBuffers(this.PqFr().Description.BufferCount, width, height, this.PqFr().Description1.Format, this.PqFr().Description1.Flags);
    }
  }
}
