/*
 * Holds a color matrix whose rows 0 to 3 produce R, G, B and A. Each row weights the input R, G, B
 * and A and adds its fifth entry scaled by 255. Serialize writes every value as comma-separated
 * text in the "v" attribute.
 */
using ModelObject = global::eI6b.FI6j;
namespace Quaratia.Export.Style
{
  public class ColorToken : SerializableToken
  {
    internal double[][] Matrix;

    internal PixelColor Apply(PixelColor color)
    {
      var result = default(PixelColor);
      result.A = (int)Transform(color, Matrix[3]);
      result.R = (int)Transform(color, Matrix[0]);
      result.G = (int)Transform(color, Matrix[1]);
      result.B = (int)Transform(color, Matrix[2]);
      return result;
    }

    private double Transform(PixelColor color, double[] row)
    {
      // Example: row {0.5, 0, 0, 0, 0.1} with R = 200 gives 100 + 25.5 = 125.5, which the int cast
      // in Apply truncates to 125.
      return color.R * row[0] + color.G * row[1] + color.B * row[2] + color.A * row[3] + row[4] * 255d;
    }

    public override System.Xml.Linq.XElement Serialize()
    {
      var result = new System.Xml.Linq.XElement(ModelObject.SerializationSchema + "color");
      XmlAttributes.SetString(result, "type", "matrix");

      var values = new System.Text.StringBuilder();
      foreach (double[] row in Matrix)
      {
        foreach (double value in row)
        {
          values.Append(NumberFormatting.Format(value));
          values.Append(",");
        }
        // An extra comma after each row leaves an empty field between rows: a row of values a and
        // b becomes "a,b,,".
        values.Append(",");
      }
      XmlAttributes.SetString(result, "v", values.ToString());
      AddCommonAttributes(result);
      return result;
    }
  }
}
