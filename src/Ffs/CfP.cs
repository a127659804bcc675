/*
 * Serializes values into a compact text form in which each distinct value is written as a short
 * generated name, and the values themselves appear once, in a table written at the end. The
 * constructor opens the output with '[', and the eF6a overloads, OF6y, jF6f and the begin/end
 * pairs then write entries through the writer returned by s2i0. Finish appends the name-to-value
 * table and the closing ']'. Names come from a per-instance counter encoded in base 52 that skips
 * a fixed reserved set, and a dictionary maps each value to its name so repeats reuse it.
 */
namespace Ffs
{
  public class CfP : ufv.Qfh
  {
    /// <summary>
    /// Shared by all instances; GetShortName never hands out a generated name that is in this set.
    /// </summary>
    private static readonly BGc.IGt<string> reservedNames;
    private bool isFinished;
    /// <summary>
    /// Only ever increases, so a value skipped because it was reserved is never tried again.
    /// </summary>
    private int nameCounter;
    /// <summary>
    /// Keys are boxed values compared with Equals, so a boxed int 5 and a boxed long 5 are
    /// different keys and get different names.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<object, string> shortNames;
    private readonly System.Collections.Generic.Dictionary<System.Guid, string> guidNames;

    static CfP()
    {
      Lraj.eraw.uYtZJ6();
      BGc.IGt<string> names = new BGc.IGt<string>();
      // The order of entries has no effect; only membership is checked.
      names.Add(fraD.xraI.qESJ(222252));
      names.Add(fraD.xraI.qESJ(222272));
      names.Add(fraD.xraI.qESJ(222284));
      names.Add(fraD.xraI.qESJ(222308));
      names.Add(fraD.xraI.qESJ(222322));
      names.Add(fraD.xraI.qESJ(222340));
      names.Add(fraD.xraI.qESJ(222352));
      names.Add(fraD.xraI.qESJ(222362));
      names.Add(fraD.xraI.qESJ(222378));
      names.Add(fraD.xraI.qESJ(222392));
      names.Add(fraD.xraI.qESJ(222408));
      names.Add(fraD.xraI.qESJ(222430));
      names.Add(fraD.xraI.qESJ(222458));
      names.Add(fraD.xraI.qESJ(222470));
      names.Add(fraD.xraI.qESJ(222488));
      names.Add(fraD.xraI.qESJ(222498));
      names.Add(fraD.xraI.qESJ(222510));
      names.Add(fraD.xraI.qESJ(61790));
      names.Add(fraD.xraI.qESJ(222522));
      names.Add(fraD.xraI.qESJ(222534));
      names.Add(fraD.xraI.qESJ(222548));
      names.Add(fraD.xraI.qESJ(222562));
      names.Add(fraD.xraI.qESJ(222576));
      names.Add(fraD.xraI.qESJ(222592));
      names.Add(fraD.xraI.qESJ(222608));
      names.Add(fraD.xraI.qESJ(222620));
      names.Add(fraD.xraI.qESJ(222638));
      names.Add(fraD.xraI.qESJ(222648));
      names.Add(fraD.xraI.qESJ(222670));
      names.Add(fraD.xraI.qESJ(222684));
      names.Add(fraD.xraI.qESJ(31236));
      names.Add(fraD.xraI.qESJ(1678));
      names.Add(fraD.xraI.qESJ(222698));
      names.Add(fraD.xraI.qESJ(222712));
      names.Add(fraD.xraI.qESJ(214878));
      names.Add(fraD.xraI.qESJ(222722));
      names.Add(fraD.xraI.qESJ(222732));
      names.Add(fraD.xraI.qESJ(222752));
      names.Add(fraD.xraI.qESJ(222772));
      names.Add(fraD.xraI.qESJ(222790));
      names.Add(fraD.xraI.qESJ(222806));
      names.Add(fraD.xraI.qESJ(222826));
      names.Add(fraD.xraI.qESJ(222838));
      names.Add(fraD.xraI.qESJ(222860));
      names.Add(fraD.xraI.qESJ(222870));
      names.Add(fraD.xraI.qESJ(222888));
      names.Add(fraD.xraI.qESJ(222896));
      names.Add(fraD.xraI.qESJ(222912));
      names.Add(fraD.xraI.qESJ(222924));
      names.Add(fraD.xraI.qESJ(222940));
      names.Add(fraD.xraI.qESJ(222964));
      names.Add(fraD.xraI.qESJ(222980));
      names.Add(fraD.xraI.qESJ(223000));
      names.Add(fraD.xraI.qESJ(223008));
      names.Add(fraD.xraI.qESJ(223024));
      names.Add(fraD.xraI.qESJ(223038));
      names.Add(fraD.xraI.qESJ(223052));
      names.Add(fraD.xraI.qESJ(158568));
      names.Add(fraD.xraI.qESJ(223068));
      names.Add(fraD.xraI.qESJ(223084));
      reservedNames = names;
    }

    public CfP(System.IO.TextWriter a)
      : base(a)
    {
      Lraj.eraw.uYtZJ6();
      this.shortNames = new System.Collections.Generic.Dictionary<object, string>();
      this.guidNames = new System.Collections.Generic.Dictionary<System.Guid, string>();
      // The opening bracket is written here, so it precedes everything, including the table that
      // Finish writes.
      this.WriteStart();
    }

    private void WriteStart()
    {
      this.s2i0().K2Ru("[");
    }

    /// <summary>
    /// Must be the last call: a value written after it would get a name that never reaches the
    /// table.
    /// </summary>
    public override void Finish()
    {
      this.isFinished = true;
      this.s2i0().q2RR(fraD.xraI.qESJ(222160), System.Array.Empty<object>());
      this.WriteNameTable();
      this.s2i0().K2Ru("]");
    }

    private void WriteNameTable()
    {
      // With no values written, nothing is added, and the output is just the opening text, the
      // Finish text and ']'.
      if (this.shortNames.Count == 0)
        return;
      bool isFirst = true;
      this.s2i0().K2Ru(",");
      foreach (System.Collections.Generic.KeyValuePair<object, string> keyValuePair in this.shortNames)
      {
        // The separator goes before every pair except the first, so none trails the last pair.
        if (isFirst)
          isFirst = false;
        else
          this.s2i0().K2Ru(fraD.xraI.qESJ(3172));
        this.s2i0().K2Ru(keyValuePair.Value);
        this.s2i0().K2Ru(":");
        // The table maps each short name back to the value it replaced.
        this.WriteKey(keyValuePair.Key);
      }
      this.s2i0().K2Ru("}");
    }

    private void WriteGuid(System.Guid a)
    {
      string str = this.FormatGuid(a);
      this.U2ia(str, true);
    }

    /// <summary>
    /// The "D" format gives 32 hex digits in 8-4-4-4-12 hyphenated groups.
    /// </summary>
    private string FormatGuid(System.Guid a) => a.ToString("D").ToLower();

    private void WriteKey(object a)
    {
      if (a is System.Guid)
      {
        this.WriteGuid((System.Guid) a);
        return;
      }
      // Unsigned ints, which the int overload of eF6a produces when its flag is set, get their own
      // formatting here.
      if (a is uint)
      {
        ifn.jfx local = this.s2i0();
        string str = "\"";
        uint num = (uint) a;
        string @string = num.ToString(fraD.xraI.qESJ(31700));
        local.K2Ru(str + @string);
        return;
      }
      this.F2iB(a);
    }

    private string GetShortName(object a)
    {
      string @string;
      if (!this.shortNames.TryGetValue(a, out @string))
      {
        do
        {
          // The counter is advanced before encoding, so the first name is the encoding of 1, not
          // 0.
          int num = this.nameCounter + 1;
          this.nameCounter = num;
          @string = Shared.Radix.RadixEncoder.Encode(num, 52U, Shared.Radix.RadixEncoder.Ordering.LowerUpperNumbers);
        }
        while (CfP.reservedNames.Contains(@string));
        this.shortNames.Add(a, @string);
      }
      return @string;
    }

    private void WriteSeparator()
    {
      Quaratia.IO.StateFlags stateFlags = this.P2iA();
      // When both state checks hold, no separator is written.
      if (rfk.ufA.Q2i1(stateFlags) && rfk.ufA.r2iR(stateFlags))
        return;
      if (rfk.ufA.s2il(stateFlags))
        this.L2iJ();
      else
        this.s2i0().Q2RE(',');
    }

    private void WriteName(object a)
    {
      this.s2i0().K2Ru(this.GetShortName(a));
    }

    private void WriteValue(object a)
    {
      this.WriteSeparator();
      // Equal values get the same name, so a repeated value adds no new table entry.
      string str = this.GetShortName(a);
      this.s2i0().K2Ru(str);
      this.c2i4();
    }

    public override void OF6y(string a, bool b = false)
    {
      this.WriteSeparator();
      this.WriteName((object) a);
      this.s2i0().Q2RE(',');
      this.w2iS();
    }

    public override void OF6y(System.Guid a)
    {
      // The Guid is keyed by its formatted string, so it shares a name with that same string
      // passed directly.
      this.OF6y(this.FormatGuid(a));
    }

    public override void eF6a(string a, bool b = false)
    {
      // A null string is written as an empty object rather than given a name.
      if (a == null)
      {
        this.jF6f();
        return;
      }
      this.WriteValue((object) a);
    }

    public override void eF6a(long a, bool b = false)
    {
      object a1;
      // With the flag set, the bits are reread as unsigned, so -1 becomes 18446744073709551615 and
      // is keyed apart from the signed -1.
      if (b)
        a1 = (object) (ulong) a;
      else
        a1 = (object) a;
      this.WriteValue(a1);
    }

    public override void eF6a(int a, bool b = false)
    {
      object a1;
      // With the flag set, -1 becomes 4294967295u, which WriteKey then formats through its uint
      // branch.
      if (b)
        a1 = (object) (uint) a;
      else
        a1 = (object) a;
      this.WriteValue(a1);
    }

    public override void eF6a(double a) => this.WriteValue((object) a);

    public override void eF6a(bool a) => this.WriteValue((object) a);

    public override void eF6a(System.DateTime a)
    {
      this.WriteValue((object) a);
    }

    public override void eF6a(System.Guid a) => this.WriteValue((object) a);

    public override void jF6f()
    {
      this.WriteSeparator();
      this.s2i0().K2Ru("{}");
      this.c2i4();
    }

    public override void WF64()
    {
      this.WriteSeparator();
      this.s2i0().K2Ru("[");
      // The new state marks the first entry, so the first value inside writes no leading
      // separator.
      this.o2id(Quaratia.IO.StateFlags.IsFirst | Quaratia.IO.StateFlags.WritingObject);
    }

    public override void HF62()
    {
      // Ends the object opened by WF64, then calls i2ik and c2i4 in the same order KF6G does.
      this.s2i0().Q2RE(')');
      this.i2ik();
      this.c2i4();
    }

    public override void vF6t()
    {
      this.WriteSeparator();
      this.s2i0().Q2RE('[');
      // Same steps as WF64, except the state is marked as an array.
      this.o2id(Quaratia.IO.StateFlags.IsFirst | Quaratia.IO.StateFlags.WritingArray);
    }

    public override void KF6G()
    {
      this.s2i0().Q2RE(']');
      this.i2ik();
      this.c2i4();
    }
  }
}
