/*
 * Builds and indexes the command set of VMnk. The instance constructor runs InitializeCommands,
 * which creates each command through aMex, either directly or through the two shortcut helpers.
 * aMex files every command under its name in SMlX, and files its nonzero key combinations in the
 * tables EMDZ, FMDS and kMDX. The numbered setters and the getters beside them only store and
 * return the resulting RMfD objects. A static constructor prepares shared values and a name list,
 * and two static members test and return the instance held in qHMY.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;

#region

using HMfC;
using ButtonCommands;
using eVaz;
using CommandModel.Shortcuts;
using Quaratia.Constants;
using pU1q;

// ReSharper disable CheckNamespace

#endregion

namespace OMn7 
{

  public partial class VMnk 
  {
    #region Commands

    /// <summary>
    /// Each SetCommandN stores one RMfD field and is called only from InitializeCommands here; the
    /// public getter beside it returns that same field. tMDd, set by SetCommand0, has no getter in
    /// this part.
    /// </summary>
    private void SetCommand0(RMfD command) 
    {
      this.tMDd = command;
    }

    public RMfD OMlI() 
    {
      return KMDm;
    }

    private void SetCommand1(RMfD command) 
    {
      this.KMDm = command;
    }

    public RMfD mMlU() 
    {
      return IMDh;
    }

    private void SetCommand2(RMfD command) 
    {
      this.IMDh = command;
    }

    public RMfD JMlM() 
    {
      return jMDo;
    }

    private void SetCommand3(RMfD command) 
    {
      this.jMDo = command;
    }

    public RMfD DMlF() 
    {
      return RMDQ;
    }

    private void SetCommand4(RMfD command) 
    {
      this.RMDQ = command;
    }

    public RMfD OMlH() 
    {
      return uMDf;
    }

    private void SetCommand5(RMfD command) 
    {
      this.uMDf = command;
    }

    public RMfD wMlb() 
    {
      return uMDv;
    }

    private void SetCommand6(RMfD command) 
    {
      this.uMDv = command;
    }

    public RMfD bMlY() 
    {
      return qMDn;
    }

    private void SetCommand7(RMfD command) 
    {
      this.qMDn = command;
    }

    public RMfD WMlE() 
    {
      return wMDe;
    }

    private void SetCommand8(RMfD command) 
    {
      this.wMDe = command;
    }

    public RMfD NMld() 
    {
      return GMD0;
    }

    private void SetCommand9(RMfD command) 
    {
      this.GMD0 = command;
    }

    /// <summary>
    /// The setter is private, and within this part it is assigned once, at the end of
    /// InitializeCommands.
    /// </summary>
    public RMfD ShowShapeSelector 
    {
      get
      {
        return this.VMDW;
      }
      private set
      {
        this.VMDW = value;
      }
    }

    /// <summary>
    /// Every command passes through aMex, so creating a command here also files it in the name and
    /// key tables as a side effect. The setters are not called in numeric order: SetCommand2 runs
    /// before SetCommand1, and SetCommand7 runs before SetCommand6.
    /// </summary>
    private void InitializeCommands() {
      this.XMuh(this.aMex(lLQ0.ELQe.ULf1(542560)));
      this.xMuf(this.aMex(lLQ0.ELQe.ULf1(542580)));
      this.TMue(this.aMex(lLQ0.ELQe.ULf1(542616)));
      // Some commands are assigned straight to properties instead of through setter methods. They
      // still go through aMex, so they are indexed the same way.
      this.TriggerMouseIxCommand = this.aMex(lLQ0.ELQe.ULf1(542636), new CheckCommands.CheckCommand(false));
      this.FMuS(this.aMex(lLQ0.ELQe.ULf1(542682), new CheckCommands.CheckCommand(false)));
      this.TriggerIxStyleEdit = this.aMex(lLQ0.ELQe.ULf1(542728), new StyleEditCommands.StyleEditCommand());
      this.tMuk(this.aMex(lLQ0.ELQe.ULf1(84988), new CheckCommands.CheckCommand(true)));
      this.qMuC(this.aMex(lLQ0.ELQe.ULf1(85008), new CheckCommands.CheckCommand(true)));
      this.ERROR = this.aMex(lLQ0.ELQe.ULf1(12198), new CheckCommands.CheckCommand(true));
      this.aMu4(this.aMex(lLQ0.ELQe.ULf1(336366), new CheckCommands.CheckCommand(false)));
      this.nMu2(this.aMex(lLQ0.ELQe.ULf1(336478), new CheckCommands.CheckCommand(false)));
      this.cMKx(this.aMex(lLQ0.ELQe.ULf1(338454)));
      this.WMKN(this.aMex(lLQ0.ELQe.ULf1(542768), new CheckCommands.CheckCommand(false)));
      this.PMKU(this.aMex(lLQ0.ELQe.ULf1(542802)));
      this.OMKM(this.aMex(lLQ0.ELQe.ULf1(542834)));
      this.wMKH(this.aMex(lLQ0.ELQe.ULf1(15116)));
      this.cMKF(this.aMex(lLQ0.ELQe.ULf1(15144)));
      this.TMKb(this.aMex(lLQ0.ELQe.ULf1(542862)));
      this.VMKY(this.aMex(lLQ0.ELQe.ULf1(542886), new CheckCommands.CheckCommand(false)));
      this.xMKE(this.aMex(lLQ0.ELQe.ULf1(542924), new CheckCommands.CheckCommand(false)));
      this.eMKd(this.aMex(lLQ0.ELQe.ULf1(542964), new CheckCommands.CheckCommand(false)));
      this.AMKo(this.aMex(lLQ0.ELQe.ULf1(543010), new CheckCommands.CheckCommand(false)));
      this.kMKv(this.aMex(lLQ0.ELQe.ULf1(543050)));
      this.WMK0(this.aMex(lLQ0.ELQe.ULf1(543082), new CheckCommands.CheckCommand(false)));
      this.PMKZ(this.aMex(lLQ0.ELQe.ULf1(543108), new CheckCommands.CheckCommand(false)));
      this.uMKK(this.aMex(lLQ0.ELQe.ULf1(200290), new CheckCommands.CheckCommand(false)));
      // From here, AddShortcutCommand gives each command a primary key combination built by OR-ing
      // AxKeys flags. aMex indexes that combination only when its KeyData is nonzero.
      this.mMKk(this.AddShortcutCommand(lLQ0.ELQe.ULf1(543144), AxKeys.U | AxKeys.Control | AxKeys.Alt));
      this.JMKC(this.AddShortcutCommand(lLQ0.ELQe.ULf1(543170), AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control | AxKeys.Alt));
      this.MMKP(this.AddShortcutCommand(lLQ0.ELQe.ULf1(543210), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control | AxKeys.Alt));
      this.dMlr(this.AddShortcutCommand(lLQ0.ELQe.ULf1(543246), AxKeys.Cancel | AxKeys.Back | AxKeys.U | AxKeys.Control | AxKeys.Alt));
      // This passes the same name string as the previous call but adds no shortcut. aMex therefore
      // writes the SMlX entry for that name a second time.
      this.SMK8(this.aMex(lLQ0.ELQe.ULf1(543246)));
      this.uMKp(this.aMex(lLQ0.ELQe.ULf1(543276)));
      // The third argument fills aMex's description parameter. Here it is a value fetched through
      // AIVB.sIVi.UIVh rather than a raw string.
      this.SetCommand0(this.aMex(lLQ0.ELQe.ULf1(543312), new CheckCommands.CheckCommand(false), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(539080))));
      this.SetCommand2(this.aMex(lLQ0.ELQe.ULf1(199632)));
      this.SetCommand1(this.aMex(lLQ0.ELQe.ULf1(199664)));
      this.SetCommand3(this.aMex(lLQ0.ELQe.ULf1(543342)));
      this.SetCommand4(this.aMex(lLQ0.ELQe.ULf1(543368)));
      this.SetCommand5(this.aMex(lLQ0.ELQe.ULf1(543410)));
      this.SetCommand7(this.aMex(lLQ0.ELQe.ULf1(543456)));
      // This check command carries its own CommandShortcut of Control with D8, built inside
      // CheckCommand instead of through a helper.
      this.SetCommand6(this.aMex(lLQ0.ELQe.ULf1(543518), new CheckCommands.CheckCommand(false, new CommandShortcut(AxKeys.Control, AxKeys.D8)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(196154))));
      // After the name, the key and the alternate key, the four strings follow, and the final flag
      // combination falls into the params altShortcuts array. aMex then files that combination in
      // FMDS as an additional shortcut.
      this.SetCommand8(this.AddCommandWithAlternateKey(
        lLQ0.ELQe.ULf1(543560),
        AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt,
        AxKeys.S,
        AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(543560)),
        lLQ0.ELQe.ULf1(387904),
        AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(543560)),
        lLQ0.ELQe.ULf1(343876),
        AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Alt | AxKeys.MacControl));
      this.SetCommand9(this.AddCommandWithAlternateKey(
        lLQ0.ELQe.ULf1(203040),
        AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt,
        AxKeys.C,
        AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(203040)),
        lLQ0.ELQe.ULf1(381260),
        AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(203040)),
        lLQ0.ELQe.ULf1(381230),
        AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Alt | AxKeys.MacControl));
      // The empty ButtonCommand passed here matches what aMex would build anyway when defaultKeys
      // is null.
      this.ShowShapeSelector = this.aMex(lLQ0.ELQe.ULf1(543574), new ButtonCommand(null, null, Array.Empty<CommandShortcut>()));
    }

    #endregion

    #region Shortcut Helpers

    /// <summary>
    /// Wraps key as the primary CommandShortcut with no alternate. The four strings are forwarded
    /// by position into aMex's description, legacyName, extraDescription and helpTopic slots.
    /// </summary>
    private RMfD AddShortcutCommand(
      string name,
      AxKeys key,
      string shortDescription = null,
      string verboseDescription = null,
      string legacyName = null,
      string helpTopic = null,
      params AxKeys[] altShortcuts)
    {
      // Each AxKeys value in altShortcuts is turned into its own CommandShortcut, and the result
      // becomes the command's list of extra shortcuts.
      return this.aMex(name, new ButtonCommand(new CommandShortcut(key), null, mVap.eVCO(mVap.Select<AxKeys, CommandShortcut>(altShortcuts, altShortcut => new CommandShortcut(altShortcut)))), shortDescription, verboseDescription, legacyName, helpTopic);
    }

    /// <summary>
    /// This works like AddShortcutCommand, except that altKey fills the second ButtonCommand slot
    /// instead of null.
    /// </summary>
    private RMfD AddCommandWithAlternateKey(
      string name,
      AxKeys key,
      AxKeys altKey,
      string shortDescription = null,
      string verboseDescription = null,
      string legacyName = null,
      string helpTopic = null,
      params AxKeys[] altShortcuts)
    {
      return this.aMex(name, new ButtonCommand(new CommandShortcut(key), new CommandShortcut(altKey), mVap.eVCO(mVap.Select<AxKeys, CommandShortcut>(altShortcuts, altShortcut => new CommandShortcut(altShortcut)))), shortDescription, verboseDescription, legacyName, helpTopic);
    }

    /// <summary>
    /// Creates a command and registers it in up to four tables, then returns it. Callers may pass a
    /// null defaultKeys, which is replaced with an empty ButtonCommand.
    /// </summary>
    public RMfD aMex(
      string name,
      CommandModel.Command defaultKeys = null,
      string description = null,
      string legacyName = null,
      string extraDescription = null,
      string helpTopic = null)
    {
      // legacyName and helpTopic are passed through HU1M.DU1L before they reach the RMfD
      // constructor.
      RMfD command = new RMfD(name, defaultKeys != null ? defaultKeys : new ButtonCommand(null, null, Array.Empty<CommandShortcut>()), description, HU1M.DU1L(legacyName), extraDescription, HU1M.DU1L(helpTopic));
      this.SMlX[command.Name] = command;
      // A shortcut is indexed only if it exists and its KeyData is nonzero. This keeps empty key
      // data out of the EMDZ table.
      if (command.Info.Shortcut != null && command.Info.Shortcut.KeyData != 0)
      {
        this.EMDZ.Add(command.Info.Shortcut.KeyData, command);
        // Only when Shortcut.Key's integer value is between 34 and 43 inclusive is the command
        // also filed in FMDS. Its key there is the combined form from CombineKeys, not the raw
        // KeyData.
        if ((int) command.Info.Shortcut.Key >= 34 && (int) command.Info.Shortcut.Key <= 43)
          this.FMDS.Add(this.CombineKeys(command.Info.Shortcut), command);
      }
      if (command.Info.DefaultShortcut != null && command.Info.DefaultShortcut.KeyData != 0)
        this.kMDX.Add(command.Info.DefaultShortcut.KeyData, command);
      // The lambdas keep only additional shortcuts whose KeyData is nonzero, and add each one to
      // FMDS under its KeyData.
      if (!mVap.IsEmpty(command.Info.AdditionalShortcuts))
        mVap.OVRL(mVap.CVkx(command.Info.AdditionalShortcuts, shortcut => shortcut.KeyData != 0), shortcut => this.FMDS.Add(shortcut.KeyData, command));
      return command;
    }

    /// <summary>
    /// Produces the FMDS key by OR-ing the shortcut's modifier with its key converted through
    /// AsModifier.
    /// </summary>
    private AxKeys CombineKeys(CommandShortcut key) 
    {
      return key.Modifier | global::Quaratia.Constants.AxKeysExtensions.AsModifier(key.Key);
    }
    #endregion

    #region Lookups

    /// <summary>
    /// This is a direct indexer lookup in SMlX by the registered command name.
    /// </summary>
    public RMfD JMeg(string name) {
      return this.SMlX[name];
    }

    #endregion

    /// <summary>
    /// This runs once per type, before any instance exists. It sets up NMlv as a command built on
    /// CommandModel.Command.Empty, fetches zMln and KMle, and collects the names for AMl0.
    /// </summary>
    static VMnk() {
      NMlv = new RMfD(lLQ0.ELQe.ULf1(18804), CommandModel.Command.Empty, lLQ0.ELQe.ULf1(18804), null, null, null);
      zMln = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(543612));
      KMle = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(543630));
      List<string> names = new List<string>();
      names.Add(lLQ0.ELQe.ULf1(543660));
      names.Add(lLQ0.ELQe.ULf1(543670));
      names.Add(lLQ0.ELQe.ULf1(325786));
      names.Add(lLQ0.ELQe.ULf1(543680));
      names.Add(lLQ0.ELQe.ULf1(29910));
      names.Add(lLQ0.ELQe.ULf1(543690));
      names.Add(lLQ0.ELQe.ULf1(543702));
      names.Add(lLQ0.ELQe.ULf1(543714));
      names.Add(lLQ0.ELQe.ULf1(543726));
      names.Add(lLQ0.ELQe.ULf1(543738));
      names.Add(lLQ0.ELQe.ULf1(53624));
      // zMln and KMle are appended after the fixed entries, so they are the last two items of
      // AMl0.
      names.Add(zMln);
      names.Add(KMle);
      AMl0 = names;
      // aMlW receives the same ULf1 string that was added as the fifth entry of the list.
      aMlW = lLQ0.ELQe.ULf1(29910);
    }

    public VMnk() {
      this.InitializeCommands();
    }

    #region SingletonPattern

      /// <summary>
      /// Returns true while qHMY is null. No code in this part assigns qHMY.
      /// </summary>
      internal static bool yHM3()
      {
          return VMnk.qHMY == null;
      }

      /// <summary>
      /// Returns qHMY as it stands, so this gives null whenever yHM3 reports true.
      /// </summary>
      internal static VMnk OHMG()
      {
          return VMnk.qHMY;
      }

    #endregion

  }

}
