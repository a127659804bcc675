/*
 * Abstract base whose subclasses each report a point through DFWo and text through oFWl.
 */
namespace RrV2
{
	public abstract class QrVC
	{
		public abstract irxv.srxh DFWo();

		public abstract string oFWl();

		protected QrVC()
		{
			Lraj.eraw.uYtZJ6();
		}
	}
}
