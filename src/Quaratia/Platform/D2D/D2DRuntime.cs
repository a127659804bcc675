/*
 * Static holder for five process-wide graphics objects: the Direct3D device host, Direct2D
 * factories, a graphics factory, the font registry and the WIC factory. Every getter returns null
 * until Initialize runs; D2DDisplay reads the font registry from here.
 */
using Hx4M;
using OxLJ;

namespace Quaratia.Platform.D2D
{
	public class D2DRuntime
	{
		private static D3DDeviceHost direct3D;
		private static D2DFactories factories;
		private static global::Rendering.GraphicsFactory sharedCache;
		private static OxLJ.FontManager displayRegistry;
		private static Hx4M.WicFactory sharedState;
		public static D3DDeviceHost GetDirect3D()
		{
			return direct3D;
		}
		/// <summary>
		/// Setters take object and cast, so a value of the wrong type throws InvalidCastException.
		/// </summary>
		private static void SetDirect3D(object value)
		{
			direct3D = (D3DDeviceHost)value;
		}
		public static D2DFactories GetFactories()
		{
			return factories;
		}
		private static void SetFactories(object value)
		{
			factories = (D2DFactories)value;
		}
		public static global::Rendering.GraphicsFactory GetSharedCache()
		{
			return sharedCache;
		}
		private static void SetSharedCache(object value)
		{
			sharedCache = (global::Rendering.GraphicsFactory)value;
		}
		public static OxLJ.FontManager GetDisplayRegistry()
		{
			return displayRegistry;
		}
		private static void SetDisplayRegistry(object value)
		{
			displayRegistry = (OxLJ.FontManager)value;
		}
		public static Hx4M.WicFactory GetSharedState()
		{
			return sharedState;
		}
		private static void SetSharedState(object value)
		{
			sharedState = (Hx4M.WicFactory)value;
		}
		/// <summary>
		/// Creates all five in a fixed order; calling it again replaces each with a fresh instance.
		/// </summary>
		public static void Initialize()
		{
			SetDirect3D(new D3DDeviceHost());
			SetFactories(new D2DFactories());
			SetSharedCache(new global::Rendering.GraphicsFactory());
			SetDisplayRegistry(new OxLJ.FontManager());
			SetSharedState(new Hx4M.WicFactory());
		}

		public D2DRuntime()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
