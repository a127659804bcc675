/*
 * Implements a fill-editing panel that builds a solid, linear-gradient or radial-gradient fill
 * from a colorPicker and a gradientEditor. A three-entry selector (index 0 solid, 1 linear, 2
 * radial) sets the isSolid/isLinear/isRadial/isGradient flags. BN3, CurrentGradient and the event
 * handlers read those flags. Every user change funnels into jbB or CommitFill: jbB records a color
 * in recentColors and then calls CommitFill, which raises the fill-changed weak event and calls
 * WYUT. The three editable swatch lists are backed by static collections on drVX, so additions,
 * removals and moves are shared by every instance. lNF loads an existing fill into the controls
 * inside a scope built from SetUpdatingFill and o0e.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using B5z;
using C5a;
using cwp;
using DfF;
using EventHelpers;
using DrxM;
using WeakEvents;
using eCr;
using FHt;
using fraD;
using FrKM;
using GrVi;
using GrVt;
using GridSizing;
using Irba;
using irxv;
using jrVc;
using jrVR;
using KbK;
using kWb;
using Lbn;
using lrbk;
using Mrn8;
using N7s;
using NNS;
using NrVy;
using OUX;
using ow6;
using P57;
using Pbk;
using Qw3;
using sHu;
using sO9;
using sQP;
using sWC;
using t7O;
using UrbB;
using V56;
using GridDefinitions;
using wWE;
using XrKJ;
using zrxP;

namespace rbg
{
    /// <summary>
    /// The panel's rows are added in this order: the header grid, an mwH instance, the colorPicker,
    /// another mwH instance, and a panel holding the swatch, document and recent sections.
    /// </summary>
    public class abS : AwM
    {
        private MWO closeButton;

        private mWT fillTypeSelector;

        private MCy titleLabel;

        private rbx colorPicker;

        private EbA gradientEditor;

        private ebN.UZo solidSwatches;

        private ebN.UZo linearSwatches;

        private ebN.UZo radialSwatches;

        private ebN.jZU recentColors;

        private ebN documentColors;

        private ContentFragment swatchSection;

        private kwG header;

        /// <summary>
        /// Fixed by the constructor. When true, no close button is built, the header's last cell is
        /// a bare kwG, and XFm4 returns an empty list.
        /// </summary>
        private readonly bool isEmbedded;

        /// <summary>
        /// Read through yN2 when switching back to solid, to restore the picker's color. Within
        /// this class only DNg writes it.
        /// </summary>
        private drVX currentFill;

        /// <summary>
        /// Filled once by the static constructor in selector order, so the three labels line up
        /// with indices 0, 1 and 2.
        /// </summary>
        private static readonly string solidLabel;

        private static readonly string linearLabel;

        private static readonly string radialLabel;

        /// <summary>
        /// Re-raises colorPicker.XbS changes through OnPickerChanged. Subscribers are added with
        /// xNK and removed with hNf.
        /// </summary>
        private readonly WeakEvent pickerChangedHandlers;

        /// <summary>
        /// Created lazily by KNZ. Close, OnCloseClicked and pNP therefore use null-conditional
        /// calls, and raising the event before anyone subscribes does nothing.
        /// </summary>
        private WeakEvent<H55> closeHandlers;

        private bool allowAlpha;

        private bool showFillTypes;

        /// <summary>
        /// Checked first by OnPickerColorChanged and OnSwatchSelected. SetUpdatingFill and
        /// SetUpdatingStop both write this same flag.
        /// </summary>
        public bool o0e;

        /// <summary>
        /// One shared prKz instance is passed to documentColors and to all three editable swatch
        /// lists.
        /// </summary>
        private prKz swatchPadding;

        /// <summary>
        /// Second early-return guard, checked after o0e by the same two handlers.
        /// </summary>
        private bool suppressUpdates;

        private drVX pendingFill;

        private readonly WeakEvent<j5B<drVX>> fillChangedHandlers;

        private readonly WeakEvent<j5B<int>> stopChangedHandlers;

        /// <summary>
        /// These four flags are written only by UpdateFillTypeFlags. isGradient is true exactly
        /// when isLinear or isRadial is true.
        /// </summary>
        private bool isSolid;

        private bool isLinear;

        private bool isRadial;

        private bool isGradient;

        private readonly WeakEvent fillTypeChangedHandlers;

        /// <summary>
        /// The diagram editor passed to the constructor. It is handed to
        /// colorPicker.XbS.DiagramEditor and queried by XFm4.
        /// </summary>
        internal readonly HQ4 Q0J;

        public prxs[] p04;

        public kwG YN7()
        {
            return header;
        }

        private void SetHeader(kwG value)
        {
            header = value;
        }

        internal drVX yN2()
        {
            return currentFill;
        }

        internal void DNg(drVX value)
        {
            currentFill = value;
        }

        public void xNK(EventHandler handler)
        {
            pickerChangedHandlers.Add(handler, true);
        }

        public void hNf(EventHandler handler)
        {
            pickerChangedHandlers.Remove(handler);
        }

        /// <summary>
        /// Creates the weak event on first subscription only, then adds the handler.
        /// </summary>
        public void KNZ(EventHandler<H55> handler)
        {
            if (closeHandlers == null)
            {
                closeHandlers = new WeakEvent<H55>();
            }
            closeHandlers.Add(handler, true);
        }

        public void pNP(EventHandler<H55> handler)
        {
            closeHandlers?.Remove(handler);
        }

        /// <summary>
        /// Field order matters here. swatchPadding, Q0J, isEmbedded and the weak events must be set
        /// before InitializeComponents, which pads lists with swatchPadding, assigns Q0J to the
        /// picker and branches on isEmbedded.
        /// </summary>
        public abS(IEnumerable<drVX> documentFills, IEnumerable<Xrna> solidFills, IEnumerable<lrb0> linearFills, IEnumerable<RadialGradient> radialFills, HQ4 diagramEditor, bool embedded = false)
            : base(true, 0.0, true, (IEnumerable<kwG>)null)
        {
            pickerChangedHandlers = new WeakEvent();
            swatchPadding = new prKz(0.0, 5.0, 0.0, 5.0);
            fillChangedHandlers = new WeakEvent<j5B<drVX>>();
            stopChangedHandlers = new WeakEvent<j5B<int>>();
            fillTypeChangedHandlers = new WeakEvent();
            p04 = new prxs[0];
            Q0J = diagramEditor;
            isEmbedded = embedded;
            InitializeComponents(documentFills, solidFills, linearFills, radialFills);
        }

        /// <summary>
        /// True when colorPicker.XbS.zCf() returns false.
        /// </summary>
        public bool oNY()
        {
            return !colorPicker.XbS.zCf();
        }

        private void OnPickerChanged(object sender, EventArgs e)
        {
            RaisePickerChanged(e);
        }

        private void RaisePickerChanged(EventArgs e)
        {
            pickerChangedHandlers.Raise(this, e);
        }

        private void OnCloseClicked(object sender, H55 e)
        {
            closeHandlers?.Raise(this, e);
        }

        public bool gNc()
        {
            return allowAlpha;
        }

        /// <summary>
        /// Stores the flag for BN3 and also forwards it to colorPicker.qbn, so the picker and BN3
        /// agree on alpha.
        /// </summary>
        public void vNI(bool value)
        {
            allowAlpha = value;
            colorPicker.qbn(value);
        }

        public int XNe()
        {
            return colorPicker.hbI();
        }

        public void xN1(int value)
        {
            colorPicker.kbE(value);
        }

        public bool lNl()
        {
            return showFillTypes;
        }

        /// <summary>
        /// Exactly one of the selector and the title label is visible after this call. BN3 consults
        /// the gradient editor only while this flag is true.
        /// </summary>
        public void WNR(bool value)
        {
            showFillTypes = value;
            fillTypeSelector.xYQN().Visible = value;
            titleLabel.xYQN().Visible = !value;
        }

        /// <summary>
        /// Returns gradientEditor.P0z() for linear or TCj() for radial, but only while the fill
        /// types are shown. Otherwise it returns the picker color converted with unQY.
        /// </summary>
        public drVX BN3()
        {
            if (lNl())
            {
                if (mNs())
                {
                    return gradientEditor.P0z();
                }
                if (pNm())
                {
                    return gradientEditor.TCj();
                }
            }
            // Reached when fill types are hidden or solid is selected. With the selector hidden,
            // any gradient flags are ignored.
            WrKo color = colorPicker.Wb1();
            if (gNc())
            {
                return color.unQY();
            }
            // Forces full opacity when alpha is not allowed. For example, a picker color with
            // alpha 128 yields a solid fill with alpha 255.
            WrKo opaque = color.WithAlpha(255);
            return opaque.unQY();
        }

        /// <summary>
        /// While this loads a fill into the controls, the scope gives DisposableAction o0e's setter.
        /// OnPickerColorChanged and OnSwatchSelected return early whenever o0e is true.
        /// </summary>
        public void lNF(drVX fill)
        {
            // jbB runs inside this using block, so the fill is recorded and committed before the
            // scope is disposed.
            using (Disposal.DisposableAction.Set(new JHH<bool>(SetUpdatingFill), o0e))
            {
                // Solid and IndeterminateFill both select index 0 and pass fill.Color to the
                // picker. A fill of any other non-WrVD type changes no control but still reaches
                // jbB.
                if (fill is Xrna || fill is IndeterminateFill)
                {
                    fillTypeSelector.fYS0(0);
                    colorPicker.Cbu(fill.Color);
                }
                else
                {
                    if (fill is WrVD gradient)
                    {
                        LoadGradient(gradient);
                    }
                }
                jbB(fill);
            }
        }

        public void fbm(Erx4 model)
        {
            gradientEditor.zCE = model;
        }

        public int QN5()
        {
            return gradientEditor.t0X();
        }

        public void BNy(int value)
        {
            gradientEditor.o0B(value);
        }

        /// <summary>
        /// Selects the selector index and the editor mode that match the gradient's type, loads the
        /// stops with W0H(TnN9()), then calls rbp(false). That syncs the picker to the selected
        /// stop without raising the stop-changed event.
        /// </summary>
        private void LoadGradient(WrVD gradient)
        {
            if (!(gradient is RadialGradient))
            {
                // Every non-radial WrVD is treated as linear: index 1, M0x(false), and Center and
                // xnNh() written into slots 0 and 1 of y0D().
                fillTypeSelector.fYS0(1);
                gradientEditor.M0x(false);
                gradientEditor.y0D()[0] = gradient.Center;
                gradientEditor.y0D()[1] = gradient.xnNh();
            }
            else
            {
                // A radial gradient selects index 2, sets M0x(true), and passes its EnNT to d0p
                // instead of writing the two y0D slots.
                fillTypeSelector.fYS0(2);
                gradientEditor.M0x(true);
                gradientEditor.d0p(gradient.EnNT);
            }
            gradientEditor.W0H(gradient.TnN9());
            rbp(false);
        }

        /// <summary>
        /// Builds the header and rows and wires every handler. Width 236 matches the header grid's
        /// width so the two line up.
        /// </summary>
        private void InitializeComponents(IEnumerable<drVX> documentFills, IEnumerable<Xrna> solidFills, IEnumerable<lrb0> linearFills, IEnumerable<RadialGradient> radialFills)
        {
            Width = 236.0;
            ContentFragment documentSection;
            ContentFragment recentSection;
            AwM sectionsPanel;
            GridDefinitions.GridDefinition headerBar = new GridDefinitions.GridDefinition();
            headerBar.Width = 236.0;
            headerBar.Height = 46.0;
            // The one-entry Star list and the four-entry list (Fit, Fit, Fit, Star) match the four
            // header cells added below. The three left cells fit their content and the last cell
            // takes the remaining space.
            headerBar.qYrN(new GridSizing.GridSize[1] { GridSizing.GridSize.Star });
            headerBar.CYrC(new GridSizing.GridSize[4]
            {
                GridSizing.GridSize.Fit,
                GridSizing.GridSize.Fit,
                GridSizing.GridSize.Fit,
                GridSizing.GridSize.Star
            });
            headerBar.eYjO(8.0);
            headerBar.PYL2(new prKz(16.0, 6.0, 11.0, 0.0));
            headerBar.iYQg(BorderStyle.None);
            headerBar.MFS9(xraI.qESJ(31950));
            SetHeader(headerBar);
            // When embedded, closeButton stays null; the fourth header cell then becomes a plain
            // kwG, so null is never assigned as Content.
            if (!isEmbedded)
            {
                MWO button = new MWO();
                button.uYkm(false);
                button.Image = c77.close;
                closeButton = button;
                closeButton.eYmH(new EventHandler<H55>(OnCloseClicked));
            }
            // The selector starts at index 0, with labels in the same 0/1/2 order that lNF,
            // LoadGradient and UpdateFillTypeFlags rely on.
            mWT selector = new mWT();
            selector.Width = 112.0;
            selector.fYS0(0);
            selector.bYyf(new string[3] { solidLabel, linearLabel, radialLabel });
            fillTypeSelector = selector;
            rbx picker = new rbx(this);
            picker.PYL2(new prKz(16.0, 11.0, 16.0, 0.0));
            colorPicker = picker;
            colorPicker.VbR(new EventHandler(OnPickerColorChanged));
            EbA editor = new EbA(this);
            editor.PYL2(new prKz(0.0, 0.0, 0.0, 5.0));
            gradientEditor = editor;
            // The gradientEditor is passed to colorPicker.cYU9 with 1 and true instead of becoming
            // a row of this panel.
            colorPicker.cYU9(1, gradientEditor, true);
            fillTypeSelector.WYJE(new EventHandler<g5l>(OnFillTypeChanged));
            colorPicker.XbS.QCM(new EventHandler(OnPickerChanged));
            colorPicker.XbS.DiagramEditor = Q0J;
            // Must run before swatchSection.Content is set, because that line reads solidSwatches.
            CreateSwatchLists(solidFills, linearFills, radialFills);
            swatchSection = new ContentFragment(nf1.i2JE(xraI.qESJ(34042)).ToUpper(), xraI.qESJ(34064), false, false);
            swatchSection.Content = solidSwatches;
            // documentColors and recentColors get only the selection handler. Unlike the three
            // editable lists, they have no add, remove or move handlers.
            ebN.vZ8 documentView = new ebN.vZ8(this, documentFills, 8, 2, false, false);
            documentView.PYL2(swatchPadding);
            documentColors = documentView;
            documentColors.HB9(new EventHandler(OnSwatchSelected));
            documentSection = new ContentFragment(nf1.i2JE(xraI.qESJ(34094)).ToUpper(), xraI.qESJ(34112), false, false);
            documentSection.Content = documentColors;
            recentColors = new ebN.jZU(this, 8, 1);
            recentColors.PYL2(new prKz(0.0, 5.0, 0.0, 0.0));
            recentColors.HB9(new EventHandler(OnSwatchSelected));
            recentSection = new ContentFragment(nf1.i2JE(xraI.qESJ(34138)).ToUpper(), xraI.qESJ(34160), false, false);
            recentSection.Content = recentColors;
            sectionsPanel = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
            sectionsPanel.PYL2(new prKz(16.0, 5.0, 16.0, 27.0));
            titleLabel = new MCy(nf1.i2JE(xraI.qESJ(34192)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.Width = 112.0;
            // YN7 returns the grid stored by SetHeader above, so the header becomes the first row
            // before its cells are filled.
            lYUx(YN7(), true);
            YN7().LYU6(new kwG[4]
            {
                new UIBase(LayoutAlignment.Near, LayoutAlignment.Center, default(prKz))
                {
                    Content = colorPicker.XbS.pCB
                },
                new UIBase(LayoutAlignment.Near, LayoutAlignment.Center, default(prKz))
                {
                    Content = fillTypeSelector
                },
                new UIBase(LayoutAlignment.Near, LayoutAlignment.Center, default(prKz))
                {
                    Content = titleLabel
                },
                isEmbedded ? new kwG() : new UIBase(LayoutAlignment.Far, LayoutAlignment.Center, default(prKz))
                {
                    Content = closeButton
                }
            });
            lYUx(new mwH(), true);
            lYUx(colorPicker, true);
            lYUx(new mwH(), true);
            sectionsPanel.LYU6(new kwG[3] { swatchSection, documentSection, recentSection });
            lYUx(sectionsPanel, true);
            // Initial state: selector and gradient editor hidden, picker shown, and all type flags
            // still false. Until OnFillTypeChanged runs, BN3 returns a solid fill.
            fillTypeSelector.xYQN().Visible = false;
            gradientEditor.Visible = false;
            colorPicker.Visible = true;
        }

        /// <summary>
        /// Paints three 6×6 dots 3 units from the top and 10 units apart, starting 13 units left of
        /// center. With a width of 236, left is 105, the dots start at 105, 115 and 125, and the
        /// row spans 105 to 131, centered at 118.
        /// </summary>
        private void DrawGrip(object sender, v7P e)
        {
            kwG view = (kwG)sender;
            FrbA canvas = e.OqSN();
            prxs bounds = view.CYQ8();
            double left = bounds.Width / 2.0 - 13.0;
            srxh step = new srxh(10.0, 0.0);
            prxs dot = new prxs(left, 3.0, 6.0, 6.0);
            canvas.YFQo(new ErKs(WrKo.NnTn()), dot);
            canvas.YFQo(new ErKs(WrKo.NnTn()), dot + step);
            canvas.YFQo(new ErKs(WrKo.NnTn()), dot + step * 2.0);
        }

        /// <summary>
        /// Each list is built with 8 and 0, uses the shared padding, is seeded from a static drVX
        /// collection (unNF, RnNS, VnN5), gets bYLx(true), and receives its own add, remove and
        /// move handlers.
        /// </summary>
        private void CreateSwatchLists(IEnumerable<Xrna> solidFills, IEnumerable<lrb0> linearFills, IEnumerable<RadialGradient> radialFills)
        {
            ebN.UZo solid = new ebN.UZo(this, 8, 0);
            solid.PYL2(swatchPadding);
            solid.NOQw(drVX.unNF);
            solid.bYLx(true);
            solidSwatches = solid;
            solidSwatches.VBQ(new EventHandler(AddSolidSwatch));
            solidSwatches.aOQa(new EventHandler<j5B<drVX>>(RemoveSolidSwatch));
            solidSwatches.eB6(new EventHandler<i5U<int>>(MoveSolidSwatch));
            ebN.UZo linear = new ebN.UZo(this, 8, 0);
            linear.PYL2(swatchPadding);
            linear.NOQw(drVX.RnNS);
            linear.bYLx(true);
            linearSwatches = linear;
            linearSwatches.VBQ(new EventHandler(AddLinearSwatch));
            linearSwatches.aOQa(new EventHandler<j5B<drVX>>(RemoveLinearSwatch));
            linearSwatches.eB6(new EventHandler<i5U<int>>(MoveLinearSwatch));
            ebN.UZo radial = new ebN.UZo(this, 8, 0);
            radial.PYL2(swatchPadding);
            radial.NOQw(drVX.VnN5);
            radial.bYLx(true);
            radialSwatches = radial;
            radialSwatches.VBQ(new EventHandler(AddRadialSwatch));
            radialSwatches.aOQa(new EventHandler<j5B<drVX>>(RemoveRadialSwatch));
            radialSwatches.eB6(new EventHandler<i5U<int>>(MoveRadialSwatch));
        }

        /// <summary>
        /// The cast requires BN3 to return the solid type, so it holds only while the solid type is
        /// selected. The list is then rebuilt from jHD.j2EX of the shared collection.
        /// </summary>
        private void AddSolidSwatch(object sender, EventArgs e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.unNF.Add((Xrna)BN3());
            swatches.NOQw(jHD.j2EX<drVX>(drVX.unNF));
        }

        private void AddLinearSwatch(object sender, EventArgs e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.RnNS.Add((lrb0)BN3());
            swatches.NOQw(jHD.j2EX<drVX>(drVX.RnNS));
        }

        private void AddRadialSwatch(object sender, EventArgs e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.VnN5.Add((RadialGradient)BN3());
            swatches.NOQw(jHD.j2EX<drVX>(drVX.VnN5));
        }

        /// <summary>
        /// The remove handlers pass the static collection itself to NOQw, whereas the add and move
        /// handlers pass it through jHD.j2EX.
        /// </summary>
        private void RemoveRadialSwatch(object sender, j5B<drVX> e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.VnN5.Remove((RadialGradient)e.Value);
            swatches.NOQw(drVX.VnN5);
        }

        private void RemoveLinearSwatch(object sender, j5B<drVX> e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.RnNS.Remove((lrb0)e.Value);
            swatches.NOQw(drVX.RnNS);
        }

        private void RemoveSolidSwatch(object sender, j5B<drVX> e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.unNF.Remove((Xrna)e.Value);
            swatches.NOQw(drVX.unNF);
        }

        /// <summary>
        /// Moves the item from index hq3o() to index Qq3f() in the shared collection, then
        /// refreshes the list that raised the event.
        /// </summary>
        private void MoveSolidSwatch(object sender, i5U<int> e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.unNF.Move(e.hq3o(), e.Qq3f());
            swatches.NOQw(jHD.j2EX<drVX>(drVX.unNF));
        }

        private void MoveLinearSwatch(object sender, i5U<int> e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.RnNS.Move(e.hq3o(), e.Qq3f());
            swatches.NOQw(jHD.j2EX<drVX>(drVX.RnNS));
        }

        private void MoveRadialSwatch(object sender, i5U<int> e)
        {
            ebN.UZo swatches = (ebN.UZo)sender;
            drVX.VnN5.Move(e.hq3o(), e.Qq3f());
            swatches.NOQw(jHD.j2EX<drVX>(drVX.VnN5));
        }

        /// <summary>
        /// In gradient mode the picker color recolors the selected stop. Otherwise it becomes a
        /// solid fill through unQY, without the 255-alpha rule that BN3 applies.
        /// </summary>
        private void OnPickerColorChanged(object sender, EventArgs e)
        {
            if (o0e)
            {
                return;
            }
            if (suppressUpdates)
            {
                return;
            }
            if (fNL())
            {
                ApplyStopColor(colorPicker.Wb1());
            }
            else
            {
                WrKo color = colorPicker.Wb1();
                jbB(color.unQY());
            }
        }

        /// <summary>
        /// Order: recolor the stop (j0h gets the radial flag), commit the rebuilt gradient, raise
        /// stop-changed, then record the color in recents. When InZG() is true, the recorded color
        /// has its alpha set to 255.
        /// </summary>
        private void ApplyStopColor(WrKo color)
        {
            gradientEditor.j0h(color, pNm());
            CommitFill(CurrentGradient());
            Sbv();
            recentColors.EOQB(color.InZG() ? color.WithAlpha(255) : color);
        }

        private void OnSwatchSelected(object sender, EventArgs e)
        {
            if (o0e)
            {
                return;
            }
            if (suppressUpdates)
            {
                return;
            }
            ApplySwatch(((ebN)sender).UBR());
        }

        /// <summary>
        /// A solid swatch picked in gradient mode only recolors the current stop. Any other case
        /// goes through lNF, which can switch the selector's fill type.
        /// </summary>
        private void ApplySwatch(drVX fill)
        {
            if (fNL() && fill is Xrna)
            {
                ApplyStopColor(fill.Color);
                return;
            }
            lNF(fill);
        }

        /// <summary>
        /// Returns P0z() for linear and TCj() in every other case, including when no gradient is
        /// selected. Its callers run it only when fNL() is true.
        /// </summary>
        private drVX CurrentGradient()
        {
            if (mNs())
            {
                return gradientEditor.P0z();
            }
            return gradientEditor.TCj();
        }

        /// <summary>
        /// Does nothing while gradientEditor is still null.
        /// </summary>
        internal void rbp(bool notify)
        {
            if (gradientEditor == null)
            {
                return;
            }
            // With a selected stop, the picker takes that stop's color, and stop-changed is raised
            // only when notify is true. With no selection, the picker falls back to the first
            // stop's color only for radial and notify; a linear gradient leaves the picker
            // unchanged.
            SrVL selectedStop = gradientEditor.h0N();
            if (selectedStop != null)
            {
                colorPicker.Cbu(selectedStop.Color);
                if (notify)
                {
                    Sbv();
                }
            }
            else if (notify && pNm())
            {
                SrVL firstStop = gradientEditor.U0s();
                if (firstStop != null)
                {
                    colorPicker.Cbu(firstStop.Color);
                }
            }
        }

        internal void Sbv()
        {
            // The event payload is QN5(), which is gradientEditor.t0X().
            stopChangedHandlers?.Raise(this, new j5B<int>(QN5()));
        }

        /// <summary>
        /// Does nothing outside gradient mode. commit=true commits and raises stop-changed.
        /// commit=false goes through jbB, which also records the selected stop's color in recents.
        /// </summary>
        internal void hbX(bool commit)
        {
            if (!fNL())
            {
                return;
            }
            if (commit)
            {
                CommitFill(CurrentGradient());
                Sbv();
            }
            else
            {
                jbB(CurrentGradient());
            }
        }

        public void NNw(EventHandler<j5B<drVX>> handler)
        {
            fillChangedHandlers.Add(handler, true);
        }

        public void RNM(EventHandler<j5B<drVX>> handler)
        {
            fillChangedHandlers.Remove(handler);
        }

        public void SNH(EventHandler<j5B<int>> handler)
        {
            stopChangedHandlers.Add(handler, true);
        }

        public void iNV(EventHandler<j5B<int>> handler)
        {
            stopChangedHandlers.Remove(handler);
        }

        /// <summary>
        /// The recorded color is the fill's Color, replaced by the selected stop's color in
        /// gradient mode. Recents are updated before CommitFill raises fill-changed.
        /// </summary>
        internal void jbB(drVX fill)
        {
            WrKo color = fill.Color;
            if (fNL())
            {
                SrVL selectedStop = gradientEditor?.h0N();
                if (selectedStop != null)
                {
                    color = selectedStop.Color;
                }
            }
            recentColors.EOQB(color);
            CommitFill(fill);
        }

        /// <summary>
        /// Raises fill-changed first, then calls the base WYUT(false, false).
        /// </summary>
        private void CommitFill(drVX fill)
        {
            SbN(fill);
            WYUT(false, false);
        }

        internal void SbN(drVX fill)
        {
            fillChangedHandlers?.Raise(this, new j5B<drVX>(fill));
        }

        /// <summary>
        /// The cast requires a WrVD. The stops are loaded and fill-changed is raised inside a scope
        /// built from SetUpdatingStop, with no recents update and no WYUT call.
        /// </summary>
        internal void yb0(drVX fill)
        {
            using (Disposal.DisposableAction.Set(new JHH<bool>(SetUpdatingStop), o0e))
            {
                gradientEditor.W0H(((WrVD)fill).TnN9());
                SbN(fill);
            }
        }

        public bool JNk()
        {
            return isSolid;
        }

        private void SetIsSolid(bool value)
        {
            isSolid = value;
        }

        public bool mNs()
        {
            return isLinear;
        }

        private void SetIsLinear(bool value)
        {
            isLinear = value;
        }

        public bool pNm()
        {
            return isRadial;
        }

        private void SetIsRadial(bool value)
        {
            isRadial = value;
        }

        public bool fNL()
        {
            return isGradient;
        }

        private void SetIsGradient(bool value)
        {
            isGradient = value;
        }

        /// <summary>
        /// Raises close-requested with null arguments. OnCloseClicked forwards the button's
        /// arguments instead.
        /// </summary>
        public void Close()
        {
            closeHandlers?.Raise(this, null);
        }

        /// <summary>
        /// Flags are updated first because BN3, jbB, editor visibility and the swatch choice all
        /// read them. The type-changed event is raised before the new fill is committed.
        /// </summary>
        private void OnFillTypeChanged(object sender, EventArgs e)
        {
            UpdateFillTypeFlags();
            drVX fill = BN3();
            fillTypeChangedHandlers.Raise(this, new j5B<drVX>(fill));
            jbB(fill);
            QYUJ(true);
            gradientEditor.Visible = fNL();
            if (fNL())
            {
                gradientEditor.M0x(pNm());
                rbp(false);
            }
            else if (yN2() != null)
            {
                if (!yN2().IsTransparent)
                {
                    colorPicker.Cbu(yN2().Color);
                }
            }
            // The swatch list and section title follow the same three-way choice: solid, then
            // linear, otherwise radial. The solid title uses the same lookup as in
            // InitializeComponents.
            ShowSwatches(JNk() ? solidSwatches : (mNs() ? linearSwatches : radialSwatches));
            swatchSection.Text = (JNk() ? nf1.i2JE(xraI.qESJ(34042)).ToUpper() : (mNs() ? nf1.i2JE(xraI.qESJ(34272)).ToUpper() : nf1.i2JE(xraI.qESJ(34218)).ToUpper()));
            cYU4();
            Focus();
        }

        private void ShowSwatches(ebN swatches)
        {
            swatchSection.Content = swatches;
        }

        public void vNp(EventHandler<j5B<drVX>> handler)
        {
            fillTypeChangedHandlers.Add(handler, true);
        }

        public void MNv(EventHandler<j5B<drVX>> handler)
        {
            fillTypeChangedHandlers.Remove(handler);
        }

        /// <summary>
        /// G0U receives mNs() and pNm() before the flags are reassigned, so it gets the previous
        /// type's values. Switching from linear to radial passes (true, false).
        /// </summary>
        private void UpdateFillTypeFlags()
        {
            gradientEditor.G0U(mNs(), pNm());
            SetIsSolid(fillTypeSelector.sYSN() == 0);
            SetIsLinear(fillTypeSelector.sYSN() == 1);
            SetIsRadial(fillTypeSelector.sYSN() == 2);
            SetIsGradient(mNs() || pNm());
        }

        /// <summary>
        /// Returns false whenever the gradient editor is hidden, without calling M0Q.
        /// </summary>
        public bool Dbz()
        {
            if (gradientEditor.Visible)
            {
                return gradientEditor.M0Q();
            }
            return false;
        }

        /// <summary>
        /// Returns an empty list outside gradient mode, with no Q0J, or when embedded. Otherwise it
        /// returns the uWV items derived from Q0J.FYQI() if F2en accepts them, or else jHD.B2eT of
        /// Q0J.
        /// </summary>
        public override IEnumerable<kwG> XFm4()
        {
            if (!fNL() || Q0J == null || isEmbedded)
            {
                return new List<kwG>();
            }
            List<uWV> tools = jHD.c2ed<uWV>(jHD.S2Eh<uWV>(Q0J.FYQI()));
            if (jHD.F2en<uWV>(tools))
            {
                return tools;
            }
            return jHD.B2eT<HQ4>(Q0J);
        }

        /// <summary>
        /// Runs once per type, resolving the three selector labels in index order 0, 1, 2.
        /// </summary>
        static abS()
        {
            solidLabel = nf1.i2JE(xraI.qESJ(34326));
            linearLabel = nf1.i2JE(xraI.qESJ(34340));
            radialLabel = nf1.i2JE(xraI.qESJ(34356));
        }

        /// <summary>
        /// SetUpdatingFill and SetUpdatingStop both write o0e, so lNF's scope and yb0's scope act
        /// on one shared flag.
        /// </summary>
        private void SetUpdatingFill(bool value)
        {
            o0e = value;
        }

        private void SetUpdatingStop(bool value)
        {
            o0e = value;
        }
    }
}
