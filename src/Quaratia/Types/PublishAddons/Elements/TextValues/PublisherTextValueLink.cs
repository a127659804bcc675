/*
 * Declares a publisher text value link record built from one constructor argument.
 */
namespace Quaratia.Types.PublishAddons.Elements.TextValues
{
	public class PublisherTextValueLink : MxHq.TxH7, qxdv.rxd2, Gxd9.MxdE
	{
		public PublisherTextValueLink(Wzu.ezq com)
		{
		}
	}
}
