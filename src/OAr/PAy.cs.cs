/*
 * Base for sources identified by a string. HjXq picks the concrete subclass from that string.
 * Subclasses call HjXY to notify weakly held listeners, and each notification carries the source
 * string. Dispose clears the listeners.
 */
namespace OAr
{
	public abstract class PAy : System.IDisposable
	{
		protected readonly string BjXE;
		private readonly WeakEvents.WeakEvent<C5a.j5B<string>> changedHandlers;
		public abstract void Start(bool checkForUpdate);
		public abstract void IFIX();
		public static PAy HjXq(object source)
		{
			// The argument is cast to string, so a non-string source throws at the cast and a null
			// one throws at StartsWith. Strings with the qESJ(50500) prefix become Ygj.Sgw and all
			// others become qgW.Sg2.
			if (((string)source).StartsWith(fraD.xraI.qESJ(50500)))
			{
				return new Ygj.Sgw((string)source);
			}
			return new qgW.Sg2((string)source);
		}
		protected PAy(string source)
		{
			Lraj.eraw.uYtZJ6();
			changedHandlers = new WeakEvents.WeakEvent<C5a.j5B<string>>();
			BjXE = source;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void qjXn(System.EventHandler<C5a.j5B<string>> handler)
		{
			changedHandlers.Add(handler, true);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void PjXc(System.EventHandler<C5a.j5B<string>> handler)
		{
			changedHandlers.Remove(handler);
		}
		protected void HjXY()
		{
			changedHandlers.Raise(this, new C5a.j5B<string>(BjXE));
		}
		public void Dispose()
		{
			Dispose(disposing: true);
			System.GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are cleared only on the explicit Dispose path, not when disposing is
				// false.
				changedHandlers.Clear();
			}
		}
	}
}
