namespace dax
{
	public abstract class tas : fQd.wQx
	{
	}
}
