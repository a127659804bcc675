/*
 * Writes a Point2D as a "fringe" element, its pair of values stored under
 * disablesProtocolDetection and secondValue through XmlPairs.Set.
 */
using ModelObject = global::eI6b.FI6j;
namespace Quaratia.Export
{  public class RouteToken : SerializableToken
  {
    internal Point2D Value;

    public override System.Xml.Linq.XElement Serialize()
    {
      var element1 = new System.Xml.Linq.XElement(ModelObject.SerializationSchema + "fringe");

      XmlPairs.Set(element1, Value, "disablesProtocolDetection", "secondValue");
      AddCommonAttributes(element1);
      return element1;
    }
  }
}
