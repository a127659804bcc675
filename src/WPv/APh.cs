/*
 * Abstract borderless panel base holding one oLN.jLe configuration behind a virtual property that
 * subclasses can override.
 */
namespace WPv
{
	public abstract class APh : kWb.uWV
	{
		private oLN.jLe configuration;

		protected APh()
		{
			Lraj.eraw.uYtZJ6();
			fY3b(true);
			iYQg(Quaratia.Platform.BorderStyle.None);
			UY3z(true);
			UY3p(new NrVy.prKz(5d, 0d, 0d, 0d));
		}

		public virtual oLN.jLe Configuration
		{
			get
			{
				return configuration;
			}
			set
			{
				configuration = value;
			}
		}
	}
}
