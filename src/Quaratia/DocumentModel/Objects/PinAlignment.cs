/*
 * Three positions along one axis, Near, Center and Far, numbered 0 to 2.
 */
namespace Quaratia.DocumentModel.Objects
{
	public enum PinAlignment
	{
		Near, Center, Far
	}
}
