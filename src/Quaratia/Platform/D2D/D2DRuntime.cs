/*
 * Static holder for the shared Direct3D host, Direct2D factories, cache, display registry and
 * state. Every getter returns null until Initialize runs.
 */
using Hx4M;
using ixLY;
using OxLJ;

namespace Quaratia.Platform.D2D
{
	public class D2DRuntime
	{
		private static D3DDeviceHost direct3D;
		private static D2DFactories factories;
		private static uxLF sharedCache;
		private static pxLk displayRegistry;
		private static Vx4i sharedState;
		public static D3DDeviceHost GetDirect3D()
		{
			return direct3D;
		}
		/// <summary>
		/// Each setter takes object and casts it, so a value of the wrong type throws
		/// InvalidCastException.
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
		public static uxLF GetSharedCache()
		{
			return sharedCache;
		}
		private static void SetSharedCache(object value)
		{
			sharedCache = (uxLF)value;
		}
		public static pxLk GetDisplayRegistry()
		{
			return displayRegistry;
		}
		private static void SetDisplayRegistry(object value)
		{
			displayRegistry = (pxLk)value;
		}
		public static Vx4i GetSharedState()
		{
			return sharedState;
		}
		private static void SetSharedState(object value)
		{
			sharedState = (Vx4i)value;
		}
		/// <summary>
		/// Creates all five shared objects. A second call replaces them without disposing the
		/// previous ones.
		/// </summary>
		public static void Initialize()
		{
			SetDirect3D(new D3DDeviceHost());
			SetFactories(new D2DFactories());
			SetSharedCache(new uxLF());
			SetDisplayRegistry(new pxLk());
			SetSharedState(new Vx4i());
		}

		public D2DRuntime()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
