/*
 * Creates named jxTc.fxTB commands and indexes them by name and by shortcut value. fWHw builds
 * them in a fixed sequence. Each one goes through TWHM, directly or through the jWHh and hWHt
 * shortcut helpers. TWHM records the command in bWN2 and in the shortcut tables nWYf, AWY2 and
 * TWY5, and fWHw then stores the result through a private setter or property. The public getters
 * and RWHT read those stored commands back, and the static constructor prepares the shared XWNd
 * command and the qWNF string list.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace uxCs
{
  public partial class jxTz
  {
    /// <summary>
    /// Each private setter is paired with a public getter, so only this class assigns the field,
    /// here from fWHw. Until fWHw runs, a getter returns the field's default value.
    /// </summary>
    private void VWNv(jxTc.fxTB a)
    {
      this.kWYC = a;
    }

    public jxTc.fxTB KWNm()
    {
      return this.OWYb;
    }

    private void lWNW(jxTc.fxTB a)
    {
      this.OWYb = a;
    }

    public jxTc.fxTB mWNJ()
    {
      return this.sWYD;
    }

    private void dWNu(jxTc.fxTB a)
    {
      this.sWYD = a;
    }

    public jxTc.fxTB iWN4()
    {
      return this.eWY7;
    }

    private void wWNO(jxTc.fxTB a)
    {
      this.eWY7 = a;
    }

    public jxTc.fxTB BWNx()
    {
      return this.SWYo;
    }

    private void MWNa(jxTc.fxTB a)
    {
      this.SWYo = a;
    }

    public jxTc.fxTB kWNg()
    {
      return this.jWY8;
    }

    private void xWNP(jxTc.fxTB a)
    {
      this.jWY8 = a;
    }

    public jxTc.fxTB FWN3()
    {
      return this.aWYd;
    }

    private void tWN1(jxTc.fxTB a)
    {
      this.aWYd = a;
    }

    public jxTc.fxTB kWNQ()
    {
      return this.mWY9;
    }

    private void OWNG(jxTc.fxTB a)
    {
      this.mWY9 = a;
    }

    public jxTc.fxTB mWNI()
    {
      return this.nWYH;
    }

    private void KWNl(jxTc.fxTB a)
    {
      this.nWYH = a;
    }

    public jxTc.fxTB vWNC()
    {
      return this.JWYF;
    }

    private void iWNb(jxTc.fxTB a)
    {
      this.JWYF = a;
    }

    /// <summary>
    /// Unlike the getter and setter method pairs, this command is exposed as a property with a
    /// private setter, and fWHw assigns it last.
    /// </summary>
    public jxTc.fxTB ShowShapeSelector
    {
      get
      {
        return this.QWYV;
      }
      private set
      {
        this.QWYV = value;
      }
    }

    /// <summary>
    /// Registers every command in order. Each TWHM call writes into bWN2 and the shortcut tables as
    /// a side effect, so calling this twice would register each command again.
    /// </summary>
    private void fWHw()
    {
      // Builds shortcut info with no primary or secondary shortcut and no alternates. Uses differ
      // only in the boolean passed to vxT9.
      ixT2.vxT9 Unbound(bool flag) => new ixT2.vxT9(flag, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());

      // A command created with only a name gets TWHM's default empty NxTY. It lands in bWN2 but in
      // none of the shortcut tables.
      this.aWeD(this.TWHM(wxDc.FxDB.bJku(554478)));
      this.bWe8(this.TWHM(wxDc.FxDB.bJku(554498)));
      this.TWeH(this.TWHM(wxDc.FxDB.bJku(554534)));
      this.TriggerMouseIxCommand = this.TWHM(wxDc.FxDB.bJku(554554), Unbound(false));
      this.MWe5(this.TWHM(wxDc.FxDB.bJku(554600), Unbound(false)));
      this.TriggerIxStyleEdit = this.TWHM(wxDc.FxDB.bJku(554646), new LxTE.yxTh());
      this.cWen(this.TWHM(wxDc.FxDB.bJku(85904), Unbound(true)));
      this.GWe6(this.TWHM(wxDc.FxDB.bJku(85924), Unbound(true)));
      this.ERROR = this.TWHM(wxDc.FxDB.bJku(13144), Unbound(true));
      this.FWej(this.TWHM(wxDc.FxDB.bJku(328634), Unbound(false)));
      this.zWcw(this.TWHM(wxDc.FxDB.bJku(328746), Unbound(false)));
      this.BWcM(this.TWHM(wxDc.FxDB.bJku(330722)));
      this.GWc0(this.TWHM(wxDc.FxDB.bJku(554686), Unbound(false)));
      this.EWcJ(this.TWHM(wxDc.FxDB.bJku(554720)));
      this.vWc4(this.TWHM(wxDc.FxDB.bJku(554752)));
      this.rWcg(this.TWHM(wxDc.FxDB.bJku(16062)));
      this.yWcx(this.TWHM(wxDc.FxDB.bJku(16090)));
      this.nWc3(this.TWHM(wxDc.FxDB.bJku(554780)));
      this.mWcQ(this.TWHM(wxDc.FxDB.bJku(554804), Unbound(false)));
      this.UWcI(this.TWHM(wxDc.FxDB.bJku(554842), Unbound(false)));
      this.kWcC(this.TWHM(wxDc.FxDB.bJku(554882), Unbound(false)));
      this.qWc7(this.TWHM(wxDc.FxDB.bJku(554928), Unbound(false)));
      this.hWcd(this.TWHM(wxDc.FxDB.bJku(554968)));
      this.EWcF(this.TWHM(wxDc.FxDB.bJku(555000), Unbound(false)));
      this.kWcf(this.TWHM(wxDc.FxDB.bJku(555026), Unbound(false)));
      this.tWcc(this.TWHM(wxDc.FxDB.bJku(194486), Unbound(false)));
      // hWHt sets only a primary shortcut. The flag combination is kept as given, and its aW9e()
      // value decides which tables it joins.
      this.OWcn(this.hWHt(wxDc.FxDB.bJku(555062), AxKeys.U | AxKeys.Control | AxKeys.Alt));
      this.AWc6(this.hWHt(wxDc.FxDB.bJku(555088), AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control | AxKeys.Alt));
      this.pWcX(this.hWHt(wxDc.FxDB.bJku(555128), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control | AxKeys.Alt));
      this.LWNy(this.hWHt(wxDc.FxDB.bJku(555164), AxKeys.Cancel | AxKeys.Back | AxKeys.U | AxKeys.Control | AxKeys.Alt));
      // This reuses the name from the line above. Because bWN2 is written by indexer, RWHT returns
      // this later command for that name if both report the same Name.
      this.WWcL(this.TWHM(wxDc.FxDB.bJku(555164)));
      this.QWNt(this.TWHM(wxDc.FxDB.bJku(555194)));
      this.VWNv(this.TWHM(wxDc.FxDB.bJku(555230), Unbound(false), hVv.VV2.DT1g(wxDc.FxDB.bJku(550984))));
      this.dWNu(this.TWHM(wxDc.FxDB.bJku(193828)));
      this.lWNW(this.TWHM(wxDc.FxDB.bJku(193860)));
      this.wWNO(this.TWHM(wxDc.FxDB.bJku(555260)));
      this.MWNa(this.TWHM(wxDc.FxDB.bJku(555286)));
      this.xWNP(this.TWHM(wxDc.FxDB.bJku(555328)));
      this.OWNG(this.TWHM(wxDc.FxDB.bJku(555374)));
      // The primary shortcut is Control with D8, with no secondary and no alternates. The last
      // argument is the menu.
      this.tWN1(this.TWHM(wxDc.FxDB.bJku(555436), new ixT2.vxT9(false, new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.D8), (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g(wxDc.FxDB.bJku(190354))));
      // Arguments three to six are the menu, group, tab location and icon location, and the menu
      // and tab come from the same looked-up name. The single alternate repeats the primary flags
      // with Control swapped for MacControl.
      this.KWNl(this.jWHh(wxDc.FxDB.bJku(555478), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt, AxKeys.S, hVv.VV2.DT1g(wxDc.FxDB.bJku(555478)), wxDc.FxDB.bJku(379632), hVv.VV2.DT1g(wxDc.FxDB.bJku(555478)), wxDc.FxDB.bJku(336238), new AxKeys[]
      {
        AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Alt | AxKeys.MacControl
      }));
      this.iWNb(this.jWHh(wxDc.FxDB.bJku(197194), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt, AxKeys.C, hVv.VV2.DT1g(wxDc.FxDB.bJku(197194)), wxDc.FxDB.bJku(373082), hVv.VV2.DT1g(wxDc.FxDB.bJku(197194)), wxDc.FxDB.bJku(373052), new AxKeys[]
      {
        AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Alt | AxKeys.MacControl
      }));
      // This explicit empty NxTY matches the default TWHM would supply.
      this.ShowShapeSelector = this.TWHM(wxDc.FxDB.bJku(555492), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()));
    }

    /// <summary>
    /// Wraps key and altKey as the primary and secondary shortcuts and converts each altShortcuts
    /// entry into a CommandShortcut alternate.
    /// </summary>
    private jxTc.fxTB jWHh(string name, AxKeys key, AxKeys altKey, string menu = null, string group = null, string tabLocation = null, string iconLocation = null, params AxKeys[] altShortcuts)
    {
      MelsaVan.Commands.Shortcuts.CommandShortcut shortcut = new MelsaVan.Commands.Shortcuts.CommandShortcut(key);
      MelsaVan.Commands.Shortcuts.CommandShortcut altShortcut = new MelsaVan.Commands.Shortcuts.CommandShortcut(altKey);
      return this.TWHM(name, new uxTo.NxTY(shortcut, altShortcut, Wgh.zgc.vTqL<MelsaVan.Commands.Shortcuts.CommandShortcut>(Wgh.zgc.Select<AxKeys, MelsaVan.Commands.Shortcuts.CommandShortcut>(altShortcuts, (AxKeys keys) => new MelsaVan.Commands.Shortcuts.CommandShortcut(keys)))), menu, group, tabLocation, iconLocation);
    }

    /// <summary>
    /// Works like jWHh but passes null as the secondary shortcut.
    /// </summary>
    private jxTc.fxTB hWHt(string name, AxKeys key, string menu = null, string group = null, string tabLocation = null, string iconLocation = null, params AxKeys[] altShortcuts)
    {
      MelsaVan.Commands.Shortcuts.CommandShortcut shortcut = new MelsaVan.Commands.Shortcuts.CommandShortcut(key);
      return this.TWHM(name, new uxTo.NxTY(shortcut, null, Wgh.zgc.vTqL<MelsaVan.Commands.Shortcuts.CommandShortcut>(Wgh.zgc.Select<AxKeys, MelsaVan.Commands.Shortcuts.CommandShortcut>(altShortcuts, (AxKeys altShortcut) => new MelsaVan.Commands.Shortcuts.CommandShortcut(altShortcut)))), menu, group, tabLocation, iconLocation);
    }

    /// <summary>
    /// Creates the command and indexes it, then returns it so the caller can store it. A null
    /// shortcuts argument is replaced by an empty NxTY, so command.Info is built from non-null
    /// input.
    /// </summary>
    public jxTc.fxTB TWHM(string name, MelsaVan.Commands.Command shortcuts = null, string menu = null, string group = null, string tabLocation = null, string iconLocation = null)
    {
      // Only group and iconLocation pass through rvCz. Menu and tabLocation go to the constructor
      // unchanged.
      jxTc.fxTB command = new jxTc.fxTB(name, shortcuts ?? new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), menu, uvO.Hv0.rvCz(group), tabLocation, uvO.Hv0.rvCz(iconLocation));
      // Indexer assignment replaces any earlier command with the same Name rather than failing.
      this.bWN2[command.Name] = command;
      // A shortcut whose aW9e() is 0 counts as unbound and is left out of every table.
      bool flag = command.Info.Shortcut != null && command.Info.Shortcut.aW9e() != 0;
      if (flag)
      {
        this.nWYf.Add(command.Info.Shortcut.aW9e(), command);
        int key = (int)command.Info.Shortcut.Key;
        // Integer key codes 34 through 43 inclusive also get a TWY5 entry keyed by lWHy. For
        // example, key code 40 adds entries to both nWYf and TWY5, while 44 adds only to nWYf.
        bool flag2 = key >= 34 && key <= 43;
        if (flag2)
        {
          this.TWY5.Add(this.lWHy(command.Info.Shortcut), command);
        }
      }
      // The secondary shortcut goes only into AWY2, under its aW9e() value.
      bool flag3 = command.Info.RW9W() != null && command.Info.RW9W().aW9e() != 0;
      if (flag3)
      {
        this.AWY2.Add(command.Info.RW9W().aW9e(), command);
      }
      // Alternates whose aW9e() is 0 are filtered out first. The rest share TWY5 with the
      // range-matched primaries above.
      bool flag4 = !Wgh.zgc.IsEmpty(command.Info.rW9u());
      if (flag4)
      {
        Wgh.zgc.IT4E<MelsaVan.Commands.Shortcuts.CommandShortcut>(Wgh.zgc.bTuF<MelsaVan.Commands.Shortcuts.CommandShortcut>(command.Info.rW9u(), (MelsaVan.Commands.Shortcuts.CommandShortcut shortcut) => shortcut.aW9e() != 0), delegate(MelsaVan.Commands.Shortcuts.CommandShortcut shortcut)
        {
          this.TWY5.Add(shortcut.aW9e(), command);
        });
      }
      return command;
    }

    /// <summary>
    /// Combines nW92() of the shortcut with the value KTDR derives from its Key by bitwise OR to
    /// form the TWY5 key.
    /// </summary>
    private AxKeys lWHy(MelsaVan.Commands.Shortcuts.CommandShortcut shortcut)
    {
      return shortcut.nW92() | DNa.wNu.KTDR(shortcut.Key);
    }

    /// <summary>
    /// Looks the command up in bWN2, so it finds only names TWHM has already registered, normally
    /// after fWHw has run.
    /// </summary>
    public jxTc.fxTB RWHT(string commandName)
    {
      return this.bWN2[commandName];
    }

    /// <summary>
    /// Runs once before the type is first used, setting the static fields shared by all instances.
    /// </summary>
    static jxTz()
    {
      jxTz.XWNd = new jxTc.fxTB(wxDc.FxDB.bJku(19750), MelsaVan.Commands.Command.WW9C, wxDc.FxDB.bJku(19750), null, null, null);
      jxTz.MWN9 = hVv.VV2.DT1g(wxDc.FxDB.bJku(555530));
      jxTz.TWNH = hVv.VV2.DT1g(wxDc.FxDB.bJku(555548));
      List<string> list = new List<string>();
      list.Add(wxDc.FxDB.bJku(555578));
      list.Add(wxDc.FxDB.bJku(555588));
      list.Add(wxDc.FxDB.bJku(318014));
      list.Add(wxDc.FxDB.bJku(555598));
      list.Add(wxDc.FxDB.bJku(31074));
      list.Add(wxDc.FxDB.bJku(555608));
      list.Add(wxDc.FxDB.bJku(555620));
      list.Add(wxDc.FxDB.bJku(555632));
      list.Add(wxDc.FxDB.bJku(555644));
      list.Add(wxDc.FxDB.bJku(555656));
      list.Add(wxDc.FxDB.bJku(54606));
      // MWN9 and TWNH follow the eleven looked-up entries, which is why they are assigned before
      // the list is built.
      list.Add(jxTz.MWN9);
      list.Add(jxTz.TWNH);
      jxTz.qWNF = list;
      // Uses the same lookup as the fifth qWNF entry, so AWNV equals that list element.
      jxTz.AWNV = wxDc.FxDB.bJku(31074);
    }
  }
}
