/*
 * Serializes an amount and an on/off flag as a "composite" element, the flag written as "enabled"
 * or "disabled" in the porterDuffOp attribute.
 */
using ModelObject = global::eI6b.FI6j;
namespace Quaratia.Export.State
{
  public class CompositeToken : SerializableToken
  {
    internal bool Enabled;
    internal double Amount;

    /// <summary>
    /// An untouched token serializes as amount 0 with "enabled".
    /// </summary>
    internal CompositeToken()
    {
      Enabled = true;
      Amount = 0d;
    }

    public override System.Xml.Linq.XElement Serialize()
    {
      var result = new System.Xml.Linq.XElement(ModelObject.SerializationSchema + "composite");
      XmlAttributes.SetDouble(result, "amount", Amount);
      XmlAttributes.SetString(result, "porterDuffOp", Enabled ? "enabled" : "disabled");
      AddCommonAttributes(result);
      return result;
    }
  }
}
