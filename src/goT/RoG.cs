/*
 * Holds eleven strings and two flags on an object derived from gxsT, sets default values for the
 * strings when it is built, and exposes each field through a getter and setter pair.
 * CommitObjectData writes text1 to text9 and both flags into the store returned by Lmsk() under
 * fixed keys, and LoadObjectData reads them back under the same keys. The flags are stored as the
 * text from bool.ToString() and parsed back, and they are read only when the stored version
 * reaches lN7.wTbG.
 */
using System;
using System.Runtime.CompilerServices;
using wxDc;
using gzw;
using VxDz;
using hVv;
using pxsC;
using iNq;
using Scalars;
using fXY;
using QxsL;

namespace goT
{
  [Serializable]
  public class RoG : gxsT
  {
    /// <summary>
    /// Each default value is the result of VV2.DT1g applied to a FxDB.bJku lookup, and both
    /// constructors assign the same values.
    /// </summary>
    private string text1;
    private string text2;
    private string text3;
    private string text4;
    private string text5;
    private string text6;
    private string text7;
    private string text8;
    private string text9;
    private string text10;
    private string text11;
    /// <summary>
    /// flag1 keeps the language default of false, while both constructors set flag2 to true.
    /// </summary>
    private bool flag1;
    private bool flag2;
    private static RoG instance;

    /// <summary>
    /// Both constructors call txDm.oWct5B() first and then assign the same defaults, so a change to
    /// one list must also be made in the other.
    /// </summary>
    public RoG(qzn owner)
      : base(owner)
    {
      txDm.oWct5B();
      this.text1 = VV2.DT1g(FxDB.bJku(311178));
      this.text2 = VV2.DT1g(FxDB.bJku(311208));
      this.text3 = VV2.DT1g(FxDB.bJku(311238));
      this.text4 = VV2.DT1g(FxDB.bJku(311268));
      this.text5 = VV2.DT1g(FxDB.bJku(157570));
      this.text6 = VV2.DT1g(FxDB.bJku(157608));
      this.text7 = VV2.DT1g(FxDB.bJku(157642));
      this.text8 = VV2.DT1g(FxDB.bJku(157686));
      this.text9 = VV2.DT1g(FxDB.bJku(137856));
      this.text10 = VV2.DT1g(FxDB.bJku(311298));
      this.text11 = VV2.DT1g(FxDB.bJku(311340));
      this.flag2 = true;
    }

    /// <summary>
    /// Works like the first constructor, except that the given id is also passed to the base
    /// constructor.
    /// </summary>
    public RoG(qzn owner, Guid id)
      : base(owner, id)
    {
      txDm.oWct5B();
      this.text1 = VV2.DT1g(FxDB.bJku(311178));
      this.text2 = VV2.DT1g(FxDB.bJku(311208));
      this.text3 = VV2.DT1g(FxDB.bJku(311238));
      this.text4 = VV2.DT1g(FxDB.bJku(311268));
      this.text5 = VV2.DT1g(FxDB.bJku(157570));
      this.text6 = VV2.DT1g(FxDB.bJku(157608));
      this.text7 = VV2.DT1g(FxDB.bJku(157642));
      this.text8 = VV2.DT1g(FxDB.bJku(157686));
      this.text9 = VV2.DT1g(FxDB.bJku(137856));
      this.text10 = VV2.DT1g(FxDB.bJku(311298));
      this.text11 = VV2.DT1g(FxDB.bJku(311340));
      this.flag2 = true;
    }

    /// <summary>
    /// Each getter returns its field unchanged, and each setter stores the value without checking
    /// it, so null or empty strings reach CommitObjectData as they are.
    /// </summary>
    [SpecialName]
    public string T0DR() => this.text1;

    [SpecialName]
    public void y0Dx(string value)
    {
      this.text1 = value;
    }

    [SpecialName]
    public string L0Di() => this.text2;

    [SpecialName]
    public void U0Dg(string value)
    {
      this.text2 = value;
    }

    [SpecialName]
    public string F0Dk() => this.text3;

    [SpecialName]
    public void b0D3(string value)
    {
      this.text3 = value;
    }

    [SpecialName]
    public string b0DK() => this.text4;

    [SpecialName]
    public void m0DQ(string value)
    {
      this.text4 = value;
    }

    [SpecialName]
    public string K0DE() => this.text5;

    [SpecialName]
    public void K0DI(string value)
    {
      this.text5 = value;
    }

    /// <summary>
    /// This pair and the next one access text10 and text11, and they come before the text6 pair, so
    /// the order of the accessors does not follow the order of the fields.
    /// </summary>
    [SpecialName]
    public string V0DZ() => this.text10;

    [SpecialName]
    public void G0DC(string value)
    {
      this.text10 = value;
    }

    [SpecialName]
    public string H0DD() => this.text11;

    [SpecialName]
    public void Y0D7(string value)
    {
      this.text11 = value;
    }

    [SpecialName]
    public string r0D8() => this.text6;

    [SpecialName]
    public void M0Dd(string value)
    {
      this.text6 = value;
    }

    [SpecialName]
    public string c0DH() => this.text7;

    [SpecialName]
    public void h0DF(string value)
    {
      this.text7 = value;
    }

    [SpecialName]
    public string v0D2() => this.text8;

    [SpecialName]
    public void u0Df(string value)
    {
      this.text8 = value;
    }

    [SpecialName]
    public string K0De() => this.text9;

    [SpecialName]
    public void I0Dc(string value)
    {
      this.text9 = value;
    }

    [SpecialName]
    public bool Y0DS() => this.flag1;

    [SpecialName]
    public void l0Dn(bool value)
    {
      this.flag1 = value;
    }

    [SpecialName]
    public bool w0DY() => this.flag2;

    [SpecialName]
    public void P0D6(bool value)
    {
      this.flag2 = value;
    }

    /// <summary>
    /// The value is looked up through FxDB.bJku on every read.
    /// </summary>
    public override string TypeName => FxDB.bJku(301276);

    public override void CommitObjectData()
    {
      // Each key number used here is repeated in LoadObjectData, so changing it on only one side
      // makes the load read a different entry.
      this.Lmsk().CszB(FxDB.bJku(311384), global::Scalars.ScalarValue.prv(this.text1));
      this.Lmsk().CszB(FxDB.bJku(311416), global::Scalars.ScalarValue.prv(this.text2));
      this.Lmsk().CszB(FxDB.bJku(311448), global::Scalars.ScalarValue.prv(this.text3));
      this.Lmsk().CszB(FxDB.bJku(311480), global::Scalars.ScalarValue.prv(this.text4));
      this.Lmsk().CszB(FxDB.bJku(311512), global::Scalars.ScalarValue.prv(this.text5));
      this.Lmsk().CszB(FxDB.bJku(311554), global::Scalars.ScalarValue.prv(this.text6));
      this.Lmsk().CszB(FxDB.bJku(311580), global::Scalars.ScalarValue.prv(this.text7));
      this.Lmsk().CszB(FxDB.bJku(311620), global::Scalars.ScalarValue.prv(this.text8));
      this.Lmsk().CszB(FxDB.bJku(311660), global::Scalars.ScalarValue.prv(this.text9));
      // ToString gives "True" or "False", and bool.Parse in LoadObjectData accepts both.
      this.Lmsk().CszB(FxDB.bJku(311688), global::Scalars.ScalarValue.prv(this.flag1.ToString()));
      this.Lmsk().CszB(FxDB.bJku(311730), global::Scalars.ScalarValue.prv(this.flag2.ToString()));
    }

    public override void LoadObjectData()
    {
      this.text1 = (string) this.Lmsk().Vszu(FxDB.bJku(311384));
      this.text2 = (string) this.Lmsk().Vszu(FxDB.bJku(311416));
      this.text3 = (string) this.Lmsk().Vszu(FxDB.bJku(311448));
      this.text4 = (string) this.Lmsk().Vszu(FxDB.bJku(311480));
      this.text5 = (string) this.Lmsk().Vszu(FxDB.bJku(311512));
      this.text6 = (string) this.Lmsk().Vszu(FxDB.bJku(311554));
      this.text7 = (string) this.Lmsk().Vszu(FxDB.bJku(311580));
      this.text8 = (string) this.Lmsk().Vszu(FxDB.bJku(311620));
      this.text9 = (string) this.Lmsk().Vszu(FxDB.bJku(311660));
      // When the version from omwB().JmyK() is below lN7.wTbG, the method returns here and both
      // flags keep the values they held before the load, for example true for flag2 on a newly
      // constructed object.
      if (!(this.Lmsk().omwB().JmyK() >= lN7.wTbG))
        return;
      // bool.Parse throws if the stored entry is null or is not a boolean word.
      this.flag1 = bool.Parse((string) this.Lmsk().Vszu(FxDB.bJku(311688)));
      this.flag2 = bool.Parse((string) this.Lmsk().Vszu(FxDB.bJku(311730)));
    }

    /// <summary>
    /// Returns true while the static instance field holds null; YycX returns that field as it is,
    /// which may be null.
    /// </summary>
    internal static bool sycY() => RoG.instance == null;

    internal static RoG YycX() => RoG.instance;
  }
}
