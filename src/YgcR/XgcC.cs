/*
 * A panel laid out as a three-row grid (header panel, one-unit separator, property panel) that
 * follows the editor's widget selection and keeps a list of property sections. The constructor
 * subscribes to client events, builds the layout and calls zgVr to register sections before
 * handing the container Lgy4 to the property panel. Setting Widgets stores the selection, flattens
 * layers when several widgets are chosen, and feeds the property panel and header. It then raises
 * the change event, refreshes editors and calls mgyV. Igc5 supplies the text boxes that hit tests,
 * focus checks and style refreshes walk through.
 */
using AIVB;
using BAW8;
using dLvA;
using eI6b;
using eIpl;
using EAkj;
using eVaz;
using hOM0;
using I14L;
using IgNh;
using iU02;
using iVn9;
using Lc1K;
using LVaf;
using lLQ0;
using oOIL;
using OMvo;
using pIyO;
using Prfr;
using FontServices;
using qsM;
using RAki;
using System;
using System.Collections.Generic;
using TycJ;
using VVJB;
using WUWq;
using XOFN;
using dAPE = global::Quaratia.Geometry.Vector2D;
using Xg1s;
using Yg1H;
using yrez;
using zVPW;

namespace YgcR
{
    public partial class XgcC : GridDefinition, OAkb, sVns
    {
        public static readonly string GgyS;
        public static readonly string Wgyl;
        /// <summary>
        /// mgyC, bgyR and egy6 are the base lists that zgVr passes to mVap.dVDx or gV7p, or uses
        /// directly, to build each section's prop set.
        /// </summary>
        private static readonly List<Quaratia.Platform.Controls.WidgetSpecificProps> mgyC;
        private static readonly List<Quaratia.Platform.Controls.WidgetSpecificProps> bgyR;
        private static readonly List<Quaratia.Platform.Controls.WidgetSpecificProps> egy6;
        /// <summary>
        /// Raised by kgc6 and subscribed to through kgyQ and zgyf; it fires after agyD changes and
        /// after Widgets is set.
        /// </summary>
        private readonly SimpleWeakEvent tgyu;
        private readonly zrfx UgyK;
        private readonly wrep fgya;
        /// <summary>
        /// Always the first box Igc5 yields; Ygc8 sets it to the box that contains a point, or to
        /// null when none does.
        /// </summary>
        private InteractiveBrushTextBox qgyk;
        /// <summary>
        /// Set only through bgyb by tgcJ and read through cgyj.
        /// </summary>
        private InteractiveBrushTextBox mgy7;
        private bool agyD;
        private Og1F jgyP;
        private tg19 kgy5;
        private wOMe Lgy4;
        private static readonly BoundingBox kgy8;
        private readonly MsA YgyJ;
        /// <summary>
        /// Widgets shown in the property panel; when more than one widget is selected it holds the
        /// widgets after FlattenLayers.
        /// </summary>
        private PVPe<FI6j> Cgy2;
        /// <summary>
        /// The selection as passed to the Widgets setter, without flattening, used for the
        /// single-widget test.
        /// </summary>
        private PVPe<FI6j> rgyp;
        /// <summary>
        /// Raised by zgVg before the Widgets setter replaces Cgy2 and rgyp.
        /// </summary>
        private readonly SimpleWeakEvent Rgyz;
        private readonly SimpleWeakEvent Xg1x;
        /// <summary>
        /// Filled by mgVc calls during zgVr and read by vgyB.
        /// </summary>
        private List<tg19> Tg1r;
        private zOIq Ng1g;
        private zOIq Xg1N;
        private zOIq mg1c;
        private zOIq Dg1V;
        private static readonly cVJj<int, xAkT> lg1I;
        private static readonly cVJj<string, xAkT> Mg1y;
        private static readonly FontSpec gg11;

        private static readonly Quaratia.Platform.ControlSize mg1U;
        public readonly Dictionary<YOFg, ICollection<string>> Jg1O = new Dictionary<YOFg, ICollection<string>>();
        public readonly Dictionary<YOFg, Quaratia.Platform.Controls.WidgetSpecificProps> lg1A = new Dictionary<YOFg, Quaratia.Platform.Controls.WidgetSpecificProps>();
        private Quaratia.Platform.Controls.WidgetSpecificProps? Hg1M;
        private static readonly Dictionary<Quaratia.Platform.Controls.WidgetSpecificProps, int> sg1q;
        /// <summary>
        /// When true, Igc5 also yields the boxes from Client.PL6g(), and kgyd returns false.
        /// </summary>
        private bool Ag1L;
        private static XgcC rFGG;

        public void kgyQ(EventHandler handler)
        {
            tgyu.Add(handler, true);
        }

        public void zgyf(EventHandler handler)
        {
            tgyu.Remove(handler);
        }

        /// <summary>
        /// Notifies tgyu subscribers with this panel as the sender.
        /// </summary>
        private void kgc6(EventArgs e)
        {
            tgyu.Raise(this, e);
        }

        public zrfx ggys()
        {
            return UgyK;
        }

        public wrep cgyH()
        {
            return fgya;
        }

        public XgcC(MsA client)
        {
            DLvO.MTTr();
            tgyu = new SimpleWeakEvent();
            Cgy2 = new PVPe<FI6j>();
            rgyp = new PVPe<FI6j>();
            Rgyz = new SimpleWeakEvent();
            Xg1x = new SimpleWeakEvent();
            YgyJ = client;
            // These subscriptions hook sync, editor-update and style-edit commands to ggc2, sgcp
            // and vgcP for the life of the panel.
            Client.qLnu().SyncOuterObject.Info.OnFire += ggc2;
            Client.qLnu().UpdateEditors.Info.OnFire += sgcp;
            Client.fLns(ggyI);
            Client.qLnu().TriggerIxStyleEdit.Info.OnFire += vgcP;
            // Three rows that match the three children added below; the middle row has a fixed
            // height of 1.0 for the separator.
            bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.Fixed(1.0d, double.MinValue), iU02.GridSize.PUWI });
            iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            wrep headerPanel = new wrep(Client, false);
            headerPanel.DLlo(ELQe.ULf1(30244));
            fgya = headerPanel;
            // The header's Jr0M part starts hidden.
            cgyH().Jr0M().Visible = false;
            zrfx propertyPanel = new zrfx(Client, true, true, true);
            propertyPanel.RO9Q(260.0d);
            UgyK = propertyPanel;
            YOFg separator = new YOFg();
            EO9n(1.0d);
            separator.Height = 1.0d;
            separator.DLlo(ELQe.ULf1(30990));
            // Child order sets the row each one fills: header, separator, then property panel.
            WOFX(new YOFg[] { cgyH(), separator, ggys() });
            // zgVr must run before the next line because it is what creates Lgy4; without it GrfN
            // would receive null.
            zgVr();
            ggys().GrfN(Lgy4);
        }
        public override void yLu1()
        {
            base.yLu1();
        }
        /// <summary>
        /// sender must be an StyleEditCommands.StyleEditCommand, or the cast throws. A Value that is not an R1w1.D1wy
        /// reaches ycM1 as null.
        /// </summary>
        private void vgcP(object sender, EventArgs e)
        {
            StyleEditCommands.StyleEditCommand editArgs = (StyleEditCommands.StyleEditCommand)sender;
            R1w1.D1wy style = editArgs.Value as R1w1.D1wy;
            bool refresh = editArgs.GetApplyToUnselected();
            // The style is applied first; the other boxes are refreshed only when the command asks
            // for it.
            Client.Editor.ycM1(style, false);
            if (refresh)
            {
                dgc4();
            }
        }

        /// <summary>
        /// Yields qgyk first as it stands, even when null; with Ag1L set it then yields the other
        /// boxes, skipping qgyk so it does not appear twice.
        /// </summary>
        public IEnumerable<InteractiveBrushTextBox> Igc5()
        {
            yield return qgyk;
            if (Ag1L)
            {
                foreach (InteractiveBrushTextBox other in Client.PL6g().Igc5())
                {
                    if (other != qgyk)
                        yield return other;
                }
            }
            yield break;
        }
        /// <summary>
        /// Calls aLXb and then RgNe on each box that Igc5 yields.
        /// </summary>
        private void dgc4()
        {
            using (var enumerator = Igc5().GetEnumerator())
                while (enumerator.MoveNext())
                {
                    InteractiveBrushTextBox container = enumerator.Current;
                    container.aLXb();
                    container.RgNe();
                }
        }

        /// <summary>
        /// Boxes are tested in Igc5 order and the first whose UOsz() contains the point becomes
        /// qgyk; with no match qgyk is cleared and false is returned.
        /// </summary>
        public bool Ygc8(dAPE item)
        {
            foreach (InteractiveBrushTextBox container in Igc5())
            {
                if (container.UOsz().Contains(item))
                {
                    qgyk = container;
                    return true;
                }
            }
            qgyk = null;
            return false;
        }

        public InteractiveBrushTextBox cgyj()
        {
            return mgy7;
        }

        private void bgyb(InteractiveBrushTextBox value)
        {
            mgy7 = value;
        }

        /// <summary>
        /// The first box that Client.cLnX accepts, or that HHF().COFm accepts when HHF() is not
        /// null, is stored as mgy7; with no match mgy7 is cleared.
        /// </summary>
        public bool tgcJ()
        {
            foreach (InteractiveBrushTextBox container in Igc5())
            {
                if (Client.cLnX(container) || (Client.HHF() != null && Client.HHF().COFm(container)))
                {
                    bgyb(container);
                    return true;
                }
            }
            bgyb(null);
            return false;
        }
        /// <summary>
        /// On each SyncOuterObject fire, passes Client.DLeb() to the general root node.
        /// </summary>
        private void ggc2(object sender, EventArgs e)
        {
            jgyP.Ag1K(Client.DLeb());
        }

        /// <summary>
        /// Hands Tg1r and the Eg1P selector to mVap.CVkx.
        /// </summary>
        private IEnumerable<tg19> vgyB()
        {
            return mVap.CVkx<tg19>(Tg1r, section => section.Eg1P());
        }
        /// <summary>
        /// Does nothing while Client.fLes() is true; otherwise, inside the TgyU scope, resets the
        /// property panel and refreshes editors. When vgyB gives exactly one section whose Eg1P is
        /// false, it then passes that section and its container to zgyy.
        /// </summary>
        private void sgcp(object sender, EventArgs e)
        {
            if (!Client.fLes())
            {
                using (TgyU())
                {
                    ggys().Nrfw().YZD(false);
                    UpdateEditors(false);
                    List<tg19> list = mVap.lVD1(vgyB());
                    if (list.Count == 1)
                    {
                        tg19 section = mVap.First<tg19>(list);
                        wOMe sectionContainer = section.vg10();
                        if (!(section.Eg1P()))
                        {
                            zgyy(section, ref sectionContainer);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Performs only the property-panel reset that sgcp does first.
        /// </summary>
        public void xgcz()
        {
            ggys().Nrfw().YZD(false);
        }
        private void NgVx()
        {
        }

        public bool Vgy3()
        {
            return agyD;
        }

        /// <summary>
        /// Subscribers are notified on every call, even when the value does not change.
        /// </summary>
        public void YgyG(bool value)
        {
            agyD = value;
            kgc6(EventArgs.Empty);
        }
        /// <summary>
        /// Creates the section container Lgy4 and the root node jgyP, then registers every section
        /// under jgyP through mgVc. Each section gets a ULf1 key, two UIVh texts and its list of
        /// props. Registration order is the order in which sections are added to Tg1r.
        /// </summary>
        private void zgVr()
        {
            Tg1r = new List<tg19>();
            wOMe container = new wOMe(true, 0.0d, true, null);
            container.IOM4(0.0d);
            container.OOsG(true);
            container.DLlo(ELQe.ULf1(30244));
            Lgy4 = container;
            Og1F general = new Og1F(null, sIVi.UIVh(ELQe.ULf1(32700)), new Quaratia.Platform.Controls.WidgetSpecificProps[0]);
            jgyP = general;
            mgVc(jgyP);
            // Only this first section is also kept in kgy5.
            kgy5 = new tg19(jgyP, ELQe.ULf1(17240), sIVi.UIVh(ELQe.ULf1(84172)), sIVi.UIVh(ELQe.ULf1(84186)), mVap.dVDx(mgyC, new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.Propagate
            }));
            mgVc(kgy5);
            mgVc(new tg19(jgyP, ELQe.ULf1(16710), sIVi.UIVh(ELQe.ULf1(84202)), sIVi.UIVh(ELQe.ULf1(84216)), mVap.gV7p(mgyC, new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.ShapeReferencePage,
                Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle
            })));
            mgVc(new tg19(jgyP, ELQe.ULf1(16894), sIVi.UIVh(ELQe.ULf1(84232)), sIVi.UIVh(ELQe.ULf1(2936)), mVap.gV7p(mgyC, new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle
            })));
            mgVc(new tg19(jgyP, ELQe.ULf1(15540), sIVi.UIVh(ELQe.ULf1(84246)), sIVi.UIVh(ELQe.ULf1(32726)), mVap.dVDx(mgyC, new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.Propagate
            })));
            // From here some sections take literal prop arrays instead of lists derived from mgyC,
            // bgyR or egy6.
            mgVc(new tg19(jgyP, ELQe.ULf1(16954), sIVi.UIVh(ELQe.ULf1(84276)), sIVi.UIVh(ELQe.ULf1(84298)), new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.Tooltip,
                Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle
            }));
            mgVc(new tg19(jgyP, ELQe.ULf1(15342), sIVi.UIVh(ELQe.ULf1(84322)), sIVi.UIVh(ELQe.ULf1(84342)), new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.Tooltip
            }));
            mgVc(new tg19(jgyP, ELQe.ULf1(17080), sIVi.UIVh(ELQe.ULf1(84364)), sIVi.UIVh(ELQe.ULf1(84404)), new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.IsolateRadioButtons,
                Quaratia.Platform.Controls.WidgetSpecificProps.IsolateSelectionButtons
            }));
            mgVc(new tg19(jgyP, ELQe.ULf1(15480), sIVi.UIVh(ELQe.ULf1(35498)), sIVi.UIVh(ELQe.ULf1(84446)), new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.Propagate,
                Quaratia.Platform.Controls.WidgetSpecificProps.IsolateRadioButtons,
                Quaratia.Platform.Controls.WidgetSpecificProps.IsolateSelectionButtons
            }));
            mgVc(new tg19(jgyP, ELQe.ULf1(15220), sIVi.UIVh(ELQe.ULf1(84468)), sIVi.UIVh(ELQe.ULf1(84492)), mVap.gV7p(bgyR, new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.InputType,
                Quaratia.Platform.Controls.WidgetSpecificProps.Hint,
                Quaratia.Platform.Controls.WidgetSpecificProps.MaxLength,
                Quaratia.Platform.Controls.WidgetSpecificProps.Readonly
            })));
            mgVc(new tg19(jgyP, ELQe.ULf1(15852), sIVi.UIVh(ELQe.ULf1(84518)), sIVi.UIVh(ELQe.ULf1(84540)), mVap.gV7p(bgyR, new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.Hint,
                Quaratia.Platform.Controls.WidgetSpecificProps.Readonly
            })));
            // These two sections take bgyR itself, with nothing added or removed.
            mgVc(new tg19(jgyP, ELQe.ULf1(15666), sIVi.UIVh(ELQe.ULf1(84564)), sIVi.UIVh(ELQe.ULf1(84584)), bgyR));
            mgVc(new tg19(jgyP, ELQe.ULf1(15608), sIVi.UIVh(ELQe.ULf1(84606)), sIVi.UIVh(ELQe.ULf1(84626)), bgyR));
            mgVc(new tg19(jgyP, ELQe.ULf1(15726), sIVi.UIVh(ELQe.ULf1(84650)), sIVi.UIVh(ELQe.ULf1(84678)), mVap.gV7p(egy6, new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.AssignRadio
            })));
            mgVc(new tg19(jgyP, ELQe.ULf1(15792), sIVi.UIVh(ELQe.ULf1(84706)), sIVi.UIVh(ELQe.ULf1(84726)), egy6));
            mgVc(new tg19(jgyP, ELQe.ULf1(16776), sIVi.UIVh(ELQe.ULf1(84750)), sIVi.UIVh(ELQe.ULf1(84776)), new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.Disable,
                Quaratia.Platform.Controls.WidgetSpecificProps.Tooltip
            }));
            mgVc(new tg19(jgyP, ELQe.ULf1(83048), sIVi.UIVh(ELQe.ULf1(84804)), sIVi.UIVh(ELQe.ULf1(84828)), new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle
            }));
            mgVc(new tg19(jgyP, ELQe.ULf1(83110), sIVi.UIVh(ELQe.ULf1(84854)), sIVi.UIVh(ELQe.ULf1(84876)), new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle
            }));
            mgVc(new tg19(jgyP, ELQe.ULf1(17168), sIVi.UIVh(ELQe.ULf1(84900)), sIVi.UIVh(ELQe.ULf1(84922)), new Quaratia.Platform.Controls.WidgetSpecificProps[]
            {
                Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle
            }));
        }

        /// <summary>
        /// The MsA given to the constructor; it is read-only.
        /// </summary>
        internal MsA Client
        {
            get
            {
                return YgyJ;
            }
        }

        /// <summary>
        /// A plain cast, so it throws InvalidCastException if the client's editor is not an Mc1u.
        /// </summary>
        internal Mc1u DiagramEditor
        {
            get
            {
                return (Mc1u)Client.DiagramEditor;
            }
        }

        /// <summary>
        /// True only when Ag1L is false and a client is present.
        /// </summary>
        private bool kgyd()
        {
            return !Ag1L && Client != null;
        }

        public IEnumerable<FI6j> Widgets
        {
            get
            {
                return Cgy2;
            }
            set
            {
                // Subscribers to Rgyz are told before either collection is rebuilt.
                zgVg(mVap.lVD1(value));
                Cgy2 = new PVPe<FI6j>();
                // A single selected widget is added as it is, with no layer flattening; two or
                // more are expanded through FlattenLayers with true.
                if (mVap.Count(value) == 1)
                {
                    Cgy2.Add(value);
                }
                else
                {
                    foreach (FI6j widget in DiagramObjectExtensions.FlattenLayers(value, true))
                    {
                        Cgy2.Add(widget);
                    }
                }
                rgyp = new PVPe<FI6j>();
                foreach (FI6j selected in value)
                {
                    rgyp.Add(selected);
                }
                // The panel updates below run inside the scope that VOFf(true) returns.
                using (VOFf(true))
                {
                    int selectedCount = mVap.Count<FI6j>(rgyp);
                    ggys().Lrfl(Cgy2);
                    cgyH().cr0O(Client.Editor.NcjE());
                    // With zero or one selected widget, krfS receives that widget's QL6A() or null
                    // when none is selected; selecting, say, three widgets sends null.
                    if (selectedCount <= 1)
                    {
                        FI6j single = mVap.WV7Y(rgyp);
                        ggys().krfS(single != null ? single.QL6A() : null);
                    }
                    else
                    {
                        ggys().krfS(null);
                    }
                }
                // After the panels are filled: notify tgyu, call rgVN, refresh editors with the
                // negation of DiagramEditor.XcYN, then call mgyV.
                kgc6(EventArgs.Empty);
                rgVN();
                UpdateEditors(!DiagramEditor.XcYN);
                mgyV();
            }
        }

        public void Fgyn(EventHandler handler)
        {
            Rgyz.Add(handler, true);
        }

        public void Dgye(EventHandler handler)
        {
            Rgyz.Remove(handler);
        }

        /// <summary>
        /// Calls lgyN with the new selection before raising Rgyz.
        /// </summary>
        private void zgVg(List<FI6j> widgets)
        {
            lgyN(widgets);
            Rgyz.Raise(this, EventArgs.Empty);
        }
    }
}
