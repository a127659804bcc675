/*
 * Owns the Direct2D device and device context for one drawing surface, in one of two modes chosen
 * by Initialize: with a host whose swap chain is set, the context draws into that swap chain's
 * back buffer; otherwise a window render target is made for the given handle. The host is stored
 * only in the swap chain branch, so Resize, ReleaseDeviceContext and Dispose re-read it and treat
 * a null host or swap chain as window mode.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System;

namespace Quaratia.Platform.D2D
{
	public class D2DRenderSurface : IDisposable
	{
		private Rendering.Composition.CompositionSwapChain swapChainHost;
		private Device device;
		private WindowRenderTarget target;
		private DeviceContext deviceContext;
		public Rendering.Composition.CompositionSwapChain GetSwapChainHost()
		{
			return swapChainHost;
		}
		private void SetSwapChainHost(Rendering.Composition.CompositionSwapChain value)
		{
			swapChainHost = value;
		}
		public Device GetDevice()
		{
			return device;
		}
		private void SetDevice(Device value)
		{
			device = value;
		}
		public WindowRenderTarget Target
		{
			get
			{
				return target;
			}
			private set
			{
				target = value;
			}
		}
		public DeviceContext GetDeviceContext()
		{
			return deviceContext;
		}
		private void SetDeviceContext(DeviceContext value)
		{
			deviceContext = value;
		}
		public void Initialize(IntPtr windowHandle, Rendering.Composition.CompositionSwapChain host, QxD5.Size2 size)
		{
			if (host.SwapChain != null)
			{
				SetSwapChainHost(host);
				// The Direct2D device is built over the swap chain's own DXGI device, so drawing
				// and presentation use one Direct3D device.
				SetDevice(new Device(OxLM.RxLi.TBJr().GetFactory1(), GetSwapChainHost().SwapChain.GetDevice<SharpDX.DXGI.Device>()));
				CreateDeviceContext();
				return;
			}
			// Window mode uses 32-bit BGRA with alpha ignored, unlike the premultiplied
			// back-buffer bitmap of swap chain mode.
			RenderTargetProperties renderTargetProperties = new RenderTargetProperties(new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Ignore));
			renderTargetProperties.Usage = RenderTargetUsage.None;
			HwndRenderTargetProperties hwndRenderTargetProperties = default(HwndRenderTargetProperties);
			hwndRenderTargetProperties.Hwnd = windowHandle;
			hwndRenderTargetProperties.PresentOptions = PresentOptions.Immediately;
			hwndRenderTargetProperties.PixelSize = new Size2(1, 1);
			Target = new WindowRenderTarget(OxLM.RxLi.TBJr().GetFactory(), renderTargetProperties, hwndRenderTargetProperties);
			// The target starts at 1x1 pixels and is resized here to the requested size; the
			// context and device are then taken from it rather than created.
			Target.Resize(new Size2(size.Width, size.Height));
			SetDeviceContext(Target.QueryInterface<DeviceContext>());
			SetDevice(GetDeviceContext().Device);
		}
		public void Dispose()
		{
			Rendering.Composition.CompositionSwapChain host = GetSwapChainHost();
			SharpDX.DXGI.SwapChain1 swapChain = null;
			if (host != null)
			{
				swapChain = host.SwapChain;
			}
			if (swapChain != null)
			{
				ReleaseDeviceContext();
			}
			else
			{
				DeviceContext context = GetDeviceContext();
				if (context != null)
				{
					context.Dispose();
				}
				SetDeviceContext(null);
				WindowRenderTarget renderTarget = Target;
				if (renderTarget != null)
				{
					renderTarget.Dispose();
				}
				Target = null;
			}
			// The device is released in both modes, after the context that uses it.
			Device d = GetDevice();
			if (d != null)
			{
				d.Dispose();
			}
			SetDevice(null);
		}
		private void CreateDeviceContext()
		{
			using (SharpDX.DXGI.Surface backBuffer = GetSwapChainHost().SwapChain.GetBackBuffer<SharpDX.DXGI.Surface>(0))
			{
				SetDeviceContext(new DeviceContext(GetDevice(), DeviceContextOptions.None));
				// Target with CannotDraw lets the back-buffer bitmap serve only as a render
				// target, not as a source for drawing.
				BitmapProperties1 bitmapProperties = new BitmapProperties1
				{
					BitmapOptions = (BitmapOptions.Target | BitmapOptions.CannotDraw),
					PixelFormat = new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied)
				};
				// The context keeps its own reference to a target once set, so the bitmap wrapper
				// is disposed at the end of this block.
				using (Bitmap1 bitmap = new Bitmap1(GetDeviceContext(), backBuffer, bitmapProperties))
				{
					GetDeviceContext().Target = bitmap;
				}
			}
		}
		public void ReleaseDeviceContext()
		{
			Rendering.Composition.CompositionSwapChain host = GetSwapChainHost();
			SharpDX.DXGI.SwapChain1 swapChain = null;
			if (host != null)
			{
				swapChain = host.SwapChain;
			}
			// In window mode the context came from the render target and is left for Dispose to
			// release.
			if (swapChain == null)
			{
				return;
			}
			DeviceContext context = GetDeviceContext();
			if (context != null)
			{
				context.Dispose();
			}
			SetDeviceContext(null);
		}
		public void Resize(int width, int height)
		{
			Rendering.Composition.CompositionSwapChain host = GetSwapChainHost();
			SharpDX.DXGI.SwapChain1 swapChain = null;
			if (host != null)
			{
				swapChain = host.SwapChain;
			}
			if (swapChain != null)
			{
				// A new context is built over back buffer 0, so its size comes from that buffer,
				// not from these arguments.
				CreateDeviceContext();
				return;
			}
			// Window mode before Initialize has no target, so the call does nothing.
			if (Target == null)
			{
				return;
			}
			Target.Resize(new Size2(width, height));
		}
		public D2DRenderSurface()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
