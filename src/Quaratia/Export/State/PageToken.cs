/*
 * Writes a "page" element whose only own attribute is orderIndex, followed by whatever
 * AddCommonAttributes adds.
 */
using ModelObject = global::eI6b.FI6j;
namespace Quaratia.Export.State
{

  public class PageToken : SerializableToken
  {
    internal double OrderIndex;

    public override System.Xml.Linq.XElement Serialize()
    {
      var result = new System.Xml.Linq.XElement(ModelObject.SerializationSchema + "page");
      XmlAttributes.SetDouble(result, "orderIndex", OrderIndex);
      AddCommonAttributes(result);
      return result;
    }
  }
}
