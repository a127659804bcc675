/*
 * Provides tree nodes and format-panel editors for interaction actions. ipT is a tree node that
 * wraps a variable and an optional function-call expression, and it reads its colour from the
 * action held by its parent tree. BpV and RpS are tab-bar editors: QFwD copies the model value
 * into a checked button, and OnOptionChanged writes the user's choice back unless tjNe is set. QpA
 * pairs a variable chooser with a key widget and keeps the selected ipT node, the widget and IGmk
 * in step, using an updating flag to block echo writes. Qp4 and QpN build a Tps or BpV editor for
 * the object returned by gG6N().fZq().
 */
namespace IpE
{
    public class ipT : jVJ.OVo
    {
        /// <summary>
        /// A new Guid is made per instance, so two nodes wrapping the same variable still report
        /// different ids.
        /// </summary>
        private readonly System.Guid id;
        private readonly ql6.llH variable;
        private Quaratia.DocumentModel.Expressions.FCall expression;

        public ipT(ql6.llH variableInfo)
        {
            Lraj.eraw.uYtZJ6(180056);
            id = System.Guid.NewGuid();
            variable = variableInfo;
            // The plain variable name is the starting label; the Expr setter may later replace it
            // with attributed text.
            Text = variableInfo.Name;
            xVq(true);
        }

        public override System.Guid GetId()
        {
            return id;
        }

        private Wpv.eph GetParentNode()
        {
            // Yields null whenever the owning tree is not an eph, which GetAction turns into a
            // null action.
            return (GetTree() as Wpv.eph);
        }

        private Quaratia.DocumentModel.Interaction.IxActionSetFunction GetAction()
        {
            Wpv.eph parent = GetParentNode();
            if (parent != null)
            {
                return parent.Action;
            }
            return null;
        }

        public ql6.llH CGmH() => variable;
        public override t5S.a5n RenderString
        {
            get
            {
                t5S.a5n renderString = base.RenderString;
                // The default NodeTextColor is used when HHh() is true or the variable is not part
                // of the action; otherwise Bqdb() is used. For example, if HHh() is false and the
                // action allows several infos and contains this variable, the node takes the
                // Bqdb() colour.
                renderString.Color = ((HHh() || !nGmP()) ? hOX.TOf.Uqam().NodeTextColor : hOX.TOf.Uqam().Bqdb());
                return renderString;
            }
        }

        /// <summary>
        /// True only when all three hold: a parent action exists, it allows several infos, and it
        /// contains this variable. GetAction re-reads the tree on each of its up to three calls.
        /// </summary>
        public bool nGmP()
        {
            if (GetAction() != null)
            {
                if (GetAction().CanHaveMultipleInfos)
                {
                    return GetAction().ContainsVariable(CGmH());
                }
            }
            return false;
        }

        public Quaratia.DocumentModel.Expressions.FCall Expr
        {
            get => expression;
            set
            {
                expression = value;
                // The value just stored is dereferenced here, so callers must assign a non-null
                // FCall.
                bool hasArgument = Expr.ArgCount >= 2;
                if (l50.i5Q.Selected(MHf()) && hasArgument)
                {
                    // For a selected node whose call has at least two arguments, the label becomes
                    // the formatted variable name in Regular style, followed by argument index 1
                    // (the second argument) in Action style.
                    AttributedString = P5x.t5b.iqea(DfF.nf1.K2JI(fraD.xraI.qESJ(93018), CGmH().Name), Quaratia.Client.WindowlessControls.TreeTextRunStyle.Regular, Expr.ArgToString(1, false, false), Quaratia.Client.WindowlessControls.TreeTextRunStyle.Action);
                    return;
                }
                // The label is recomputed only when Expr is assigned, so a selection change alone
                // does not switch it back.
                Text = CGmH().Name;
            }
        }
    }
}
namespace Lpb
{
    using xAo;
    using oWl;
    using sWC;
    using FormatPanels;
    using t7O;
    using DfF;
    using Quaratia.DocumentModel.Interaction;
    /// <summary>
    /// Edits an enable action type through three icon tab buttons in the order enable, disable,
    /// toggle.
    /// </summary>
    public class BpV : HAa<Okz.ykl>
    {
        private readonly uWj optionGroup;
        private readonly MWO enableOption;
        private readonly MWO disableOption;
        private readonly MWO toggleOption;

        public BpV()
        {
            Lraj.eraw.uYtZJ6(180096);
            enableOption = FormatPanel.CreateIconTabButton(c77.ix_enabled, nf1.i2JE(fraD.xraI.qESJ(32172)));
            disableOption = FormatPanel.CreateIconTabButton(c77.ix_disabled, nf1.i2JE(fraD.xraI.qESJ(91450)));
            toggleOption = FormatPanel.CreateIconTabButton(c77.ix_visible_toggle, nf1.i2JE(fraD.xraI.qESJ(90346)));
            // The array order sets the order of the buttons on the bar.
            optionGroup = FormatPanel.CreateTabBar(new MWO[]{ enableOption,disableOption,toggleOption });
            optionGroup.TY6w(new System.EventHandler(OnOptionChanged));
            Content = optionGroup;
        }

        protected override void QFwD()
        {
            // Does nothing without a model, and an enable type outside the three cases leaves
            // every button as it was.
            if (BjNc() != null)
            {
                var enableType = BjNc().J7EJ();
                switch (enableType)
                {
                    case EnableActionType.Enable:
                        enableOption.lYka(true);
                        break;
                    case EnableActionType.Disable:
                        disableOption.lYka(true);
                        break;
                    case EnableActionType.Toggle:
                        toggleOption.lYka(true);
                        break;
                    default:
                        break;
                }
            }
        }

        private void OnOptionChanged(object sender, System.EventArgs e)
        {
            // While tjNe is true the change is not pushed back to the model.
            if(tjNe)
            {
                return;
            }
            // The write happens inside the disposable scope that UjNg() returns, which is closed
            // when the block ends.
            using (UjNg())
            {
                // The first checked button wins, and if no button reports checked, nothing is
                // written.
                if (enableOption.EYkM())
                {
                    BjNc().j7E4(EnableActionType.Enable);
                }
                else if (disableOption.EYkM())
                {
                    BjNc().j7E4(EnableActionType.Disable);
                }
                else if (toggleOption.EYkM())
                {
                    BjNc().j7E4(EnableActionType.Toggle);
                }
            }
        }
    }
}
namespace upg
{
    using xAo;
    using oWl;
    using sWC;
    using FormatPanels;
    using t7O;
    using DfF;
    using Jhr;

    /// <summary>
    /// Edits a single expanded/collapsed flag with two icon tab buttons.
    /// </summary>
    public class RpS : HAa<Jhr.hhy>
    {
        private readonly uWj optionGroup;

        private readonly MWO expandOption;
        private readonly MWO collapseOption;

        public RpS()
        {
            Lraj.eraw.uYtZJ6(180690);
            expandOption = FormatPanel.CreateIconTabButton(c77.ix_expand, nf1.i2JE(fraD.xraI.qESJ(179764)));
            collapseOption = FormatPanel.CreateIconTabButton(c77.ix_collapse, nf1.i2JE(fraD.xraI.qESJ(179780)));
            optionGroup = FormatPanel.CreateTabBar(new MWO[] { expandOption, collapseOption });
            optionGroup.TY6w(new System.EventHandler(OnOptionChanged));
            Content = optionGroup;
        }

        protected override void QFwD()
        {
            if (BjNc() != null)
            {
                // a7Ek() true checks the expand button; any false value checks collapse.
                if (BjNc().a7Ek())
                {
                    expandOption.lYka(true);
                }
                else
                {
                    collapseOption.lYka(true);
                }
            }
        }
        private void OnOptionChanged(object sender, System.EventArgs e)
        {
            if(tjNe)
            {
                return;
            }
            // Writes true only when the selected button is expandOption; any other selection
            // writes false.
            BjNc().G7EA(optionGroup.WY6e() == expandOption);
        }
    }
}
namespace Cpk
{
    using System;
    using Qw3;
    using cwp;
    using E92;
    using GridSizing;
    using jVJ;
    using ql6;
    using GridDefinitions;
    using aAz;
    using mM0;
    using uAj;
    using Wpv;
    using IpE;
    using DfF;
    using Quaratia.Client.Interaction;
    using Quaratia.DocumentModel.Expressions;
    using Quaratia.DocumentModel.Interaction;
    using FormatPanels;
    using iej;
    using mRL;

    /// <summary>
    /// Edits which variable a set-function action targets and the key expression for that variable.
    /// </summary>
    public class QpA : FormatPanel, aMA.wMS<llH>
    {
        internal readonly NRt PGmd;
        internal readonly IxActionSetFunction IGmk;

        private rAl keyWidget;
        public jMQ jGm6;

        private readonly lAw keyModel;

        /// <summary>
        /// True while the panel itself loads values into keyWidget, so OnKeyChanged updates the
        /// node but does not call ReplaceSubExpression.
        /// </summary>
        private bool updating;
        protected GridDefinitions.GridDefinition QGm9;

        readonly eew client;

        /// <summary>
        /// Guid.Empty until OnTargetChanged assigns it; gGmJ resolves the variable from it.
        /// </summary>
        private Guid infoId;

        /// <summary>
        /// Depends on jGm6, which InitializeLayout creates, so it cannot be used before
        /// construction finishes.
        /// </summary>
        private eph SelectedNode() => jGm6.nGAY();
        public QpA(eew client, NRt context, IxActionSetFunction action)
        {
            Lraj.eraw.uYtZJ6(180116);
            PGmd = context;
            IGmk = action;
            this.client = client;
            keyModel = new lAw(client);
            // Must run after keyModel is created because the key widget is bound to it here.
            InitializeLayout();
        }

        private void InitializeLayout()
        {
            GridDefinitions.GridDefinition layout = new GridDefinitions.GridDefinition();
            layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            // Two fitted rows, one for the variable section and one for the key widget, matching
            // the order given to LYU6.
            layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            layout.eYjO(14);
            QGm9 = layout;

            jGm6 = new jMQ(nf1.i2JE(fraD.xraI.qESJ(180242)), Client, IGmk);
            jGm6.mGAL(new EventHandler(OnVariableSelected));

            rAl widget = new rAl((f9C)PGmd.TngZ(), Client, false, true, false, null);
            // Starts with the same VYLW(false) that ShowNode applies when no ipT node is selected.
            widget.VYLW(false);
            widget.m7jT(keyModel);
            keyWidget = widget;

            keyWidget.U7rC(ReadValueOperation.ValueOfVariable, null);
            keyWidget.h7jt(new EventHandler(OnKeyChanged));
            keyWidget.e77q(new EventHandler(OnClearRequested));

            AwM variableSection = FormatPanel.CreateTitledSection(nf1.i2JE(fraD.xraI.qESJ(80424)), jGm6.pGAI(), true);
            QGm9.LYU6(new kwG[] { variableSection, keyWidget });
            Content = QGm9;
        }
        private void OnVariableSelected(object sender, EventArgs e)
        {
            YFjo(jGm6.sGAm());
        }

        public void YFjo(llH variable)
        {
            // Sets the widget to read the new variable, then asks the action to swap in the
            // variable with the widget's current call. A non-null result is loaded back into the
            // widget. ShowNode then runs after the trap scope closes.
            using (IGmk.TrapActionChanged())
            {
                updating = true;
                keyWidget.U7rC(ReadValueOperation.ValueOfVariable, variable?.KFZy());
                Expr replaced = IGmk.ReplaceVariable(infoId, variable, (FCall)keyWidget.W7jH());
                if (replaced != null)
                {
                    keyWidget.B7jV(replaced);
                }
                updating = false;
            }

            ShowNode(SelectedNode().fZq());
        }

        public override void Dispose()
        {
            // Both handlers attached in InitializeLayout are removed before base disposal.
            keyWidget.P7jz(new EventHandler(OnKeyChanged));
            {
                keyWidget.u77Y(new EventHandler(OnClearRequested));
                base.Dispose();
            }
        }

        private void OnKeyChanged(object sender, EventArgs e)
        {
            // A null node returns early, but a selected node of any other type makes this cast
            // throw.
            ipT node = (ipT)SelectedNode().fZq();
            if (node == null)
            {
                return;
            }
            // The node's Expr is updated even while updating is true; only the action write is
            // suppressed.
            node.Expr = (FCall)keyWidget.W7jH();
            if (PGmd != null && !updating)
            {
                // The write goes to the variable resolved from infoId, not to node.CGmH().
                IGmk.ReplaceSubExpression(gGmJ(), node.Expr);
            }
        }
        protected override void MFdD(EventArgs e)
        {
            // The key model gets Host and context before ShowNode, because ShowNode returns early
            // while Host is null.
            keyModel.J7rs(Host);
            keyModel.h7rk(PGmd);
            ShowNode(SelectedNode().fZq());
            base.MFdD(e);
        }

        public eew Client { get => client; }

        void ShowNode(OVo node)
        {
            if (Host == null) {
                return;
            }

            ipT variableNode = node as ipT;
            // A non-ipT or null node clears the widget's operation and hides it.
            if (variableNode == null)
            {
                keyWidget.U7rC(ReadValueOperation.ValueOfVariable, null);
                keyWidget.VYLW(false);
                return;
            }

            keyModel.V7rS(IGmk.IxMap.Ig1J());
            // The node's own Expr wins. If the node has none, the call stored in the action for
            // that variable is used, and if that is also null the widget just reads the variable's
            // value.
            FCall expression = variableNode.Expr ?? GetExpression(variableNode.CGmH());
            updating = true;
            if (expression == null)
            {
                keyWidget.U7rC(ReadValueOperation.ValueOfVariable, variableNode.CGmH().KFZy());
            }
            else
            {
                keyWidget.B7jV(expression);
            }
            updating = false;
            keyWidget.VYLW(true);
        }

        /// <summary>
        /// The cast throws if the action holds an expression that is not an FCall.
        /// </summary>
        private FCall GetExpression(llH variable) => (FCall)IGmk.GetExpr(variable);

        private void OnClearRequested(object sender, EventArgs e)
        {
            ClearExpression();
        }

        private void ClearExpression()
        {
            keyWidget.P7rt();
        }

        protected llH gGmJ() => IGmk.GetVarFromInfoId(infoId); 

        public override void OnTargetChanged(Guid id)
        {
            // Repeating the same id does nothing. If no variable matches a new id, infoId still
            // changes but the chooser and widget keep their old content.
            if (infoId != id)
            {
                infoId = id;
                if (gGmJ() != null)
                {
                    jGm6.AGAk(gGmJ());
                    ShowNode(SelectedNode().fZq());
                }
            }
        }

        public override void Refresh()
        {
            // Only the variable chooser is refreshed; the key widget changes through ShowNode.
            jGm6.IFEc();
        }
    }
}
namespace zpP
{
    using CpM;
    using xAo;
    using FormatPanels;
    using DfF;
    using iej;
    using mRL;
    using BkF;
    using Quaratia.DocumentModel.Interaction;

    /// <summary>
    /// Wraps a Tps text editor for an Rk1 item under a localized title.
    /// </summary>
    class Qp4 : GA0.zAm<Rk1>
    {
        public Qp4(NRt context, IxAction action, eew client = null) : base(context, action, client)
        {
            Lraj.eraw.uYtZJ6(180112);
            TG68(nf1.i2JE(fraD.xraI.qESJ(180270)));
        }

        protected override HAa<Rk1> HFwl(eew client)
        {
            // The text format is set before the editor is built because Tps is constructed from
            // GetTextFormat().
            SetTextFormat(FormatPanel.CreateDefaultTextFormat());
            Tps editor = new Tps(client, GetTextFormat());
            // Throws if the selected node is not an Rk1; a null node is passed through.
            editor.YjNI((Rk1)gG6N().fZq());
            return editor;
        }
    }
}
namespace jpK
{
    using xAo;
    using DfF;
    using iej;
    using mRL;
    using Okz;
    using Lpb;
    using Quaratia.DocumentModel.Interaction;

    /// <summary>
    /// Wraps a BpV enable/disable/toggle editor for a ykl item under a localized title.
    /// </summary>
    public class QpN : GA0.zAm<ykl>
    {
        public QpN(NRt context, IxAction action, eew client) : base(context, action, client)
        {
            Lraj.eraw.uYtZJ6(180186);
            TG68(nf1.i2JE(fraD.xraI.qESJ(180278)));
        }
        protected override HAa<ykl> HFwl(eew client)
        {
            BpV editor = new BpV();
            // Throws if the selected node is not a ykl; a null node is passed through.
            editor.YjNI((ykl)gG6N().fZq());
            return editor;
        }
    }
}
