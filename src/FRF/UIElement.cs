namespace FRF
{
	public abstract partial class UIElement
		: MryA.pryg
		, gR7.TR5
		, uRC.iRO
		, Nrec.ereL
	{
	}
}
