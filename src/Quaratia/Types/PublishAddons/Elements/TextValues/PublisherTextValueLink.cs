/*
 * Diagram element that also implements the rxd2 and MxdE interfaces.
 */
namespace Quaratia.Types.PublishAddons.Elements.TextValues
{
	public class PublisherTextValueLink : MelsaVan.Model.Diagram.Element, qxdv.rxd2, Gxd9.MxdE
	{
		public PublisherTextValueLink(Wzu.ezq com)
		{
		}
	}
}
