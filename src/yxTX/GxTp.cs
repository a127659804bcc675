/*
 * Creates named VxTl groups: each factory casts the name to string, builds child items with
 * VxTl.wWoK or VxTl.wWoQ, and attaches them with aWoN. OW7p takes no extras argument, so it fills
 * that argument with null images and then delegates to HW7r.
 */
#pragma warning disable CS1591 // To disable missing xml comment warnings.

namespace yxTX
{
  using global::Events;
  using mxTP;
  using ox7b;
  using SxTg;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using VxDz;
  using jxTc;
  public partial class GxTp : VxTl
  {
    private string name;

    public string Name
    {
      get
      {
        return this.name;
      }
      set
      {
        this.name = value;
      }
    }

    public GxTp(string name)
    {
      txDm.oWct5B();
      this.name = name;
    }

    public static GxTp HW7r(object menuName, object entries, Dictionary<string, fxTB> commands, object data, object extras)
    {
      VxTl[] references = VxTl.wWoK(entries, commands, data, extras);
      GxTp gxTp = new GxTp((string) menuName);
      gxTp.aWoN(references);
      return gxTp;
    }

    public static GxTp OW7p(object menuName, object entries, Dictionary<string, fxTB> commands, object data)
    {
      // Entries must be an Array. The extras array gets one null image per entry, so three entries
      // give three nulls and the arrays passed on keep the same length.
      int length = ((Array) entries).Length;
      IImage[] arrayGuard = new IImage[length];
      for (int index = 0; index < length; ++index)
        arrayGuard[index] = null;
      return GxTp.HW7r(menuName, entries, commands, data, arrayGuard);
    }

    public static GxTp cW7X(object menuName, List<fxTB> commandList, int order = 0)
    {
      GxTp gxTp = new GxTp((string) menuName);
      gxTp.aWoN(VxTl.wWoQ(commandList).ToArray<VxTl>());
      return gxTp;
    }
  }
}
