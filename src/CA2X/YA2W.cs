namespace CA2X
{
	public class YA2W
	{
	}
}
