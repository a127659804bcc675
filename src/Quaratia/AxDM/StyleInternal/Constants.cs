namespace Quaratia.AxDM.StyleInternal {
	public static class Constants {
		/// <summary>
		/// The second name a MouseDown style may be stored under (build C's kmJ.Amk.MouseDown tests
		/// the same name with id 301828). Hidden string: the readable alias with that id is reused.
		/// </summary>
		public static readonly string MouseDownMouseOver = StringTable.Get(301828);
	}
}
