/*
 * Holds application-wide preferences as static state. Most settings live in a private static field
 * behind a public property or a getter/setter pair, and four string-keyed dictionaries hold
 * per-key flags, values and strings. The static constructor builds the lock object and
 * collections, then calls Vsc, then hands the default prototype and team paths to a3j.f3C.xTQE.
 * Vsc applies defaults first from Value attributes through reflection and then by explicit
 * assignments that compute paths, colors, print setup and panel sizes. Ysf copies print settings
 * onto a UoC, cs5 and Kse map document types to folders, and Xsp and zsj write and read a
 * cmL-persisted object under the shared lock YuJ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using QxsL;
using AppRuntime;
using SxQx = global::Quaratia.RectD;
using SdV;
using UxuM = global::Quaratia.SizeD;
using GxQJ;
using HxxX;
using gzw;
using UVR;
using VxDz;
using DvI;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using iNq;
using Quaratia.Client.DiagramEditing;
using cmL = global::Quaratia.Platform.ObjectPersistence;
using hVv;
using wxDc;
using System.Globalization;
using nxAg;
using WYL = global::PrintScaling.ScalingConfig;
using Jr9;
using yz5;
using doj;
using Wgh;
using YgM;
using fXY;
using System.IO;
using CmB;
using Hvl;
using HMu;
using Quaratia;
using g7n;
using G2e;
using NTq;

namespace pdN
{
  public abstract partial class Yd3
  {
    private static readonly string Lum;
    private static readonly string[] muW;
    private static readonly string LuB;
    /// <summary>
    /// Lock object handed out by Tmi; Xsp and zsj both enter it, so the save in one and the load in
    /// the other cannot overlap.
    /// </summary>
    private static readonly object YuJ;
    private static readonly string[] Muu;
    private static readonly string[] fuq;
    /// <summary>
    /// String-keyed store read by tsK and written by nsQ; created in the static constructor before
    /// Vsc runs.
    /// </summary>
    private static readonly Dictionary<string, gxqi.Qxqy> Du4;
    /// <summary>
    /// Per-key flags for GsG and CsE; a missing key reads as the caller's default, not as false.
    /// </summary>
    private static readonly Dictionary<string, bool> buO;
    /// <summary>
    /// Separate flag store behind Uso and Ms8, with the same lookup rule as buO, so keys here never
    /// collide with keys stored there.
    /// </summary>
    private static readonly Dictionary<string, bool> RuR;
    /// <summary>
    /// Per-key strings for fsd and ls9; absent keys return the supplied fallback, which is an empty
    /// string unless the caller passes another.
    /// </summary>
    private static readonly Dictionary<string, string> Mux;
    private static gxqi.Qxqy sua;
    private static bool iui;
    private static bool oug;
    private static bool VuP;
    /// <summary>
    /// List behind cmD; TsF and KsH edit it in place and omC replaces it through Vm7.
    /// </summary>
    private static List<string> Tuk;
    private static List<string> Pu3;
    private static string lu1;
    private static string kuK;
    private static bool VuQ;
    private static int KuG;
    private static int FuE;
    private static int OuI;
    private static int jul;
    private static bool TuZ;
    private static bool vuC;
    private static double Uub;
    private static bool TuD;
    private static double Iu7;
    private static bool muo;
    private static bool mu8;
    private static WidgetFilter zud;
    private static VisibilityFilter Su9;
    private static string YuH;
    private static string DuF;
    private static string EuV;
    private static bool Yu2;
    private static bool zuf;
    private static bool au5;
    private static bool vue;
    private static bool ruc;
    private static bool BuN;
    private static bool uuS;
    private static UxuM Nun;
    private static SxQx TuU;
    private static double AuY;
    private static bool ju6;
    private static WYL Jur;
    [Value(null)]
    private static Dictionary<string, double> nup;
    private static bool duX;
    private static bool guA;
    private static bool Auj;
    private static WidgetFilter HuL;
    private static VisibilityFilter huz;
    private static OrderSort wqw;
    private static bool nqt;
    private static bool Dqh;
    private static TeamPackageFilter QqM;
    private static bool Fqy;
    private static bool IqT;
    private static bool Lq0;
    private static bool Mqv;
    private static bool nqs;
    private static bool tqm;
    private static bool xqW;
    private static bool fqB;
    private static bool HqJ;
    private static bool vqu;
    private static UxuM Vqq;
    private static GridStyle Cq4;
    private static NxAU WqO;
    private static NxAU PqR;
    private static bool gqx;
    private static bool Gqa;
    private static bool Uqi;
    private static bool jqg;
    private static bool CqP;
    private static NxAU Yqk;
    private static NxAU Oq3;
    private static bool mq1;
    private static bool FqK;
    private static bool sqQ;
    private static bool oqG;
    private static bool IqE;
    private static bool lqI;
    private static bool oql;
    private static bool dqZ;
    private static NxAU RqC;
    private static NxAU nqb;
    private static NxAU YqD;
    private static bool qq7;
    private static bool tqo;
    private static double Vq8;
    private static double dqd;
    private static NxAU lq9;
    private static SliceType GqH;
    private static bool DqF;
    private static bool fqV;
    private static bool Lq2;
    /// <summary>
    /// Backing store for DirectoryLibCollapsed, assigned a new empty dictionary in Vsc.
    /// </summary>
    private static Dictionary<string, brh<string>> tqf;
    private static bool Tq5;
    private static SXF Tqe;
    public static List<kmo> Nqc;

    [SpecialName]
    public static object Tmi() => YuJ;

    static Yd3()
    {
      Yd3.YuJ = new object();
      Yd3.Du4 = new Dictionary<string, gxqi.Qxqy>();
      Yd3.buO = new Dictionary<string, bool>();
      Yd3.RuR = new Dictionary<string, bool>();
      Yd3.Mux = new Dictionary<string, string>();
      // Tuk starts from VT7.HhTo(), the same source Vm7 falls back to when given null.
      Yd3.Tuk = VT7.HhTo();
      // Pu3 takes the list StaticCategories returns without copying it, so ysV and Ks2 change that
      // list object itself.
      Yd3.Pu3 = global::Quaratia.DocumentPanel.FunctionListTree.StaticCategories;
      Yd3.Nqc = new List<kmo>();
      // Vsc must run before the call below, because it sets the DefaultPrototypePath and
      // DefaultTeamPath values passed there.
      Yd3.Vsc();
      // Any exception is swallowed here; one escaping a static constructor would make every later
      // use of Yd3 throw TypeInitializationException.
      try
      {
        a3j.f3C.xTQE(Yv1.DefaultPrototypePath, Yv1.DefaultTeamPath);
      }
      catch
      {
      }
    }

    public static void qs1()
    {
    }

    /// <summary>
    /// Looks a up in Du4 through zgc.jT4N with default(gxqi.Qxqy) as the fallback; a is cast to
    /// string, so a non-string argument throws InvalidCastException.
    /// </summary>
    public static gxqi.Qxqy tsK(object a) => zgc.jT4N<string, gxqi.Qxqy>(Du4, (string) a, default (gxqi.Qxqy));

    public static void nsQ(object a, gxqi.Qxqy b)
    {
      // Indexer assignment adds or overwrites, so repeated calls with one key keep only the last
      // value.
      Du4[(string) a] = b;
    }

    /// <summary>
    /// Returns the stored flag when the key exists, otherwise b. For example, GsG("x") with nothing
    /// stored gives true, and after CsE("x", false) it gives false. A null key makes ContainsKey
    /// throw ArgumentNullException.
    /// </summary>
    public static bool GsG(object a, bool b = true)
    {
      if (buO.ContainsKey((string) a))
        return buO[(string) a];
      return b;
    }

    public static void CsE(object a, bool b)
    {
      buO[(string) a] = b;
    }

    public static void qsI()
    {
    }

    public static void esZ(object a, gxqi.Qxqy b)
    {
    }

    public static void js7(object a, ToolBoxLayoutState b)
    {
    }

    /// <summary>
    /// Same lookup as GsG but over RuR, so a flag set through CsE is not seen here.
    /// </summary>
    public static bool Uso(object a, bool b = true)
    {
      if (RuR.ContainsKey((string) a))
        return RuR[(string) a];
      return b;
    }

    public static void Ms8(object a, bool b)
    {
      RuR[(string) a] = b;
    }

    /// <summary>
    /// Returns the stored string or b; a key stored with a null value returns null rather than b.
    /// </summary>
    public static string fsd(object a, string b = "")
    {
      if (Mux.ContainsKey((string) a))
        return Mux[(string) a];
      return b;
    }

    /// <summary>
    /// b is cast to string, so passing a non-string object throws InvalidCastException, while null
    /// is stored as null.
    /// </summary>
    public static void ls9(object a, object b)
    {
      Mux[(string) a] = (string) b;
    }

    [SpecialName]
    public static gxqi.Qxqy zmP() => sua;

    [SpecialName]
    public static void pmk(gxqi.Qxqy a) => sua = a;

    /// <summary>
    /// Vsc's reflection pass applies this Value(false) when the type initializes.
    /// </summary>
    [Value(false)]
    public static bool lmQ
    {
      get => iui;
      set => iui = value;
    }

    /// <summary>
    /// No Value attribute; Vsc sets it to false explicitly.
    /// </summary>
    public static bool PublishDialogExpanded
    {
      get => oug;
      set => oug = value;
    }

    public static bool AutoNameMasters
    {
      get => VuP;
      set => VuP = value;
    }

    [SpecialName]
    public static Azg emZ()
    {
      Azg azg = new Azg();
      foreach (string name in Yd3.cmD())
        azg.Add((kxsj) name);
      return azg;
    }

    [SpecialName]
    public static void omC(object a)
    {
      // Null leaves Tuk untouched; otherwise each kxsj is converted back to string and the new
      // list replaces Tuk entirely.
      if (a == null)
        return;
      List<string> names = new List<string>();
      foreach (kxsj item in (Azg) a)
        names.Add((string) item);
      Yd3.Vm7(names);
    }

    [SpecialName]
    public static List<string> cmD() => Yd3.Tuk;

    [SpecialName]
    private static void Vm7(List<string> a)
    {
      // A null argument falls back to VT7.HhTo(), the same source the static constructor uses.
      List<string> strings = a ?? VT7.HhTo();
      Yd3.Tuk = strings;
    }

    public static void KsH(object a)
    {
      // List.Remove drops only the first match and does nothing if a is absent.
      Yd3.cmD().Remove((string) a);
    }

    public static void TsF(object a)
    {
      // The Contains check keeps this method from adding duplicates; comparison is ordinal,
      // case-sensitive string equality.
      if (!Yd3.cmD().Contains((string) a))
        Yd3.cmD().Add((string) a);
    }

    [SpecialName]
    public static Azg Km8()
    {
      // Same conversion as emZ, but over Pu3.
      Azg azg = new Azg();
      foreach (string name in Yd3.LmH())
        azg.Add((kxsj) name);
      return azg;
    }

    [SpecialName]
    public static List<string> LmH() => Yd3.Pu3;

    public static void ysV(object a)
    {
      // Removes from the list object obtained from StaticCategories, not from a local copy.
      Yd3.LmH().Remove((string) a);
    }

    public static void Ks2(object a)
    {
      // Adds a only when absent, mirroring TsF for this list.
      if (!Yd3.LmH().Contains((string) a))
        Yd3.LmH().Add((string) a);
    }

    public static string Email
    {
      get => Yd3.lu1;
      set => Yd3.lu1 = value;
    }

    public static string imc
    {
      get => Yd3.kuK;
      set => Yd3.kuK = value;
    }

    [Value(false)]
    public static bool zmn
    {
      get => Yd3.VuQ;
      set => Yd3.VuQ = value;
    }

    /// <summary>
    /// Value(0) is an int, matching this int property; Ssn's PropertyInfo.SetValue throws
    /// ArgumentException if an attribute value cannot be assigned to the property type.
    /// </summary>
    [Value(0)]
    public static int Nm6
    {
      get => Yd3.KuG;
      set => Yd3.KuG = value;
    }

    [Value(0)]
    public static int EmX
    {
      get => Yd3.FuE;
      set => Yd3.FuE = value;
    }

    [Value(0)]
    public static int GmL
    {
      get => Yd3.OuI;
      set => Yd3.OuI = value;
    }

    [Value(0)]
    public static int xWt
    {
      get => Yd3.jul;
      set => Yd3.jul = value;
    }

    [Value(true)]
    public static bool bWy
    {
      get => Yd3.TuZ;
      set => Yd3.TuZ = value;
    }

    [Value(true)]
    public static bool TWv
    {
      get => Yd3.vuC;
      set => Yd3.vuC = value;
    }

    [Value(260.0)]
    public static double zWW
    {
      get => Yd3.Uub;
      set => Yd3.Uub = value;
    }

    [Value(true)]
    public static bool NWu
    {
      get => Yd3.TuD;
      set => Yd3.TuD = value;
    }

    [Value(260.0)]
    public static double jWO
    {
      get => Yd3.Iu7;
      set => Yd3.Iu7 = value;
    }

    [Value(false)]
    public static bool CWa
    {
      get => Yd3.muo;
      set => Yd3.muo = value;
    }

    [Value(false)]
    public static bool HWP
    {
      get => Yd3.mu8;
      set => Yd3.mu8 = value;
    }

    [SpecialName]
    public static WidgetFilter dWk() => Yd3.zud;

    [SpecialName]
    public static void zW3(WidgetFilter a) => Yd3.zud = a;

    [SpecialName]
    public static VisibilityFilter GWK() => Yd3.Su9;

    [SpecialName]
    public static void LWQ(VisibilityFilter a) => Yd3.Su9 = a;

    public static string OWl
    {
      get => Yd3.YuH;
      set => Yd3.YuH = value;
    }

    public static string vWb
    {
      get => Yd3.DuF;
      set => Yd3.DuF = value;
    }

    public static string yWo
    {
      get => Yd3.EuV;
      set => Yd3.EuV = value;
    }

    [Value(true)]
    public static bool FW9
    {
      get => Yd3.Yu2;
      set => Yd3.Yu2 = value;
    }

    [Value(false)]
    public static bool BWV
    {
      get => Yd3.zuf;
      set => Yd3.zuf = value;
    }

    [Value(true)]
    public static bool HW5
    {
      get => Yd3.au5;
      set => Yd3.au5 = value;
    }

    [Value(true)]
    public static bool LWN
    {
      get => Yd3.vue;
      set => Yd3.vue = value;
    }

    [Value(false)]
    public static bool dWU
    {
      get => Yd3.ruc;
      set => Yd3.ruc = value;
    }

    [Value(false)]
    public static bool wWr
    {
      get => Yd3.BuN;
      set => Yd3.BuN = value;
    }

    /// <summary>
    /// Computed in Vsc from the current culture's region; the PrintSize and PrintMargins defaults
    /// are chosen from it.
    /// </summary>
    public static bool IsMetric
    {
      get => Yd3.uuS;
      set => Yd3.uuS = value;
    }

    public static UxuM PrintSize
    {
      get => Yd3.Nun;
      set => Yd3.Nun = value;
    }

    public static SxQx PrintMargins
    {
      get => Yd3.TuU;
      set => Yd3.TuU = value;
    }

    /// <summary>
    /// Vsc's default is 1000 divided by the printable height.
    /// </summary>
    public static double PrintResolution
    {
      get => Yd3.AuY;
      set => Yd3.AuY = value;
    }

    [Value(true)]
    public static bool IsPrintPortrait
    {
      get => Yd3.ju6;
      set => Yd3.ju6 = value;
    }

    public static WYL DefaultPrintScaling
    {
      get => Yd3.Jur;
      set => Yd3.Jur = value;
    }

    /// <summary>
    /// Returns without changes when U0oi() reports true. Otherwise it copies the five print
    /// settings onto a and calls c07l last, after every value is in place.
    /// </summary>
    public static void Ysf(object a)
    {
      if (((UoC) a).U0oi())
        return;
      ((UoC) a).IsMetric = Yd3.IsMetric;
      ((UoC) a).PrintSize = Yd3.PrintSize;
      ((UoC) a).PrintMargins = Yd3.PrintMargins;
      ((UoC) a).PrintResolution = Yd3.PrintResolution;
      ((UoC) a).IsPrintPortrait = Yd3.IsPrintPortrait;
      ((UoC) a).c07l();
    }

    [SpecialName]
    public static Dictionary<string, double> CB0()
    {
      Dictionary<string, double> stringDoubleDict = Yd3.nup;
      if (stringDoubleDict == null)
      {
        stringDoubleDict = new Dictionary<string, double>();
        Yd3.nup = stringDoubleDict;
      }
      return stringDoubleDict;
    }

    [SpecialName]
    private static void iBv(Dictionary<string, double> a) => Yd3.nup = a;

    /// <summary>
    /// A null or empty stored path counts as unset. For example, for Prototype with OWl = "" the
    /// result is Yv1.DefaultPrototypePath. Specification with no stored path, and any other type,
    /// fall back to the user's Personal folder.
    /// </summary>
    public static string cs5(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType a)
    {
      switch (a)
      {
        case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Prototype:
          if (!string.IsNullOrEmpty(Yd3.OWl))
            return Yd3.OWl;
          return Yv1.DefaultPrototypePath;
        case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Library:
          if (!string.IsNullOrEmpty(Yd3.vWb))
            return Yd3.vWb;
          return Yv1.DefaultLibraryPath;
        case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Specification:
          if (!string.IsNullOrEmpty(Yd3.yWo))
            return Yd3.yWo;
          return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        default:
          return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      }
    }

    /// <summary>
    /// b is cast to string and stored in the property cs5 reads for the same type. Types other than
    /// the three listed are ignored, so cs5 keeps returning the Personal folder for them.
    /// </summary>
    public static void Kse(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType a, object b)
    {
      switch (a)
      {
        case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Prototype:
          Yd3.OWl = (string) b;
          break;
        case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Library:
          Yd3.vWb = (string) b;
          break;
        case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Specification:
          Yd3.yWo = (string) b;
          break;
      }
    }

    [Value(true)]
    public static bool BBB
    {
      get => Yd3.duX;
      set => Yd3.duX = value;
    }

    [Value(false)]
    public static bool ShowPropToolbar
    {
      get => Yd3.guA;
      set => Yd3.guA = value;
    }

    [Value(false)]
    public static bool iBO
    {
      get => Yd3.Auj;
      set => Yd3.Auj = value;
    }

    public static WidgetFilter WidgetManagerWidgetFilter
    {
      get => Yd3.HuL;
      set => Yd3.HuL = value;
    }

    public static VisibilityFilter WidgetManagerVisibilityFilter
    {
      get => Yd3.huz;
      set => Yd3.huz = value;
    }

    public static OrderSort WidgetManagerOrderSort
    {
      get => Yd3.wqw;
      set => Yd3.wqw = value;
    }

    [Value(false)]
    public static bool XB1
    {
      get => Yd3.nqt;
      set => Yd3.nqt = value;
    }

    [Value(false)]
    public static bool hBG
    {
      get => Yd3.Dqh;
      set => Yd3.Dqh = value;
    }

    public static TeamPackageFilter TeamPackageFilter
    {
      get => Yd3.QqM;
      set => Yd3.QqM = value;
    }

    [Value(true)]
    public static bool yBC
    {
      get => Yd3.Fqy;
      set => Yd3.Fqy = value;
    }

    [Value(true)]
    public static bool ShowFootnotes
    {
      get => Yd3.IqT;
      set => Yd3.IqT = value;
    }

    /// <summary>
    /// The getter always returns false and the setter discards its value; with no Value attribute,
    /// Vsc's reflection pass does not touch it.
    /// </summary>
    public static bool ShowHalo
    {
      get => false;
      set
      {
      }
    }

    [Value(true)]
    public static bool ShowLocSizeTooltip
    {
      get => Yd3.Lq0;
      set => Yd3.Lq0 = value;
    }

    [Value(true)]
    public static bool MaskHiddenObjects
    {
      get => Yd3.Mqv;
      set => Yd3.Mqv = value;
    }

    [Value(true)]
    public static bool MaskMasters
    {
      get => Yd3.nqs;
      set => Yd3.nqs = value;
    }

    [Value(true)]
    public static bool MaskDynamicPanels
    {
      get => Yd3.tqm;
      set => Yd3.tqm = value;
    }

    [Value(true)]
    public static bool MaskRepeaters
    {
      get => Yd3.xqW;
      set => Yd3.xqW = value;
    }

    [Value(true)]
    public static bool MaskHyperlinks
    {
      get => Yd3.fqB;
      set => Yd3.fqB = value;
    }

    [Value(true)]
    public static bool MaskImageMaps
    {
      get => Yd3.HqJ;
      set => Yd3.HqJ = value;
    }

    [Value(true)]
    public static bool ShowBackgroundStyles
    {
      get => Yd3.vqu;
      set => Yd3.vqu = value;
    }

    public static UxuM GridSize
    {
      get => Yd3.Vqq;
      set => Yd3.Vqq = value;
    }

    public static GridStyle GridStyle
    {
      get => Yd3.Cq4;
      set => Yd3.Cq4 = value;
    }

    public static NxAU GridDotColor
    {
      get => Yd3.WqO;
      set => Yd3.WqO = value;
    }

    public static NxAU GridLineColor
    {
      get => Yd3.PqR;
      set => Yd3.PqR = value;
    }

    [Value(true)]
    public static bool ShowRulers
    {
      get => Yd3.gqx;
      set => Yd3.gqx = value;
    }

    [Value(false)]
    public static bool ShowGrid
    {
      get => Yd3.Gqa;
      set => Yd3.Gqa = value;
    }

    [Value(false)]
    public static bool SnapToGrid
    {
      get => Yd3.Uqi;
      set => Yd3.Uqi = value;
    }

    [Value(false)]
    public static bool BJs
    {
      get => Yd3.jqg;
      set => Yd3.jqg = value;
    }

    [Value(false)]
    public static bool MJB
    {
      get => Yd3.CqP;
      set => Yd3.CqP = value;
    }

    public static NxAU AdaptiveGuideColor
    {
      get => Yd3.Yqk;
      set => Yd3.Yqk = value;
    }

    public static NxAU PrintGuideColor
    {
      get => Yd3.Oq3;
      set => Yd3.Oq3 = value;
    }

    [Value(true)]
    public static bool ShowAdaptiveGuides
    {
      get => Yd3.mq1;
      set => Yd3.mq1 = value;
    }

    [Value(false)]
    public static bool ShowPrintGuides
    {
      get => Yd3.FqK;
      set => Yd3.FqK = value;
    }

    [Value(true)]
    public static bool ShowGlobalGuides
    {
      get => Yd3.sqQ;
      set => Yd3.sqQ = value;
    }

    [Value(true)]
    public static bool ShowPageGuides
    {
      get => Yd3.oqG;
      set => Yd3.oqG = value;
    }

    [Value(false)]
    public static bool LockGuides
    {
      get => Yd3.IqE;
      set => Yd3.IqE = value;
    }

    [Value(false)]
    public static bool RenderGuidesInBack
    {
      get => Yd3.lqI;
      set => Yd3.lqI = value;
    }

    [Value(true)]
    public static bool SnapToGuides
    {
      get => Yd3.oql;
      set => Yd3.oql = value;
    }

    [Value(false)]
    public static bool ShowGuideLocations
    {
      get => Yd3.dqZ;
      set => Yd3.dqZ = value;
    }

    public static NxAU GlobalGuideColor
    {
      get => Yd3.RqC;
      set => Yd3.RqC = value;
    }

    public static NxAU PageGuideColor
    {
      get => Yd3.nqb;
      set => Yd3.nqb = value;
    }

    public static NxAU SelectedGuideColor
    {
      get => Yd3.YqD;
      set => Yd3.YqD = value;
    }

    [Value(true)]
    public static bool SnapToObjects
    {
      get => Yd3.qq7;
      set => Yd3.qq7 = value;
    }

    [Value(false)]
    public static bool VJF
    {
      get => Yd3.tqo;
      set => Yd3.tqo = value;
    }

    [Value(20.0)]
    public static double cJf
    {
      get => Yd3.Vq8;
      set => Yd3.Vq8 = value;
    }

    [Value(20.0)]
    public static double XJc
    {
      get => Yd3.dqd;
      set => Yd3.dqd = value;
    }

    public static NxAU ObjectSnapLineColor
    {
      get => Yd3.lq9;
      set => Yd3.lq9 = value;
    }

    public static SliceType SliceType
    {
      get => Yd3.GqH;
      set => Yd3.GqH = value;
    }

    [Value(false)]
    public static bool dJr
    {
      get => Yd3.DqF;
      set => Yd3.DqF = value;
    }

    /// <summary>
    /// Always reads true whatever is assigned, so the Value(true) default and any loaded value have no
    /// effect.
    /// </summary>
    [Value(true)]
    public static bool YJA
    {
      get => true;
      set
      {
      }
    }

    public static bool ShowStylePreview
    {
      get => Yd3.fqV;
      set => Yd3.fqV = value;
    }

    public static bool ShowStyleLibrary
    {
      get => Yd3.Lq2;
      set => Yd3.Lq2 = value;
    }

    /// <summary>
    /// Same property set that Vsc scans for Value defaults.
    /// </summary>
    private static IEnumerable<PropertyInfo> Props => (IEnumerable<PropertyInfo>) typeof (Yd3).GetProperties(BindingFlags.Static | BindingFlags.Public);

    /// <summary>
    /// The setter is private; Vsc assigns a new empty dictionary here.
    /// </summary>
    public static Dictionary<string, brh<string>> DirectoryLibCollapsed
    {
      get => Yd3.tqf;
      private set => Yd3.tqf = value;
    }

    [Value(false)]
    public static bool Yu0
    {
      get => Yd3.Tq5;
      set => Yd3.Tq5 = value;
    }

    /// <summary>
    /// Applies defaults in two passes. First, every public static property carrying Value gets the
    /// attribute's value through reflection. Then the explicit assignments below set properties
    /// that have no attribute or need computed values. Properties without Value, such as IsMetric,
    /// PrintSize or GridSize, get a default only from this second part.
    /// </summary>
    private static void Vsc()
    {
      // Version is set first; Xsp saves with the same lN7.TTb0() value.
      Version = lN7.TTb0();
      foreach (PropertyInfo property in typeof (Yd3).GetProperties(BindingFlags.Static | BindingFlags.Public))
      {
        ValueAttribute defaultAttribute = zgc.RTqu<ValueAttribute>(zgc.ATu5<ValueAttribute>(property.GetCustomAttributes(false)));
        if (defaultAttribute != null)
          Yd3.Ssn(property, defaultAttribute);
      }
      // Everything from here on runs after the attribute pass, so where a property has both, the
      // assignment wins. BWV and ShowPropToolbar carry Value(false) but end up with computed
      // values.
      Yv1.ConnectorType = ConnectorType.RoundedTurn;
      // Connector, vector, rectangle, shape and text styles; Yv1 keeps the shape style in its Misc slot.
      Yv1.kv1i(new lxxp((qzn) null, FxDB.bJku(3984), false));
      Yv1.Rv1G(new lxxp((qzn) null, FxDB.bJku(4016), false));
      Yv1.yv1K(new lxxp((qzn) null, FxDB.bJku(4042), false));
      Yv1.Bv1P(new lxxp((qzn) null, FxDB.bJku(4064), false));
      Yv1.mv13(new lxxp((qzn) null, FxDB.bJku(4088), false));
      Yv1.Fv1I(UiColorMode.Auto);
      // Every default folder below is joined onto the one documents folder that WClC returns.
      string documentsFolder = AppHost.Services.WClC();
      Yv1.DefaultSpecificationPath = Path.Combine(documentsFolder, VV2.DT1g(FxDB.bJku(4110)));
      Yv1.DefaultPrototypePath = Path.Combine(documentsFolder, VV2.DT1g(FxDB.bJku(4142)));
      Yv1.DefaultLibraryPath = Path.Combine(documentsFolder, VV2.DT1g(FxDB.bJku(4154)));
      Yv1.DefaultReportPath = Path.Combine(documentsFolder, VV2.DT1g(FxDB.bJku(4176)));
      Yv1.DefaultTeamPath = Path.Combine(documentsFolder, VV2.DT1g(FxDB.bJku(4194)));
      Yv1.CurrentLibraryName = P7f.Dtms;
      Yv1.cv15(Path.Combine(documentsFolder, VV2.DT1g(FxDB.bJku(4224))));
      // Proxy use starts off, with empty server and user strings.
      Yv1.ProxyEnabled = false;
      Yv1.ProxyServer = "";
      Yv1.ProxyUser = "";
      Yd3.WidgetManagerWidgetFilter = WidgetFilter.All;
      Yd3.WidgetManagerVisibilityFilter = VisibilityFilter.Both;
      Yd3.WidgetManagerOrderSort = OrderSort.FrontToBack;
      Yd3.TeamPackageFilter = TeamPackageFilter.All;
      Yd3.GridSize = new UxuM(10.0, 10.0);
      Yd3.GridStyle = GridStyle.Dots;
      Yd3.GridDotColor = NxAU.Rm8y();
      Yd3.GridLineColor = NxAU.Um7F(219, 240, 249);
      Yd3.SelectedGuideColor = NxAU.bm9h();
      Yd3.GlobalGuideColor = NxAU.omds();
      Yd3.PageGuideColor = NxAU.Um7F(17, 205, 205);
      Yd3.AdaptiveGuideColor = NxAU.umHJ();
      Yd3.PrintGuideColor = NxAU.VmFs();
      Yd3.SliceType = SliceType.BothSlices;
      // RegionInfo throws ArgumentException for culture names it cannot map to a region, such as a
      // neutral culture. The failure is logged with the culture, its LCID and the exception, and
      // units fall back to non-metric.
      try
      {
        Yd3.IsMetric = new RegionInfo(CultureInfo.CurrentCulture.Name).IsMetric;
      }
      catch (ArgumentException ex)
      {
        EV6.sTiu(FxDB.bJku(4254), new object[3]
        {
          (object) CultureInfo.CurrentCulture,
          (object) CultureInfo.CurrentCulture.LCID,
          (object) ex
        });
        Yd3.IsMetric = false;
      }
      // Must follow the IsMetric decision: metric gives A4 with a margin argument of 10.0,
      // otherwise Letter with 0.5.
      Yd3.PrintSize = Yd3.IsMetric ? a2K.Size(PaperSize.A4) : a2K.Size(PaperSize.Letter);
      Yd3.PrintMargins = new SxQx(Yd3.IsMetric ? 10.0 : 0.5);
      // Derived from the printable height. For example, a page height of 11 and a margin height of
      // 1 give 1000 / 10 = 100. Equal heights would divide by zero, which with doubles yields
      // infinity rather than an exception.
      Yd3.PrintResolution = 1000.0 / (Yd3.PrintSize.Height - Yd3.PrintMargins.Height);
      DefaultPrintScaling = new WYL();
      Yd3.ObjectSnapLineColor = NxAU.FmVu();
      FadeWidgetInfo.DefaultLightboxColor = NxAU.Ym79(155, NxAU.YmFi());
      Yd3.DirectoryLibCollapsed = new Dictionary<string, brh<string>>();
      // Defaults go in only when the dictionary has no keys, and CB0 creates it on demand; each of
      // the eight entries gets 500.0.
      if (zgc.IsEmpty(Yd3.CB0().Keys))
      {
        Dictionary<string, double> sizes = new Dictionary<string, double>();
        sizes[FxDB.bJku(4390)] = 500.0;
        sizes[FxDB.bJku(4470)] = 500.0;
        sizes[FxDB.bJku(4552)] = 500.0;
        sizes[FxDB.bJku(4638)] = 500.0;
        sizes[FxDB.bJku(4708)] = 500.0;
        sizes[FxDB.bJku(4778)] = 500.0;
        sizes[FxDB.bJku(4852)] = 500.0;
        sizes[FxDB.bJku(4928)] = 500.0;
        Yd3.iBv(sizes);
      }
      // Overrides the Value(false) default: the result is true whenever AppHost.IsMac is false.
      Yd3.ShowPropToolbar = !AppHost.IsMac;
      Yd3.ShowStylePreview = true;
      Yd3.ShowStyleLibrary = false;
      Yd3.PublishDialogExpanded = false;
      Yd3.AutoNameMasters = false;
      // Overrides BWV's Value(false) with whatever a2K.OvxN reports for the current operating
      // system.
      Yd3.BWV = a2K.OvxN(AppHost.OperatingSystem);
    }

    /// <summary>
    /// Sets a static property, so the target object is null. a is the PropertyInfo and b the
    /// ValueAttribute, both cast without checks, so other types throw InvalidCastException.
    /// </summary>
    private static void Ssn(object a, object b)
    {
      ((PropertyInfo) a).SetValue((object) null, ((ValueAttribute) b).Value, BindingFlags.Static, (Binder) null, (object[]) null, (CultureInfo) null);
    }

    /// <summary>
    /// The setter is private; Vsc assigns it from lN7.TTb0() before anything else.
    /// </summary>
    public static SXF Version
    {
      get => Yd3.Tqe;
      private set => Yd3.Tqe = value;
    }

    /// <summary>
    /// Returns true at once if HvQv() already holds. Otherwise it calls dvKI(), and only if HvQv()
    /// is still false calls TMq.kMfY with three false flags. The result is HvQv() read after those
    /// steps, not a value returned by them.
    /// </summary>
    public static bool Ns6(object a)
    {
      if (((kvr) a).HvQv())
        return true;
      ((kvr) a).dvKI();
      if (!((kvr) a).HvQv())
        TMq.kMfY(a, false, false, false);
      return ((kvr) a).HvQv();
    }

    /// <summary>
    /// Serializes a into the file at LuB while holding the YuJ lock, so the write cannot interleave
    /// with zsj's read.
    /// </summary>
    private static void Xsp(object a)
    {
      object obj = Yd3.Tmi();
      bool lockTaken = false;
      try
      {
        Monitor.Enter(obj, ref lockTaken);
        FileInfo fileInfo = (FileInfo) null;
        try
        {
          fileInfo = new FileInfo(Yd3.LuB);
          // The parent folder is created first because FileInfo.Create does not create missing
          // directories.
          if (!fileInfo.Directory.Exists)
            fileInfo.Directory.Create();
          // Create overwrites any existing file, so each save replaces the previous contents.
          FileStream fileStream = fileInfo.Create();
          cmL.Save(a, (object) fileStream, (object) lN7.TTb0());
          fileStream.Close();
        }
        catch (Exception ex)
        {
          // Failures are logged, not rethrown. The message records whether construction failed
          // and, if it did not, the file's existence, read-only flag and attributes plus its
          // directory's state.
          string str1 = fileInfo == null ? "new FileInfo() failed" : string.Format("file.Exists={0}, file.IsReadonly={1}, file.Attributes={2}", (object) fileInfo.Exists, (object) fileInfo.IsReadOnly, (object) ((FileSystemInfo) fileInfo).Attributes);
          string str2 = fileInfo == null ? "file is null" : (fileInfo.Directory == null ? "file.Directory is null" : string.Format("file.Directory.Exists={0}, file.Directory.Attributes={1}", (object) fileInfo.Directory.Exists, (object) ((FileSystemInfo) fileInfo.Directory).Attributes));
          EV6.CTiO(ex, "Failed to write objectpersistent file " + Yd3.LuB + ". " + str1 + ". " + str2, Array.Empty<object>());
        }
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(obj);
      }
    }


    /// <summary>
    /// Synchronized on a static method locks on the Yd3 type object; inside, the YuJ lock is also
    /// taken, so the read is ordered against Xsp's write.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private static kmo zsj(object a)
    {
      try
      {
        object obj = Yd3.Tmi();
        bool lockTaken = false;
        try
        {
          Monitor.Enter(obj, ref lockTaken);
          FileInfo fileInfo = new FileInfo((string) a);
          // A missing file yields null without opening anything.
          if (!fileInfo.Exists)
            return (kmo) null;
          FileStream fileStream = fileInfo.OpenRead();
          // The stream goes to cmL.Load with 96.0 and false, and the result is cast to kmo; an
          // InvalidCastException here is swallowed by the outer catch.
          kmo kmo = (kmo) cmL.Load(fileStream, 96.0, false);
          fileStream.Close();
          return kmo;
        }
        finally
        {
          if (lockTaken)
            Monitor.Exit(obj);
        }
      }
      catch
      {
      }
      // Reached only after an exception, so callers get null both for a missing file and for any
      // read or parse failure.
      return (kmo) null;
    }
  }
}
