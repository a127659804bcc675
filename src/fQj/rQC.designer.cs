namespace fQj
{
	public partial class rQC
	{
		public bool lfH()
		{
			return showShortNames;
		}

		public void hfF(bool a)
		{
			showShortNames = a;
			LayoutHeaders();
		}
	}
}
