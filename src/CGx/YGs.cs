/*
 * Base for watchers of one path. Subclasses implement Start and NC6e and call ftYE when they see a
 * change, which raises BE with the watched path through a weak event whose handlers Dispose
 * clears.
 */
using System;

namespace CGx
{
	public abstract class YGs : IDisposable
	{
		public static YGs YtYG(object p)
		{
			// Paths that start with the string returned by bJku(50864) get an H8w.t8n, and all
			// other paths get a q8O. A non-string p makes the cast throw.
			if (((string)p).StartsWith(wxDc.FxDB.bJku(50864)))
			{
				return new H8w.t8n((string)p);
			}
			return new j8f.q8O((string)p);
		}

		protected YGs(string path)
		{
			this.handlers = new global::Events.WeakEvent<S2p.ValueEventArgs<string>>();
			this.UtYC = path;
		}

		public abstract void Start(bool checkForUpdate);

		public abstract void NC6e();

		public event EventHandler<S2p.ValueEventArgs<string>> BE
		{
			add
			{
				this.handlers.Add(value, true);
			}
			remove
			{
				this.handlers.Remove(value);
			}
		}

		protected void ftYE()
		{
			this.handlers.Raise(this, new S2p.ValueEventArgs<string>(this.UtYC));
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.handlers.Clear();
			}
		}

		protected readonly string UtYC;

		private readonly global::Events.WeakEvent<S2p.ValueEventArgs<string>> handlers;
	}
}
