namespace pnc
{
	/// <summary>
	/// Key of a value attached to an element (read and written through fnN.xn3): a name and the
	/// value read back where none was stored.
	/// </summary>
	public class hno<T>
	{
		private readonly string name;

		private readonly T defaultValue;

		public hno(string name, T defaultValue)
		{
			VxDz.txDm.oWct5B();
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
