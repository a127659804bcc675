namespace NOib
{
	/// <summary>
	/// Key of a value attached to an element (read and written through ROir.COix): a name and the
	/// value read back where none was stored (build C's twin is pnc.hno).
	/// </summary>
	public class cOiT<T>
	{
		private readonly string name;

		private readonly T defaultValue;

		public cOiT(string name, T defaultValue)
		{
			dLvA.DLvO.MTTr();
			this.name = name;
			this.defaultValue = defaultValue;
		}

		/// <summary>The value read back for an element that has none stored under this key.</summary>
		public T DefaultValue
		{
			get { return defaultValue; }
		}
	}
}
