/*
 * Presents to a native window: Attach by handle, Present (optionally to a device context), Update
 * with data, then Detach.
 */
using FxSb;

using Wxio;

namespace Prototyping.Drawing
{
	public interface ISurfacePresenter : qxiY
	{
		void Attach(nint windowHandle, bool copyImage);
		void Present();
		void Present(nint deviceContext);
		void Detach();
		void Update(KxSR data);
	}
}
