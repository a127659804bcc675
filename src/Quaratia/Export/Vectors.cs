/*
 * Writes a "punch" element with one "entry" child per color in Colors, in list order, each holding
 * that color serialized under the name "source-in"; an empty list gives an empty element.
 */
using ModelObject = global::eI6b.FI6j;
namespace Quaratia.Export
{  public class DrawToken : SerializableToken
  {
    internal readonly System.Collections.Generic.List<CssColorParser.Color> Colors = new System.Collections.Generic.List<CssColorParser.Color>();

    public override System.Xml.Linq.XElement Serialize()
    {
      var result = new System.Xml.Linq.XElement(ModelObject.SerializationSchema + "punch");

      foreach (CssColorParser.Color color in Colors)
      {
        var entry = new System.Xml.Linq.XElement(ModelObject.SerializationSchema + "entry");
        entry.Add(color.Serialize("source-in"));
        result.Add(entry);
      }
      return result;
    }
  }
}
