/*
 * Edits an action made of one set call per global variable. The upper tree lists the variables of
 * the client's global variable set, and the lower expression editor shows and changes the value
 * for the selected one. Selecting a node loads its stored call, or the matching call found in
 * Function.Action, into the value editor. Editing the value stores the new call on the node and
 * rebuilds Function.Action from the tree's nodes. Reloading the variable list, after the manage
 * dialog or the editor's variables-changed event, recreates the nodes from the current action and
 * then rebuilds the action.
 */
namespace FNCF
{
    using Quaratia.Client.Interaction;
    using Quaratia.DocumentModel.Expressions;
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.Platform;
    using BAW8;
    using b14t;
    using fD0;
    using ggAc;
    using iNCe;
    using iU02;
    using LgAZ;
    using NOWU;
    using nUd5;
    using oOIL;
    using System;
    using System.Collections.Generic;
    using vUEa;
    using WUWq;
    using XOFN;
    using YUp2;

    public class SetVariableValueEditor : oUEl
    {
        /// <summary>
        /// A single column with four rows: header, variable list host, value label and value panel.
        /// It is assigned in InitializeLayout and becomes Content.
        /// </summary>
        protected GridDefinition rootGrid;
        private JUpJ variableListHost;
        private oUEl valuePanel;
        internal readonly SIDp.xID2 Owner;
        internal readonly IxActionSetFunction Function;
        private readonly TgAX valueEditor;
        private readonly VariableTree variableTree;
        private readonly pgAN mapContext;
        /// <summary>
        /// True only while UpdateEditor fills the value editor for a variable with no call, so any
        /// UpdateAction reached meanwhile returns without replacing Function.Action.
        /// </summary>
        private bool suppressUpdate;
        private readonly qsM.MsA client;

        /// <summary>
        /// Built like the generic set-function editor: the value editor reads expressions in the
        /// owner's context, and the tree lists every global variable with the value this action
        /// sets for it.
        /// </summary>
        public SetVariableValueEditor(qsM.MsA client, SIDp.xID2 owner, IxActionSetFunction function)
        {
            dLvA.DLvO.MTTr();
            this.client = client;
            this.Owner = owner;
            this.Function = function;

            // The map context is built and bound to the owner before the value editor is created,
            // because the editor receives it through NgMe; NLXy and UpdateEditor update it later.
            pgAN context = new pgAN(client);
            context.sgAi(owner);
            this.mapContext = context;

            // Must run before the lines below, since it assigns valuePanel and variableListHost,
            // which they dereference.
            this.InitializeLayout();

            TgAX editor = new TgAX((oyUQ.gyUo)owner.FORD(), client, false, true, false, null);
            // Starts in the same nO94(false) state that UpdateEditor restores when nothing is
            // selected.
            editor.nO94(false);
            editor.NgMe(this.mapContext);
            this.valueEditor = editor;
            this.valueEditor.IgM8(new EventHandler(this.ValueEditor_ValueChanged));
            this.valueEditor.Jgqc(new EventHandler(this.ValueEditor_VariablesChanged));
            this.valuePanel.vOFS(this.valueEditor, true);

            this.variableTree = new VariableTree(this);
            this.variableTree.LKI(new EventHandler(this.VariableTree_SelectionChanged));
            this.variableTree.RKb(new EventHandler(this.VariableTree_ItemChanged));
            this.variableListHost.Content = this.variableTree;
            // Assigned last: the setter creates the nodes and calls FindSetCall, which reads
            // Function.
            this.variableTree.Variables = client.hLn7().GlobalVariableSet.mOWe();
        }

        #region Initialization

        /// <summary>
        /// Builds the widgets only; the value editor and the tree are placed into valuePanel and
        /// variableListHost by the constructor after this returns.
        /// </summary>
        private void InitializeLayout()
        {
            this.rootGrid = new GridDefinition();
            this.rootGrid.iUWR(new GridSize[] { GridSize.PUWI });
            // The four row settings line up with the four children passed to WOFX at the end, in
            // the same order.
            this.rootGrid.bUWD(new GridSize[] { GridSize.VUWy, GridSize.PUWI, GridSize.VUWy, GridSize.VUWy });
            this.rootGrid.KO99(new BoundingBox(5d, 5d, 5d, 5d));
            this.rootGrid.pUWp(5d);

            GridDefinition headerGrid = new GridDefinition();
            // Two columns with the same size setting hold the label panel and the link panel side
            // by side.
            headerGrid.iUWR(new GridSize[] { GridSize.PUWI, GridSize.PUWI });
            headerGrid.bUWD(new GridSize[] { GridSize.VUWy });
            headerGrid.pUWp(5d);

            oUEl labelPanel = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BoundingBox));
            labelPanel.HorizontalAlignment = LayoutAlignment.Near;
            labelPanel.VerticalAlignment = LayoutAlignment.Fit;
            labelPanel.KO99(new BoundingBox(0d, 5d, 0d, 5d));

            // # Variables label
            yUdP variablesLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            variablesLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184258));
            variablesLabel.UO9S(true);

            oUEl linkPanel = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BoundingBox));
            linkPanel.HorizontalAlignment = LayoutAlignment.Far;
            linkPanel.VerticalAlignment = LayoutAlignment.Fit;
            linkPanel.KO99(new BoundingBox(0d, 5d, 0d, 5d));

            // # Manage variables link
            zOIq manageLink = new zOIq();
            manageLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184316));
            manageLink.Link = true;
            manageLink.UO9S(true);
            manageLink.GOLJ(new EventHandler<c14w>(this.ManageVariablesLink_Clicked));

            JUpJ listHost = new JUpJ();
            listHost.NUzB(false);
            this.variableListHost = listHost;

            // # Value label
            yUdP valueLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            valueLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184344));
            valueLabel.UO9S(true);

            oUEl panel = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BoundingBox));
            panel.EO9n(50d);
            this.valuePanel = panel;

            // Layout
            linkPanel.vOFS(manageLink, true);
            labelPanel.vOFS(variablesLabel, true);
            headerGrid.WOFX(new YOFg[] { labelPanel, linkPanel });
            this.rootGrid.WOFX(new YOFg[] { headerGrid, this.variableListHost, valueLabel, this.valuePanel });
            this.Content = this.rootGrid;
        }

        #endregion

        /// <summary>
        /// Passes the same two handlers the constructor gave to IgM8 and Jgqc to mgMJ and xgqV
        /// before base disposal.
        /// </summary>
        public override void Dispose()
        {
            this.valueEditor.mgMJ(new EventHandler(this.ValueEditor_ValueChanged));
            this.valueEditor.xgqV(new EventHandler(this.ValueEditor_VariablesChanged));
            base.Dispose();
        }

        public qsM.MsA Client
        {
            get
            {
                return this.client;
            }
        }

        #region Event handlers

        /// <summary>
        /// With no selection the change is dropped. Otherwise the editor's expression must be an
        /// FCall; it is stored on the node and the whole action is rebuilt.
        /// </summary>
        void ValueEditor_ValueChanged(Object sender, EventArgs e)
        {
            VariableValueNode node = (VariableValueNode)this.variableTree.Sus();

            if (node == null) { return; }

            node.Expr = (FCall)this.valueEditor.fgMK();
            UpdateAction();
        }

        protected override void NLXy(EventArgs e)
        {
            // Host is bound into the map context before the editor is reloaded for the current
            // selection, and both happen before the base handler runs.
            this.mapContext.zgA3(Host);
            UpdateEditor(this.variableTree.Sus());
            base.NLXy(e);
        }

        void VariableTree_SelectionChanged(Object sender, EventArgs e)
        {
            UpdateEditor(this.variableTree.Sus());
        }

        void VariableTree_ItemChanged(Object sender, EventArgs e)
        {
            UpdateEditor(this.variableTree.Sus());
        }

        void ValueEditor_VariablesChanged(Object sender, EventArgs e)
        {
            RefreshVariables();
        }

        /// <summary>
        /// Reloads only when the dialog returns OK; any other result leaves the tree and the action
        /// as they were.
        /// </summary>
        void ManageVariablesLink_Clicked(Object sender, c14w e)
        {
            if (new CguN.ggug(Client, Client.hLn7().GlobalVariableSet).cNUw() == AxDialogResult.OK)
            {
                RefreshVariables();
            }
        }

        #endregion

        /// <summary>
        /// A null selection resets the editor to ValueOfVariable with no variable. Otherwise the
        /// node's own call wins, then a call found in the action. Only when neither exists is the
        /// editor reset to read the variable, with suppressUpdate set.
        /// </summary>
        void UpdateEditor(rDe selected)
        {
            VariableValueNode node = (VariableValueNode)selected;

            if (node == null)
            {
                this.valueEditor.kgA5(ReadValueOperation.ValueOfVariable, null);
                this.valueEditor.nO94(false);
                return;
            }

            // The map context is refreshed from Function.IxMap before any expression is loaded
            // into the editor.
            this.mapContext.dgAs(this.Function.IxMap.GyV4());

            FCall expr = node.Expr ?? FindSetCall(node.Variable);

            if (expr != null)
            {
                this.valueEditor.xgMl(expr);
            }
            else
            {
                // The flag keeps any UpdateAction reached from this call from rebuilding the
                // action while the node still has no call.
                this.suppressUpdate = true;
                this.valueEditor.kgA5(ReadValueOperation.ValueOfVariable, node.Variable.bLCT());
                this.suppressUpdate = false;
            }

            // Runs in both branches, so the editor's nO94 state always follows node.BCb() for a
            // selected node.
            this.valueEditor.nO94(node.BCb());
        }

        /// <summary>
        /// Returns the first sub-expression of Function.Action whose argument 0 is a
        /// GlobalVariableLiteral with the same bLCT() as the variable. Every sub-expression must be
        /// an FCall with such a literal first, or a cast throws InvalidCastException. Example: with
        /// calls for A then B, asking for B returns the second call; asking for C returns null.
        /// </summary>
        FCall FindSetCall(GOW1 variable)
        {
            foreach (Expr expr in this.Function.Action.SubExpressions)
            {
                FCall call = (FCall)expr;
                GlobalVariableLiteral literal = (GlobalVariableLiteral)call.T1YX(0);

                // Literals with no value are skipped rather than compared.
                if (literal.LiteralValue != null && ((GOW1)literal.LiteralValue).bLCT() == variable.bLCT())
                {
                    return call;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces Function.Action with a new Block holding each node's Expr, so after each
        /// rebuild the action holds exactly the tree's calls. It returns without change when there
        /// is no owner or while suppressUpdate is set.
        /// </summary>
        public void UpdateAction()
        {
            if (this.Owner == null) { return; }
            if (this.suppressUpdate) { return; }

            Block block = new Block(this.Owner.FORD());

            foreach (rDe item in this.variableTree.num())
            {
                VariableValueNode node = (VariableValueNode)item;
                block.V1Bw(node.Expr);
            }

            this.Function.Action = block;
        }

        /// <summary>
        /// Example: if variable B was removed through the manage dialog, its node is not recreated,
        /// so UpdateAction leaves B's call out of the new block.
        /// </summary>
        void RefreshVariables()
        {
            this.valueEditor.JgA8();
            this.variableTree.Variables = Client.hLn7().GlobalVariableSet.mOWe();
            UpdateAction();
        }

        /// <summary>
        /// A read-only tree of VariableValueNode items, one per variable, each pre-filled with the
        /// matching call from the owning editor's action.
        /// </summary>
        internal class VariableTree : SZF.TZL
        {
            private readonly SetVariableValueEditor editor;
            private IEnumerable<GOW1> variables;

            public VariableTree(SetVariableValueEditor editor)
            {
                dLvA.DLvO.MTTr();
                this.editor = editor;
                zuV(true);
                ReadOnly = true;
            }

            public IEnumerable<GOW1> Variables
            {
                get
                {
                    return this.variables;
                }
                set
                {
                    // Each assignment creates new nodes, so an Expr set on an old node carries
                    // over only if it is already in Function.Action.
                    TS1();
                    this.variables = value;

                    foreach (GOW1 variable in this.Variables)
                    {
                        JSA(new VariableValueNode(variable));
                    }

                    // A second pass, after all nodes are added, matches each node to its call; YCi
                    // receives whether one was found.
                    foreach (rDe item in SSl())
                    {
                        VariableValueNode node = (VariableValueNode)item;
                        FCall call = this.editor.FindSetCall(node.Variable);
                        node.YCi(call != null);

                        if (call != null)
                        {
                            node.Expr = call;
                        }
                    }

                    YZD(false);
                }
            }
        }
    }
}
