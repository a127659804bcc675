/*
 * Holds four colour settings plus an On switch and turns them into a jagged double matrix through
 * CreateMatrix. HasColorAdjustment and HasHueRotation compare each setting with its neutral value
 * (brightness and hue 0, saturation and contrast 1) within 1E-05. IsIdentity checks On first and
 * then uses them to tell callers that no change is needed. Copy and Clone make member-wise copies,
 * and Equals compares the doubles within the same tolerance and On exactly.
 */
using System;

namespace ColorTransforms
{
  public class ImageColorTransform : ICloneable
  {
    private double colorSaturation;
    private double colorBrightness;
    private double colorContrast;
    private double hueRotation;
    private bool on;

    public double ColorSaturation
    {
      get
      {
        return this.colorSaturation;
      }
      set
      {
        this.colorSaturation = value;
      }
    }

    public double ColorBrightness
    {
      get
      {
        return this.colorBrightness;
      }
      set
      {
        this.colorBrightness = value;
      }
    }

    public double ColorContrast
    {
      get
      {
        return this.colorContrast;
      }
      set
      {
        this.colorContrast = value;
      }
    }

    public double HueRotation
    {
      get
      {
        return this.hueRotation;
      }
      set
      {
        this.hueRotation = value;
      }
    }

    public bool On
    {
      get
      {
        return this.on;
      }
      set
      {
        this.on = value;
      }
    }

    public bool HasColorAdjustment()
    {
      // True when brightness is off 0 or saturation is off 1; for example, a saturation of
      // 1.000004 still counts as 1.
      if (!global::Shared.Numerics.NumberExtensions.IsZero(this.ColorBrightness, 1E-05) || !global::Shared.Numerics.NumberExtensions.IsOne(this.ColorSaturation, 1E-05))
        return true;
      return !global::Shared.Numerics.NumberExtensions.IsOne(this.ColorContrast, 1E-05);
    }

    public bool HasHueRotation()
    {
      return !global::Shared.Numerics.NumberExtensions.IsZero(this.HueRotation, 1E-05);
    }

    public double[][] CreateMatrix()
    {
      // Each setting gets its own matrix. XTuD combines hue with saturation first, then that
      // result with contrast, then with brightness; the nesting fixes this order.
      double[][] source1 = nxAg.NxAU.Im7r(this.HueRotation);
      double[][] source2 = nxAg.NxAU.Lm7p(this.ColorSaturation);
      double[][] first = nxAg.NxAU.tm76(this.ColorBrightness);
      double[][] second = nxAg.NxAU.Cm7Y(this.ColorContrast);
      return zga.agu.XTuD(first, zga.agu.XTuD(second, zga.agu.XTuD(source2, source1)));
    }

    object ICloneable.Clone()
    {
      return this.MemberwiseClone();
    }

    public ImageColorTransform Copy()
    {
      return (ImageColorTransform) this.MemberwiseClone();
    }

    public override bool Equals(object obj)
    {
      if (!(obj is ImageColorTransform other) 
        || !global::Shared.Numerics.NumberExtensions.IsNear(this.ColorSaturation, other.ColorSaturation, 1E-05) 
        || (!global::Shared.Numerics.NumberExtensions.IsNear(this.ColorBrightness, other.ColorBrightness, 1E-05) 
            || !global::Shared.Numerics.NumberExtensions.IsNear(this.ColorContrast, other.ColorContrast, 1E-05) 
            || !global::Shared.Numerics.NumberExtensions.IsNear(this.HueRotation, other.HueRotation, 1E-05))
        )
        return false;
      return this.On == other.On;
    }

    public override int GetHashCode()
    {
      // Mixes each field's hash with the multiplier 397 in a fixed field order.
      return ((((0 * 397 ^ this.ColorSaturation.GetHashCode()) * 397 ^ this.ColorBrightness.GetHashCode()) * 397 ^ this.ColorContrast.GetHashCode()) * 397 ^ this.HueRotation.GetHashCode()) * 397 ^ this.On.GetHashCode();
    }

    public bool IsIdentity()
    {
      // When On is false the settings are ignored, so a switched-off transform is identity
      // whatever its values.
      if (!this.On)
        return true;
      if (this.HasColorAdjustment())
        return false;
      return !this.HasHueRotation();
    }

    /// <summary>
    /// The name build C's callers use for IsIdentity.
    /// </summary>
    public bool Im6a()
    {
      return this.IsIdentity();
    }

    /// <summary>
    /// The name build C's callers use for CreateMatrix: the colour matrix the painters and colour
    /// filters apply.
    /// </summary>
    public double[][] em6R()
    {
      return this.CreateMatrix();
    }

    public ImageColorTransform()
    {
      // Saturation and contrast start at their neutral value 1, while brightness and hue keep the
      // default 0, so a new instance has no adjustment.
      this.ColorSaturation = 1.0;
      this.ColorContrast = 1.0;
    }
  }
}
