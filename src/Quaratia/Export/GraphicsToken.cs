/*
 * Builds a "graphics" XML element from a fill color, optional shadow values and a Porter-Duff
 * compositing mode. SetPorterDuffType maps a canvas-style composite-operation name to an
 * operation, and Serialize looks the name up again from that operation for the porterDuffOp
 * attribute. Shadow slots start as NaN and are written only after being given a number.
 */
using ModelObject = global::eI6b.FI6j;
namespace Quaratia.Export
{
  public class GraphicsToken : SerializableToken
  {
    internal Quaratia.Platform.Drawing.PorterDuffOperation PorterDuff;
    internal CssColorParser.Color FillColor;

    /// <summary>
    /// Slots are read by Serialize as x offset, y offset, blur level and size, in that order; NaN
    /// marks a slot as unset so its attribute is left out.
    /// </summary>
    private readonly double[] _shadow = new double[4] { double.NaN, double.NaN, double.NaN, double.NaN };

    /// <summary>
    /// Each name maps to a distinct operation, which lets Serialize find the name from the value.
    /// </summary>
    private static readonly RuntimeCollections.Dictionary<string, Quaratia.Platform.Drawing.PorterDuffOperation> PorterDuffTypeDictionary = new RuntimeCollections.Dictionary<string, Quaratia.Platform.Drawing.PorterDuffOperation>
    {
      ["source-over"] = Quaratia.Platform.Drawing.PorterDuffOperation.Over,
      ["source-in"] = Quaratia.Platform.Drawing.PorterDuffOperation.InOp,
      ["source-out"] = Quaratia.Platform.Drawing.PorterDuffOperation.OutOp,
      ["source-atop"] = Quaratia.Platform.Drawing.PorterDuffOperation.Atop,
      ["xor"] = Quaratia.Platform.Drawing.PorterDuffOperation.Xor,
      ["lighter"] = Quaratia.Platform.Drawing.PorterDuffOperation.Arithmetic
    };

    internal void SetPorterDuffType(string type)
    {
      // A name not in the table, such as "destination-over", leaves PorterDuff as it was.
      if (PorterDuffTypeDictionary.ContainsKey(type))
      {
        PorterDuff = PorterDuffTypeDictionary[type];
      }
    }

    public override System.Xml.Linq.XElement Serialize()
    {
      var result = new System.Xml.Linq.XElement(ModelObject.SerializationSchema + "graphics");

      result.Add(FillColor.Serialize("fillColor"));
      // Each shadow attribute is checked on its own; with only _shadow[2] set to 4, only
      // shadowBlurLevel is added.
      if (false == double.IsNaN(_shadow[0]))
      {
        XmlAttributes.SetDouble(result, "shadowXOffset", _shadow[0]);
      }
      if (false == double.IsNaN(_shadow[1]))
      {
        XmlAttributes.SetDouble(result, "shadowYOffset", _shadow[1]);
      }
      if (false == double.IsNaN(_shadow[2]))
      {
        XmlAttributes.SetDouble(result, "shadowBlurLevel", _shadow[2]);
      }
      if (false == double.IsNaN(_shadow[3]))
      {
        XmlAttributes.SetDouble(result, "shadowSize", _shadow[3]);
      }
      XmlAttributes.SetString(result, "porterDuffOp", PorterDuffTypeDictionary.GetKeyFromValue(PorterDuff));
      AddCommonAttributes(result);
      return result;
    }
  }
}
