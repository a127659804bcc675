namespace Ou9
{
	public abstract class euE : tQX.ElementBase
	{
	}
}
