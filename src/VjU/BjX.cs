/*
 * Runs a step-by-step guided tour in a popup card with a header row, title, body and detail text,
 * and Back/Next controls. An index into six TourStep entries drives the flow: ShowCurrentStep
 * fills the labels, PrepareTarget readies a pane or button and returns it as the target, and
 * PositionAt lets UpdateShape pick the arrow side before GetOffset reads it to place the popup.
 * OnPaint draws the frame, arrow and step dots from the same side and index. Stepping past the
 * last entry, or closing, hides the popup and calls SaveDismissal with the flag read at
 * construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace VjU
{
    public class BjX : Tto.JnPProvider
    {
        /// <summary>
        /// Text for one tour step. The constructor requires the title and body, and the detail is
        /// optional. The alternate pair replaces body and detail when ShowFinalStep returns true.
        /// </summary>
        internal class TourStep
        {
            private readonly string title;

            private readonly string body;

            private readonly string detail;

            private readonly string alternateBody;

            private readonly string alternateDetail;

            public string Title
            {
                get
                {
                    return this.title;
                }
            }

            public string Body
            {
                get
                {
                    return this.body;
                }
            }

            public string Detail
            {
                get
                {
                    return this.detail;
                }
            }

            public string AlternateBody
            {
                get
                {
                    return this.alternateBody;
                }
            }

            public string AlternateDetail
            {
                get
                {
                    return this.alternateDetail;
                }
            }

            public TourStep(string a, string b, string c = null, string d = null, string e = null)
            {
                this.title = a;
                this.body = b;
                this.detail = c;
                this.alternateBody = d;
                this.alternateDetail = e;
            }
        }

        private readonly hdw.Xdn client;

        /// <summary>
        /// The popup window the tour is shown in. The constructor creates it and hands this control
        /// to fsxn. PositionAt, ShowCurrentStep and HhGN anchor, move and hide it.
        /// </summary>
        public readonly nfA.afH bhGX;

        private readonly VnM.jni contentPanel;

        private readonly V0H.TextLabel headerLabel;

        private readonly V0H.TextLabel bodyLabel;

        private readonly V0H.TextLabel detailLabel;

        private readonly V0H.TextLabel titleLabel;

        /// <summary>
        /// Row under the body text with three columns: Back, a stretching middle cell holding
        /// progressElement, and Next.
        /// </summary>
        private readonly global::MelsaVan.Models.Grid.GridTrackSizeList buttonPanel;

        private readonly V0H.TextLabel backLabel;

        private readonly Eff.wfO nextButton;

        private readonly EfK.efS closeButton;

        private readonly Tto.JnPProvider closeHost;

        private readonly GnV.JnP progressElement;

        /// <summary>
        /// Header row of the card. It is one fixed 30-high row: the stretching first column holds
        /// headerLabel and the fit column holds the close button.
        /// </summary>
        private readonly global::MelsaVan.Models.Grid.GridTrackSizeList footerPanel;

        /// <summary>
        /// Read once in the constructor from IsDismissalSaved. SaveDismissal acts only when it is
        /// true.
        /// </summary>
        private bool doNotShowAgain;

        /// <summary>
        /// Arrow side of the popup for the current step, set by UpdateShape. GetOffset, PaintFrame
        /// and OnPaint all read it, so it must be updated before positioning and painting.
        /// </summary>
        protected Quaratia.Platform.WindowlessControls.PopupShape GhEm;

        /// <summary>
        /// Built once by CreateSteps. The last entry is treated as the closing step throughout, and
        /// PrepareTarget and GetOffset match indexes 0 to 4 by number.
        /// </summary>
        private List<TourStep> steps;

        /// <summary>
        /// Index into steps, from 0 up to steps.Count. Reaching Count ends the tour in
        /// ShowCurrentStep.
        /// </summary>
        private int currentStep;

        /// <summary>
        /// Left and right inset for the labels and the button row. It is also used to size the
        /// final Next button.
        /// </summary>
        private readonly int horizontalPadding;

        /// <summary>
        /// Set to false in the constructor, so OnPaint takes the PaintFrame path and the one-pixel
        /// border branch is not reached.
        /// </summary>
        private readonly bool plainFrame;

        private readonly PM6.RMZ diagramEditor;

        public hdw.Xdn Client
        {
            get
            {
                return this.client;
            }
        }

        private PM6.RMZ DiagramEditor
        {
            get
            {
                return this.diagramEditor;
            }
        }

        /// <summary>
        /// Builds the tour for window a and shows its first step. The content panel (index 2 is
        /// the body text the arrow points from) sits 10 inside this control, where PaintFrame
        /// draws the frame; the header row holds the step dots painted at y 21 and the close
        /// button. The tour lives in its own popup, bhGX.
        /// </summary>
        public BjX(hdw.Xdn a)
            : base(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, new global::Quaratia.RectD(10.0))
        {
            VxDz.txDm.oWct5B();
            this.client = a;
            this.diagramEditor = a.Editor;
            this.horizontalPadding = 20;
            this.plainFrame = false;
            this.GhEm = Quaratia.Platform.WindowlessControls.PopupShape.Normal;
            // Whether the 7994 pane shows now: the tour brings other panes forward, and closing
            // it shows that pane again only when it was showing before.
            this.doNotShowAgain = this.IsDismissalSaved();
            // Starting width. ShowFinalStep widens it to 320, and GetOffset uses it to shift the
            // popup left of a target.
            this.Width = 300.0;

            // The header row text has no known string, so it starts empty.
            this.headerLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true);
            this.headerLabel.Margin = new global::Quaratia.RectD((double)this.horizontalPadding, 0.0, 0.0, 0.0);
            this.closeButton = new EfK.efS();
            this.closeButton.osDP(this.OnCloseClicked);
            this.closeHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD))
            {
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far,
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center,
                Content = this.closeButton
            };
            this.closeHost.Margin = new global::Quaratia.RectD(0.0, 0.0, 6.0, 0.0);
            this.footerPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // One row of fixed height 30, then two columns: the first takes the leftover width for
            // the header text, the second fits the close button.
            this.footerPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(30.0, double.MinValue) });
            this.footerPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            this.footerPanel.BackColorWidget = nameof(global::Themes.ColorTheme.TourPopUpHeader);
            this.footerPanel.AddControls(new GnV.JnP[] { this.headerLabel, this.closeHost });

            this.titleLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // The title gets 15 above it to clear the header row. Body and detail below use zero
            // top margin and 5 below.
            this.titleLabel.Margin = new global::Quaratia.RectD((double)this.horizontalPadding, 15.0, (double)this.horizontalPadding, 5.0);
            this.bodyLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.ControlSize.Regular, true);
            this.bodyLabel.Margin = new global::Quaratia.RectD((double)this.horizontalPadding, 0.0, (double)this.horizontalPadding, 5.0);
            this.bodyLabel.Qs8T(true);
            this.detailLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.ControlSize.Small, true);
            this.detailLabel.Margin = new global::Quaratia.RectD((double)this.horizontalPadding, 0.0, (double)this.horizontalPadding, 5.0);
            this.detailLabel.Qs8T(true);

            // Back is a link-like label, hidden on the first step; the middle cell only keeps Back
            // and Next apart until the final step removes both. The tour's Back and Next captions
            // are hidden strings whose build C ids are not known, so they are left empty.
            this.backLabel = new V0H.TextLabel(string.Empty, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            this.backLabel.osDP(this.OnBackClicked);
            this.progressElement = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
            this.nextButton = new Eff.wfO
            {
                Text = string.Empty,
                Default = true
            };
            // ShowFinalStep later sets both Width and MinimumWidth to the full row width.
            this.nextButton.MinimumWidth = 80.0;
            this.nextButton.osDP(this.OnNextClicked);
            this.buttonPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            this.buttonPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            this.buttonPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            this.buttonPanel.Margin = new global::Quaratia.RectD((double)this.horizontalPadding, 10.0, (double)this.horizontalPadding, 15.0);
            this.buttonPanel.AddControls(new GnV.JnP[] { this.backLabel, this.progressElement, this.nextButton });

            this.contentPanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            this.contentPanel.BackColorWidget = nameof(global::Themes.ColorTheme.TourPopUpBodyColor);
            this.contentPanel.CornerRadius = 3.0;
            // The order here matters. PaintFrame and OnPaint take control index 2, the body label,
            // as the height the arrow points from, so inserting or reordering controls above it
            // moves the arrow. ShowFinalStep changes this order, but the final step paints no
            // arrow.
            this.contentPanel.AddControls(new GnV.JnP[] { this.footerPanel, this.titleLabel, this.bodyLabel, this.detailLabel, this.buttonPanel });
            this.Content = this.contentPanel;

            // The popup is created and given this control through fsxn before the first step is
            // shown, since ShowCurrentStep and PositionAt call into bhGX.
            this.bhGX = new nfA.afH(false);
            this.bhGX.fsxn(this);

            // Steps must exist before ShowCurrentStep runs, because it reads steps.Count and
            // indexes the list.
            this.CreateSteps();
            this.currentStep = 0;
            this.ShowCurrentStep();
        }

        /// <summary>
        /// Anchors the popup to the client, places it next to target a and shows it. A missing
        /// target, or one with no Host, stops after anchoring, so nothing is shown for that step.
        /// </summary>
        private void PositionAt(GnV.JnP a)
        {
            // Anchoring with jsay and qsxc happens before the null check, so even a step with no
            // target leaves the popup tied to the client window and to that target.
            this.bhGX.jsay(this.Client.RCAD());
            this.bhGX.qsxc(a);
            // A step whose element is missing leaves the popup where it is (build A's
            // TourView.PositionAt checks the same).
            if (a == null || a.Host == null)
            {
                return;
            }
            // UpdateShape runs first because GetOffset reads GhEm to decide which way to shift.
            this.UpdateShape(a);
            // The screen point is the target's Location moved by the per-step offset. On the final
            // step the offset is zero.
            global::Geometry.Vector2D location = a.Location;
            global::Geometry.Vector2D target = a.PointToScreen(location + this.GetOffset(this.currentStep, a));
            // The popup is hidden and then shown again at the new point through Show.
            this.bhGX.Hide();
            this.Show(target);
        }

        /// <summary>
        /// Returns how far from the target's Location the popup goes for step a, checked in order.
        /// The final step gets (0,0). Otherwise x starts at the target's width; for ArrowRight the
        /// formula works out to -Width for any target width. Example: a target 100 wide and a popup
        /// 300 wide give rest 200, so x = -100 - 200 = -300. Step 0 uses y -55, step 4 ignores x
        /// and uses (-Width, -45), and the other steps use y -75.
        /// </summary>
        private global::Geometry.Vector2D GetOffset(int a, GnV.JnP b)
        {
            double x = b.Width;
            if (a == this.steps.Count - 1)
            {
                return new global::Geometry.Vector2D(0.0, 0.0);
            }
            if (this.GhEm == Quaratia.Platform.WindowlessControls.PopupShape.ArrowRight)
            {
                double rest = this.Width - x;
                x = x * -1.0 - rest;
            }
            if (a == 0)
            {
                return new global::Geometry.Vector2D(x, -55.0);
            }
            if (a == 4)
            {
                return new global::Geometry.Vector2D(-this.Width, -45.0);
            }
            return new global::Geometry.Vector2D(x, -75.0);
        }

        /// <summary>
        /// Next past the final step ends the tour. With six steps, index 5 becomes 6, which equals
        /// steps.Count, so ShowCurrentStep hides the popup.
        /// </summary>
        private void OnNextClicked(object a, C20.a2t b)
        {
            this.currentStep++;
            this.ShowCurrentStep();
        }

        /// <summary>
        /// Steps back one and redraws. ShowCurrentStep hides Back on the first step.
        /// </summary>
        private void OnBackClicked(object a, C20.a2t b)
        {
            this.currentStep--;
            this.ShowCurrentStep();
        }

        /// <summary>
        /// Looks up the first H7l pane among the client's panes; with none, the result is false.
        /// Otherwise it reads AzN from the element that V4g returns for the same key that
        /// SaveDismissal passes to oCvv.
        /// </summary>
        private bool IsDismissalSaved()
        {
            A7P.H7l h7l = Enumerable.FirstOrDefault<A7P.H7l>(Enumerable.OfType<A7P.H7l>(this.Client.aCAn()));
            if (h7l == null)
            {
                return false;
            }
            return h7l.Client.fxV().V4g(wxDc.FxDB.bJku(7994)).AzN;
        }

        /// <summary>
        /// Does nothing unless the constructor read true, and nothing when no H7l pane exists. Both
        /// HhGN and the end of the tour call it.
        /// </summary>
        private void SaveDismissal()
        {
            if (!this.doNotShowAgain)
            {
                return;
            }
            A7P.H7l h7l = Enumerable.FirstOrDefault<A7P.H7l>(Enumerable.OfType<A7P.H7l>(this.Client.aCAn()));
            if (h7l != null)
            {
                h7l.Client.fxV().oCvv(wxDc.FxDB.bJku(7994));
            }
        }

        /// <summary>
        /// Renders the step at currentStep. At or past steps.Count it closes the popup instead of
        /// indexing the list. Label changes happen inside BeginUpdateScope, and PositionAt runs
        /// after the scope closes with whatever PrepareTarget returns, null included.
        /// </summary>
        private void ShowCurrentStep()
        {
            if (currentStep >= steps.Count)
            {
                bhGX.dsRp(true);
                SaveDismissal();
                bhGX.Hide();
                Visible = false;
                return;
            }
            using (this.BeginUpdateScope(true))
            {
                // flag is true only when the final step's ShowFinalStep reports true. In that case
                // the alternate body and detail replace the normal ones.
                bool flag = false;
                if (currentStep == steps.Count - 1)
                {
                    flag = this.ShowFinalStep();
                }
                else if (currentStep == 0)
                {
                    // Step 0 hides Back. The final-step branch leaves backLabel.Visible untouched
                    // here.
                    backLabel.Visible = false;
                }
                else
                {
                    backLabel.Visible = true;
                }
                TourStep step = this.steps[currentStep];
                this.titleLabel.Text = step.Title;
                if (flag)
                {
                    this.bodyLabel.Text = step.AlternateBody;
                    this.detailLabel.Text = step.AlternateDetail;
                }
                else
                {
                    this.bodyLabel.Text = step.Body;
                    this.detailLabel.Text = step.Detail;
                }
                // Detail visibility follows step.Detail even when the alternate detail is shown.
                // In CreateSteps only steps 1 and 5 have a detail, so the other steps hide it.
                bool flag2 = !global::MelsaVan.StringExtensions.IsEmpty(step.Detail);
                this.detailLabel.Visible = flag2;
            }
            this.PositionAt(this.PrepareTarget());
        }

        /// <summary>
        /// Restyles the card for the closing step. It returns whether the client's current file
        /// name differs from the value the app services give. That result picks the Next caption
        /// here and the alternate texts in ShowCurrentStep. The header row is hidden and swapped
        /// for a column holding the close button above a row with the success icon and the title.
        /// </summary>
        private bool ShowFinalStep()
        {
            bool result = !this.Client.PCAU().FileName.Equals(AppRuntime.AppHost.Services.eCt4().VCYn());
            Width = 320.0;
            if (result)
            {
                nextButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(106784));
            }
            else
            {
                nextButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(106822));
            }
            this.contentPanel.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
            this.progressElement.Visible = false;
            this.buttonPanel.cC2p(this.backLabel);
            this.buttonPanel.cC2p(this.progressElement);
            this.buttonPanel.Margin = new global::Quaratia.RectD((double)this.horizontalPadding, 5.0, (double)this.horizontalPadding, 15.0);
            // The Next button spans the content width less both paddings. For a content width of
            // 300 that is 300 - 20 - 20 = 260.
            double buttonWidth = this.contentPanel.Width - this.horizontalPadding - this.horizontalPadding;
            this.nextButton.Width = buttonWidth;
            this.nextButton.MinimumWidth = buttonWidth;
            this.headerLabel.Visible = false;
            this.footerPanel.Visible = false;
            VnM.jni titleRow = new VnM.jni(false, 5.0, true, null);
            titleRow.Margin = new global::Quaratia.RectD((double)this.horizontalPadding, 0.0, (double)this.horizontalPadding, 0.0);
            y0m.v0w icon = new y0m.v0w();
            icon.zssn(false);
            icon.Wsmt(false);
            icon.csmg(hKg.eKU.IyKk(uvO.Hv0.valdero_success, "", 0, true));
            icon.MinimumSize = new global::Quaratia.SizeD(20.0, 20.0);
            icon.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Center;
            Tto.JnPProvider iconHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD))
            {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                Content = icon
            };
            this.titleLabel.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
            // Equal side margins centre the icon-and-title row. With Width 320 and an icon host 20
            // wide, (320 - 20 - 140) / 2 = 80 on each side.
            double num = (Width - iconHost.Width - 140.0) / 2.0;
            titleRow.Margin = new global::Quaratia.RectD(num, 0.0, num, 0.0);
            VnM.jni column = new VnM.jni(true, 0.0, true, null);
            column.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
            column.CornerRadius = 3.0;
            closeHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            closeHost.Margin = new global::Quaratia.RectD(0.0, 6.0, 6.0, 0.0);
            // titleLabel is passed to cC2p on contentPanel before titleRow adds it, and
            // footerPanel is replaced by the new column. After this, contentPanel no longer has
            // the body label at index 2, but the final step uses the Normal shape, which paints no
            // arrow.
            this.contentPanel.cC2p(titleLabel);
            titleRow.AddControls(new GnV.JnP[] { iconHost, titleLabel });
            column.AddControls(new GnV.JnP[] { closeHost, titleRow });
            this.contentPanel.ReplaceControl(footerPanel, column);
            return result;
        }

        /// <summary>
        /// Picks and readies the element the current step points at. Each numbered case finds a
        /// pane by type among Client.aCAn() and returns null when it is missing, which PositionAt
        /// treats as nothing to show. The default case covers the final step: it sets a CenterOwner
        /// start-up location and returns what bhGX.gsxe gives.
        /// </summary>
        private GnV.JnP PrepareTarget()
        {
            switch (this.currentStep)
            {
                case 0:
                    {
                        H72.E79 page = Enumerable.FirstOrDefault<H72.E79>(Enumerable.OfType<H72.E79>(this.Client.aCAn()));
                        if (page == null)
                        {
                            return null;
                        }
                        this.Client.fxV().oCvv((AXq.IX7)page, false);
                        return page;
                    }
                case 1:
                    {
                        M7E.J7h j7h = Enumerable.FirstOrDefault<M7E.J7h>(Enumerable.OfType<M7E.J7h>(this.Client.aCAn()));
                        T7F.R7J r7j = Enumerable.FirstOrDefault<T7F.R7J>(Enumerable.OfType<T7F.R7J>(this.Client.aCAn()));
                        // Both panes must exist. oCvv is called on r7j before j7h, and j7h is the
                        // target.
                        if (j7h == null || r7j == null)
                        {
                            return null;
                        }
                        this.Client.fxV().oCvv((AXq.IX7)r7j, false);
                        this.Client.fxV().oCvv((AXq.IX7)j7h, false);
                        return j7h;
                    }
                case 2:
                    {
                        A7P.H7l h7l = Enumerable.FirstOrDefault<A7P.H7l>(Enumerable.OfType<A7P.H7l>(this.Client.aCAn()));
                        if (h7l == null)
                        {
                            return null;
                        }
                        // The same key goes to oCvv and then to V4g, whose element becomes the
                        // target. Step 3 repeats this with its own key.
                        h7l.Client.fxV().oCvv(wxDc.FxDB.bJku(7916));
                        return h7l.Client.fxV().V4g(wxDc.FxDB.bJku(7916));
                    }
                case 3:
                    {
                        A7P.H7l h7l = Enumerable.FirstOrDefault<A7P.H7l>(Enumerable.OfType<A7P.H7l>(this.Client.aCAn()));
                        if (h7l == null)
                        {
                            return null;
                        }
                        h7l.Client.fxV().oCvv(wxDc.FxDB.bJku(7964));
                        return h7l.Client.fxV().V4g(wxDc.FxDB.bJku(7964));
                    }
                case 4:
                    {
                        sHK.ReferencePlus yhs = this.Client.fxV().d4j;
                        if (yhs == null)
                        {
                            return null;
                        }
                        MHD.NHe nhe = yhs.shape;
                        // Preview and Share are made visible and the shape is re-laid out before
                        // the button is returned, so PositionAt reads the button's place after
                        // those changes.
                        nhe.PreviewButton.UpdateVisibility(true, false);
                        nhe.ShareButton.UpdateVisibility(true, false);
                        yhs.shape.UpdateLayout();
                        return nhe.PreviewButton;
                    }
                default:
                    this.bhGX.jsay(this.Client.RCAD());
                    this.bhGX.FsxI(Quaratia.Platform.StartupLocationMode.CenterOwner);
                    return this.bhGX.gsxe();
            }
        }

        /// <summary>
        /// Public and virtual. It places the popup at the screen point location through the app
        /// services' xCti.
        /// </summary>
        public virtual void Show(global::Geometry.Vector2D location)
        {
            AppRuntime.AppHost.Services.xCti(this.bhGX, location, null);
        }

        /// <summary>
        /// Sets GhEm and the matching content margin for target a. The final step or a null target
        /// gets Normal, with margins left as they are. When Client.FaP() is true the arrow goes
        /// left. Otherwise the arrow goes right when the target's screen centre lies right of the
        /// diagram editor's centre, e.g. target centre x 700 against editor centre x 500. The 15
        /// margin on the arrow side plus the 10 base padding gives the 25 at which PaintFrame
        /// starts the frame.
        /// </summary>
        private void UpdateShape(GnV.JnP a = null)
        {
            if (currentStep == steps.Count - 1 || a == null)
            {
                GhEm = Quaratia.Platform.WindowlessControls.PopupShape.Normal;
                return;
            }
            bool pointRight;
            if (this.Client != null && this.Client.FaP())
            {
                pointRight = false;
            }
            else
            {
                double targetX = GetCenter(a).X;
                pointRight = targetX > GetCenter(DiagramEditor).X;
            }
            if (pointRight)
            {
                GhEm = Quaratia.Platform.WindowlessControls.PopupShape.ArrowRight;
                this.contentPanel.Margin = new global::Quaratia.RectD(0.0, 0.0, 15.0, 0.0);
            }
            else
            {
                GhEm = Quaratia.Platform.WindowlessControls.PopupShape.ArrowLeft;
                this.contentPanel.Margin = new global::Quaratia.RectD(15.0, 0.0, 0.0, 0.0);
            }
        }

        private void OnCloseClicked(object a, C20.a2t b)
        {
            this.HhGN();
        }

        /// <summary>
        /// Public close, also used by the close button. SaveDismissal runs first, then dsRp(true)
        /// is called on the popup, the popup is hidden, and this control is made invisible.
        /// </summary>
        public void HhGN()
        {
            SaveDismissal();
            bhGX.dsRp(true);
            bhGX.Hide();
            Visible = false;
        }

        /// <summary>
        /// Six steps, in the order PrepareTarget's cases expect. Indexes 0 to 4 have targets found
        /// by case, and index 5, the last, falls to the default case. Only the last step has
        /// alternate texts, which ShowFinalStep may select.
        /// </summary>
        private void CreateSteps()
        {
            this.steps = new List<TourStep>();
            this.steps.Add(new TourStep(hVv.VV2.DT1g(wxDc.FxDB.bJku(106868)), hVv.VV2.DT1g(wxDc.FxDB.bJku(106904))));
            this.steps.Add(new TourStep(hVv.VV2.DT1g(wxDc.FxDB.bJku(107074)), hVv.VV2.DT1g(wxDc.FxDB.bJku(107112)), hVv.VV2.DT1g(wxDc.FxDB.bJku(107230))));
            this.steps.Add(new TourStep(hVv.VV2.DT1g(wxDc.FxDB.bJku(36578)), hVv.VV2.DT1g(wxDc.FxDB.bJku(107328))));
            this.steps.Add(new TourStep(hVv.VV2.DT1g(wxDc.FxDB.bJku(35506)), hVv.VV2.DT1g(wxDc.FxDB.bJku(107480))));
            this.steps.Add(new TourStep(hVv.VV2.DT1g(wxDc.FxDB.bJku(107628)), hVv.VV2.DT1g(wxDc.FxDB.bJku(107666))));
            this.steps.Add(new TourStep(hVv.VV2.DT1g(wxDc.FxDB.bJku(107832)), hVv.VV2.DT1g(wxDc.FxDB.bJku(107868)), hVv.VV2.DT1g(wxDc.FxDB.bJku(107996)), hVv.VV2.DT1g(wxDc.FxDB.bJku(108102)), hVv.VV2.DT1g(wxDc.FxDB.bJku(108234))));
        }

        /// <summary>
        /// Draws one 10-by-10 dot per step except the last, at y 21, starting at x 160 in steps of
        /// 15. With six steps that is five dots, at 160, 175, 190, 205 and 220. The dot at
        /// currentStep uses the active colour.
        /// </summary>
        private void PaintStepDots(rvy.pvb a)
        {
            Ix7j.jx7C jx7C = a.uvkq();
            nxAg.NxAU inactiveColor = nxAg.NxAU.KmF6();
            nxAg.NxAU activeColor = nxAg.NxAU.ImFy();
            int x = 160;
            int spacing = 15;
            for (int step = 0; step < this.steps.Count - 1; step++)
            {
                if (step == this.currentStep)
                {
                    jx7C.gCy3(new bxAi.MxAy(activeColor), rxAc.PathData.FromEllipse(new gxqi.Qxqy((double)x, 21.0, 10.0, 10.0), 0.0, Quaratia.Platform.BoxModel.BorderBox));
                }
                else
                {
                    jx7C.gCy3(new bxAi.MxAy(inactiveColor), rxAc.PathData.FromEllipse(new gxqi.Qxqy((double)x, 21.0, 10.0, 10.0), 0.0, Quaratia.Platform.BoxModel.BorderBox));
                }
                x += spacing;
            }
        }

        /// <summary>
        /// Draws the card's outline at the content panel's size. For ArrowLeft or ArrowRight it
        /// also draws a V-shaped arrow whose tip is level with control index 2's Y less 10.
        /// Example: a body label at Y 60 gives y 50 and a left arrow through (25,60), (10,50),
        /// (25,40). For ArrowLeft the frame's left edge moves from 10 to 25, so it starts where the
        /// arrow ends.
        /// </summary>
        private void PaintFrame(rvy.pvb a)
        {
            Ix7j.jx7C jx7C = a.uvkq();
            double width = this.contentPanel.Width;
            double height = this.contentPanel.Height;
            int left = 10;
            int top = 10;
            if (this.GhEm == Quaratia.Platform.WindowlessControls.PopupShape.ArrowLeft)
            {
                double y = this.contentPanel.GetControl(2).Y - 10.0;
                rxAc.PathData arrow = new rxAc.PathData(new global::Geometry.Vector2D[] { new global::Geometry.Vector2D(25.0, y + 10.0), new global::Geometry.Vector2D(10.0, y), new global::Geometry.Vector2D(25.0, y - 10.0) });
                using (exQj.dxQC.am6V(jx7C, new Uxqk.uxqN(true, 0.0, 0.0, 10.0, 0.0, null), this.Bounds))
                {
                    jx7C.tCyd(nxAg.NxAU.gmHA().lm7n(3.0), arrow);
                }
                left = 25;
                top = 10;
            }
            if (this.GhEm == Quaratia.Platform.WindowlessControls.PopupShape.ArrowRight)
            {
                // For a 300-wide control the tip is at x 290 and the arrow's open ends at 275.
                double x = Width - 10.0;
                double y = this.contentPanel.GetControl(2).Y - 10.0;
                rxAc.PathData arrow = new rxAc.PathData(new global::Geometry.Vector2D[] { new global::Geometry.Vector2D(x - 15.0, y + 10.0), new global::Geometry.Vector2D(x, y), new global::Geometry.Vector2D(x - 15.0, y - 10.0) });
                using (exQj.dxQC.am6V(jx7C, new Uxqk.uxqN(true, 0.0, 0.0, 10.0, 0.0, null), this.Bounds))
                {
                    jx7C.tCyd(nxAg.NxAU.gmHA().lm7n(3.0), arrow);
                }
            }
            rxAc.PathData frame = rxAc.PathData.FromRoundedCorners(new gxqi.Qxqy((double)left, (double)top, width, height), 3.0, new global::Quaratia.RectD(0.0), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
            using (exQj.dxQC.am6V(jx7C, new Uxqk.uxqN(true, 0.0, 0.0, 10.0, 0.0, null), this.Bounds))
            {
                jx7C.tCyd(nxAg.NxAU.gmHA().lm7n(3.0), frame);
            }
        }

        /// <summary>
        /// The frame is drawn before base.OnPaint so child controls draw over it. The dots and the
        /// arrow come after.
        /// </summary>
        public override void OnPaint(rvy.pvb a)
        {
            Ix7j.jx7C jx7C = a.uvkq();
            double right = Width - 10.0;
            if (!this.plainFrame)
            {
                this.PaintFrame(a);
            }
            base.OnPaint(a);
            if (this.plainFrame)
            {
                rxAc.PathData border = rxAc.PathData.FromRoundedRectangle(this.contentPanel.Bounds, new global::Quaratia.RectD(1.0), Quaratia.Platform.BoxModel.BorderBox, this.contentPanel.CornerRadius);
                jx7C.tCyd(new global::Strokes.StrokePen(nxAg.NxAU.gmHA()), border);
            }
            // The final step shows no dots.
            if (this.currentStep != this.steps.Count - 1)
            {
                this.PaintStepDots(a);
            }
            Quaratia.Platform.WindowlessControls.PopupShape shape = this.GhEm;
            if (shape == Quaratia.Platform.WindowlessControls.PopupShape.ArrowLeft)
            {
                double y = contentPanel.GetControl(2).Y - 10.0;
                // The triangle filled with the body colour reaches x 35, past the frame's left
                // edge at 25. It covers that part of the frame border before the thinner arrow
                // outline is stroked over it.
                jx7C.gCy3(new bxAi.MxAy(norratra.HtN.avcn().TourPopUpBodyColor), new rxAc.PathData(new global::Geometry.Vector2D[] { new global::Geometry.Vector2D(10.0, y), new global::Geometry.Vector2D(35.0, y - 16.666666666666668), new global::Geometry.Vector2D(35.0, y + 16.666666666666668) }));
                rxAc.PathData arrow = new rxAc.PathData(new global::Geometry.Vector2D[] { new global::Geometry.Vector2D(25.0, y + 10.0), new global::Geometry.Vector2D(10.0, y), new global::Geometry.Vector2D(25.0, y - 10.0) });
                jx7C.tCyd(new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), 1.0), arrow);
            }
            else if (shape == Quaratia.Platform.WindowlessControls.PopupShape.ArrowRight)
            {
                double y = contentPanel.GetControl(2).Y - 10.0;
                // Mirror of the left case, measured from right = Width - 10.
                jx7C.gCy3(new bxAi.MxAy(norratra.HtN.avcn().TourPopUpBodyColor), new rxAc.PathData(new global::Geometry.Vector2D[] { new global::Geometry.Vector2D(right, y), new global::Geometry.Vector2D(right - 25.0, y - 16.666666666666668), new global::Geometry.Vector2D(right - 25.0, y + 16.666666666666668) }));
                rxAc.PathData arrow = new rxAc.PathData(new global::Geometry.Vector2D[] { new global::Geometry.Vector2D(right - 15.0, y + 10.0), new global::Geometry.Vector2D(right, y), new global::Geometry.Vector2D(right - 15.0, y - 10.0) });
                jx7C.tCyd(new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), 1.0), arrow);
            }
        }

        /// <summary>
        /// Screen centre of an element: its Location mapped to screen plus half its size. Example:
        /// top-left (100, 50) and size 40 by 20 give (120, 60). The argument is cast to GnV.JnP, so
        /// a value of another type makes the cast throw InvalidCastException.
        /// </summary>
        internal static global::Geometry.Vector2D GetCenter(object a)
        {
            GnV.JnP element = (GnV.JnP)a;
            global::Geometry.Vector2D topLeft = element.PointToScreen(element.Location);
            global::Quaratia.SizeD size = element.Size;
            return topLeft + size.ToPoint() * 0.5;
        }
    }
}
