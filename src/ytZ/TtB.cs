/*
 * Provides two static helpers. One flattens a cell value into a map holding its numeric type, a
 * flag and one field chosen by type. The other fetches bytes by path and loads a document from
 * them.
 */
using System.IO;

namespace ytZ
{
    public abstract class TtB
    {
		public static ElI.PersistMap BgfT(JRX.CellData data)
		{
			ElI.PersistMap result = new ElI.PersistMap();
			// An empty value gives an empty map; types other than the three cases carry only
			// "type" and "bool".
			if (data.IsEmpty())
			{
				return result;
			}
			result.Add("type", (int)data.Type);
			result.Add("bool", data.t20a());
			switch (data.Type)
			{
				case Quaratia.DocumentModel.DataType.Text:
				{
					result.Add("text", data.GetPageId());
					break;
				}
				case Quaratia.DocumentModel.DataType.Reference:
				{
					result.Add("id", arNh.erNk.Pndl(data.GetImage()));
					break;
				}
				case Quaratia.DocumentModel.DataType.Html:
				{
					result.Add("html", new uzg.SzS((MryA.pryg)data.GetStringLiteral()));
					break;
				}
			}
			return result;
		}

		public static MryA.pryg cgfW(object document, object path, object source)
		{
			byte[] bytes;
			MemoryStream stream;
			MryA.pryg image;
			// If the lookup yields no byte array, nothing is loaded and null is returned;
			// otherwise the bytes are wrapped in a read-only stream.
			if ((bytes = B7o.O78.jq5V().LFRS().gFIG().OquX((string)path) as byte[]) == null)
			{
				image = null;
			}
			else
			{
				stream = new MemoryStream(bytes, false);
				image = ((gD8.eDa)document).LoadDocument(stream, (SzW.rz2)source, true, (source == null) ? null : ((SzW.rz2)source).HF3S());
			}
			return image;
		}
    }
}
