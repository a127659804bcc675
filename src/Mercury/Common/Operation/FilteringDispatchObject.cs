using Quaratia.Win32Wrapper;

namespace Mercury.Common.Operation
{
	/// <summary>
	/// Message loop base whose loop asks hooks about each message: FilterMessage drops it before
	/// translation when false, PreDispatchMessage decides whether it is dispatched, and
	/// PostDispatchMessage runs afterwards either way (see FilteredMainLoopInvokable).
	/// </summary>
	public abstract class FilteringDispatchObject : DispatchObject
	{
		protected FilteringDispatchObject(object context) : base(context)
		{
		}

		// By default every message passes and is dispatched, as in the twins wLVB.ILVi (A),
		// srmH.ormU (B) and fxi1.bxi5 (C); subclasses override the hooks they need.
		protected virtual bool FilterMessage(ref User32.MSG message) => true;

		protected virtual bool PreDispatchMessage(ref User32.MSG message) => true;

		protected virtual void PostDispatchMessage(ref User32.MSG message)
		{
		}
	}
}
