/*
 * Declares an empty UserModule type deriving from a generic base.
 */
namespace UserModules
{
	public class UserModule : dUED.iUEk<XOFN.YOFg>
	{
	}
}
