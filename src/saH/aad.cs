namespace saH
{
	public class aad : xuz.Rum
	{
	}
}
