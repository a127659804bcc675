/*
 * Builds and runs an editor panel for one animation-style object returned by BjNc(), with controls
 * for the move behaviour, direction, target, easing and duration, X and Y offsets, and an anchor.
 * The constructor lays out the controls and wires each one to a handler. Each value handler writes
 * one control's value into BjNc(), unless tjNe is set. QFwD goes the other way and loads every
 * control from BjNc(), or blanks them when there is none. The target and offset fields keep a
 * scope next to their text, and the edit buttons and their callbacks pass the two along together.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using System;

namespace CpM
{
public class Tps : xAo.HAa<BkF.Rk1>
{
    private readonly iej.eew context;
    private readonly wWE.mWT moveBehaviorCombo;
    private readonly nCs.HCP targetTextBox;
    private Q98.Q9a targetScope;
    private readonly wWE.mWT directionCombo;
    private readonly Qmb.PmV anchorPicker;
    private readonly nCs.HCP offsetXTextBox;
    private Q98.Q9a offsetXScope;
    private readonly nCs.HCP offsetYTextBox;
    private Q98.Q9a offsetYScope;
    private readonly Quaratia.NumericSpinBox durationTextBox;
    private readonly wWE.mWT easingCombo;
    /// <summary>
    /// The order of this array sets the order of the move-behaviour combo items, and so the index
    /// that maps back to each behaviour.
    /// </summary>
    private static readonly Quaratia.DocumentModel.Expressions.MoveBehavior[] moveBehaviors;
    private static Tps instance;

    static Tps()
    {
        Lraj.eraw.uYtZJ6();
        // Location comes first and Delta second, so the combo lists them in that order.
        moveBehaviors = new Quaratia.DocumentModel.Expressions.MoveBehavior[]
        {
            Quaratia.DocumentModel.Expressions.MoveBehavior.Location,
            Quaratia.DocumentModel.Expressions.MoveBehavior.Delta
        };
    }

    public Tps(iej.eew context, Quaratia.Controls.SectionHeading anchorPanel)
    {
        Lraj.eraw.uYtZJ6();
        this.context = context;
        cwp.AwM awM = new cwp.AwM(true, 0d, true, null);
        awM.NYxC(14d);
        Content = awM;
        // The target grid puts a fixed 120-unit track beside a star track, and holds the direction
        // combo next to the behaviour grid.
        GridDefinitions.GridDefinition tCU = new GridDefinitions.GridDefinition();
        tCU.CYrC(new GridSizing.GridSize[]
        {
            GridSizing.GridSize.Fixed(120d, double.MinValue),
            GridSizing.GridSize.Star
        });
        tCU.qYrN(new GridSizing.GridSize[]
        {
            GridSizing.GridSize.Fit
        });
        tCU.eYjO(10d);
        GridDefinitions.GridDefinition targetGrid = tCU;
        wWE.mWT mWT = new wWE.mWT();
        mWT.iY5f(false);
        mWT.tYy7(true);
        mWT.OYyv(true);
        // The combo items are produced from moveBehaviors, so adding a behaviour to the array adds
        // it to the combo.
        mWT.bYyf(jp2.bpC.LGo0(moveBehaviors));
        mWT.PYL2(new NrVy.prKz(0d, 0d, 5d, 0d));
        moveBehaviorCombo = mWT;
        moveBehaviorCombo.WYJE(new EventHandler<B5z.g5l>(OnMoveBehaviorChanged));
        wWE.mWT mWT2 = new wWE.mWT();
        mWT2.iY5f(false);
        mWT2.tYy7(true);
        mWT2.OYyv(true);
        // The direction combo has exactly two items, and index 0 is the one read as clockwise in
        // OnDirectionChanged and QFwD.
        mWT2.bYyf(new string[]
        {
            DfF.nf1.i2JE(fraD.xraI.qESJ(180336)),
            DfF.nf1.i2JE(fraD.xraI.qESJ(180358))
        });
        directionCombo = mWT2;
        directionCombo.WYJE(new EventHandler<B5z.g5l>(OnDirectionChanged));
        GridDefinitions.GridDefinition tCU3 = new GridDefinitions.GridDefinition(
            new GridSizing.GridSize[] { GridSizing.GridSize.Fit },
            new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(40d, double.MinValue), GridSizing.GridSize.Star });
        tCU3.eYjO(10d);
        GridDefinitions.GridDefinition behaviorGrid = tCU3;
        QuaratiaRPHelper.RPComponents.Contexts.FunctionButton targetEditButton;
        // The behaviour grid stacks the move-behaviour combo over the target text row, which has
        // an empty label and its own edit button.
        behaviorGrid.LYU6(new Qw3.kwG[]
        {
            moveBehaviorCombo,
            FormatPanels.FormatPanel.CreateCheckBoxRow("", out targetTextBox, out targetEditButton, double.MaxValue)
        });
        targetGrid.LYU6(new Qw3.kwG[]
        {
            directionCombo,
            behaviorGrid
        });
        // This fixed initial text stays only until QFwD loads an object.
        targetTextBox.Text = fraD.xraI.qESJ(32072);
        targetTextBox.wqCf(new eCr.MCy(fraD.xraI.qESJ(57164), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true));
        targetEditButton.eYmH(new EventHandler<P57.H55>(OnEditTargetClick));
        targetTextBox.uq8N(new EventHandler(OnTargetTextChanged));
        Content.lYUx(FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(90850)), targetGrid, true), true);
        cwp.AwM easingPanel = FormatPanels.FormatPanel.CreateValueSection(out easingCombo, out durationTextBox, null, 10d);
        easingCombo.WYJE(new EventHandler<B5z.g5l>(OnEasingChanged));
        // The easing items come from ValidAnimationEasings, and the selected index is what
        // UpdateDurationEnabled compares with zero through BjNc().
        easingCombo.bYyf(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
        durationTextBox.uq8N(new EventHandler(OnDurationChanged));
        Content.lYUx(easingPanel, true);
        QuaratiaRPHelper.RPComponents.Contexts.FunctionButton offsetXEditButton;
        GridDefinitions.GridDefinition left = FormatPanels.FormatPanel.CreateCheckBoxRow(DfF.nf1.i2JE(fraD.xraI.qESJ(80440)), out offsetXTextBox, out offsetXEditButton, double.MaxValue);
        offsetXTextBox.uq8N(new EventHandler(OnOffsetXTextChanged));
        offsetXEditButton.eYmH(new EventHandler<P57.H55>(OnEditOffsetXClick));
        QuaratiaRPHelper.RPComponents.Contexts.FunctionButton offsetYEditButton;
        GridDefinitions.GridDefinition right = FormatPanels.FormatPanel.CreateCheckBoxRow(DfF.nf1.i2JE(fraD.xraI.qESJ(80446)), out offsetYTextBox, out offsetYEditButton, double.MaxValue);
        offsetYTextBox.uq8N(new EventHandler(OnOffsetYTextChanged));
        offsetYEditButton.eYmH(new EventHandler<P57.H55>(OnEditOffsetYClick));
        // The X and Y offset rows are set side by side, and the anchor picker is created along
        // with them.
        GridDefinitions.GridDefinition panelParent = FormatPanels.FormatPanel.CreateSpinnerGrid(left, right, out anchorPicker);
        anchorPicker.bGTg(new EventHandler<EventArgs>(OnAnchorChanged));
        // The offsets section goes into the anchorPanel passed in by the caller, and that panel is
        // then appended to Content, so it comes after the target and easing sections.
        anchorPanel.Content.lYUx(FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(180394)), panelParent, true), true);
        Content.lYUx(anchorPanel, true);
    }

    private void OnAnchorChanged(object sender, EventArgs e)
    {
        // While tjNe is true, this handler and every other value handler return without changing
        // the edited object.
        if (tjNe)
        {
            return;
        }
        this.BjNc().Anchor = this.anchorPicker
            .yGf8();
    }

    private void OnEasingChanged(object sender, EventArgs e)
    {
        if (tjNe)
        {
            return;
        }
        this.BjNc().E7I2(this.easingCombo.sYSN());
        this.UpdateDurationEnabled();
    }

    /// <summary>
    /// Duration is editable only when BjNc().p7Il() is above zero. For example, value 0 disables
    /// the box and value 2 enables it.
    /// </summary>
    private void UpdateDurationEnabled()
    {
        this.durationTextBox.VYLW(this.BjNc().p7Il() > 0);
    }

    private void OnEditTargetClick(object sender, P57.H55 e)
    {
        // ejNY receives the current scope and text, and OnTargetEdited receives the edited pair
        // when editing finishes.
        ejNY(this.context, this.targetScope, this.targetTextBox.Text, false, new Action<Q98.Q9a, string>(OnTargetEdited));
    }

    private void OnDurationChanged(object sender, EventArgs e)
    {
        if (tjNe)
        {
            return;
        }
        this.BjNc().z7IG(this.durationTextBox.Value);
    }

    private void OnTargetTextChanged(object sender, EventArgs e)
    {
        if (tjNe)
        {
            return;
        }
        // The stored targetScope is sent together with the typed text, so the scope last loaded or
        // edited goes along with it.
        this.BjNc().C7I7(this.targetTextBox.Text, this.targetScope);
    }

    private void OnMoveBehaviorChanged(object sender, EventArgs e)
    {
        if (tjNe)
        {
            return;
        }
        this.BjNc().j7IO(this.moveBehaviorCombo.XY5c());
    }

    private void OnDirectionChanged(object sender, B5z.g5l e)
    {
        if (tjNe)
        {
            return;
        }
        // Index 0 sets Clockwise to true, and any other index, including 1, sets it to false.
        this.BjNc().Clockwise = (this.directionCombo.sYSN() == 0);
    }

    private void OnEditOffsetXClick(object sender, P57.H55 e)
    {
        ejNY(this.context, this.offsetXScope, this.offsetXTextBox.Text, false, new Action<Q98.Q9a, string>(OnOffsetXEdited));
    }

    private void OnOffsetXTextChanged(object sender, EventArgs e)
    {
        if (tjNe)
        {
            return;
        }
        this.BjNc().G7Ig(this.offsetXTextBox.Text, this.offsetXScope);
    }

    private void OnEditOffsetYClick(object sender, P57.H55 e)
    {
        ejNY(this.context, this.offsetYScope, this.offsetYTextBox.Text, false, new Action<Q98.Q9a, string>(OnOffsetYEdited));
    }

    private void OnOffsetYTextChanged(object sender, EventArgs e)
    {
        if (tjNe)
        {
            return;
        }
        this.BjNc().A7Iq(this.offsetYTextBox.Text, this.offsetYScope);
    }

    protected override void QFwD()
    {
        // With no edited object the text boxes and combos are cleared, but the anchor picker and
        // the three scope fields keep their previous values.
        if (this.BjNc() == null)
        {
            this.targetTextBox.Text = "";
            this.moveBehaviorCombo.hY5I("");
            this.durationTextBox.Text = "";
            this.directionCombo.hY5I("");
            this.easingCombo.hY5I("");
            this.offsetXTextBox.Text = "";
            this.offsetYTextBox.Text = "";
            return;
        }
        // Text and scope are read as a pair for the target and each offset, so later handlers and
        // edit buttons pass a matching scope.
        this.targetTextBox.Text = this.BjNc().F7IY().LiteralTextValue;
        this.targetScope = this.BjNc().F7IY().Scope;
        this.offsetXTextBox.Text = this.BjNc().OffsetX.LiteralTextValue;
        this.offsetXScope = this.BjNc().OffsetX.Scope;
        this.offsetYTextBox.Text = this.BjNc().OffsetY.LiteralTextValue;
        this.offsetYScope = this.BjNc().OffsetY.Scope;
        Qmb.PmV pmV = this.anchorPicker;
        string anchor;
        // When the check on Anchor succeeds, the picker is given a fixed default string instead of
        // the stored value.
        if (hUM.aUs.D2qK(this.BjNc().Anchor))
        {
            anchor = fraD.xraI.qESJ(180428);
        }
        else
        {
            anchor = this.BjNc().Anchor;
        }
        pmV.NGft(anchor);
        this.moveBehaviorCombo.hY5I(this.BjNc().x7I1());
        this.durationTextBox.Text = this.BjNc().V7Ic();
        // After the easing selection is restored, the duration box's enabled state is recomputed
        // from the same value.
        this.easingCombo.fYS0(this.BjNc().p7Il());
        this.UpdateDurationEnabled();
        // The mapping mirrors OnDirectionChanged: Clockwise true selects index 0 and false selects
        // index 1.
        if (this.BjNc().Clockwise)
        {
            this.directionCombo.fYS0(0);
        }
        else
        {
            this.directionCombo.fYS0(1);
        }
    }

    private void OnTargetEdited(Q98.Q9a scope, string text)
    {
        // The scope is stored before the text is set, so both fields hold the new pair before C7I7
        // writes them to the object.
        this.targetScope = scope;
        this.targetTextBox.Text = text;
        this.BjNc().C7I7(this.targetTextBox.Text, this.targetScope);
    }

    private void OnOffsetXEdited(Q98.Q9a scope, string text)
    {
        this.offsetXScope = scope;
        this.offsetXTextBox.Text = text;
        this.BjNc().G7Ig(this.offsetXTextBox.Text, this.offsetXScope);
    }

    private void OnOffsetYEdited(Q98.Q9a scope, string text)
    {
        this.offsetYScope = scope;
        this.offsetYTextBox.Text = text;
        this.BjNc().A7Iq(this.offsetYTextBox.Text, this.offsetYScope);
    }

    /// <summary>
    /// Both static accessors read the instance field directly.
    /// </summary>
    internal static bool HasNoInstance()
    {
        return CpM.Tps.instance == null;
    }

    internal static Tps GetInstance()
    {
        return CpM.Tps.instance;
    }
}
}
