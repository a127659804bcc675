namespace uuw
{
	public class Oun : dax.tas
	{
	}
}
