/*
 * Attribute holding one arbitrary value, returned unchanged by lAT.
 */
namespace qAH
{
	public class xA9 : System.Attribute
	{
		private readonly object value;

		public xA9(object value)
		{
			this.value = value;
		}

		public object lAT()
		{
			return value;
		}
	}
}
