using System;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;

namespace yyT
{
    /// <summary>
    /// Action page of a set-function action that sets variables (IxActionSetFunction.ForVariable):
    /// a variable picker and, beside it, the value editor for the picked variable. wTM.fTi makes it
    /// for C's type id 92768 (the case dialog Ebc.hbB makes yb2.Gb9 there instead).
    /// Build C's port of build A's bN67.KN6k and build B's IpE.QpA (both take (client, page,
    /// action), as fTi passes them; their makers, the A and B twins of fTi, are not in the tree),
    /// with the readable Quaratia/Client/Interaction/SetFunction/SetFunctionEditor.cs as third twin.
    /// Types and members (A -> C, joined through FNCF.SetVariableValueEditor -> yb2.Gb9 and
    /// GN7z.hN7p -> ibo.GbY): page base FNaU.aNa1 (B FormatPanels.FormatPanel) is JbL.sbj, its QLaU / DLaA / NLXy
    /// are dCsb / sCs3 / BC23, zNaO is IMGv; zNaV.qNaN&lt;T&gt; is wbG.xba&lt;T&gt; (kLa1 is
    /// dCsH); the variable NOWU.GOW1 is XmI.zm1 (bLCT is RCFt); the value editor LgAZ.TgAX is
    /// aGz.cGm (nO94 SetActive, NgMe SetExpressionContext, IgM8 / mgMJ ValueChanged / yhhi, Jgqc /
    /// xgqV EditorActivated / YhhE, kgA5 ahtR, xgMl lhhs, fgMK Vhhv, JgA8 ihta); the context
    /// ggAc.pgAN is EGw.qGn (sgAi lhwc, zgA3 Dhwn, dgAs YhwF, with IxMap.GyV4() as
    /// IxMap.MemberDiagramObjectReference); the action's Y1xu / b1IP / t1I6 / F1yc / B1I7 are
    /// TrapActionChanged / NewFCallValue / ReplaceSubExpression / GetExpr / GetVarFromInfoId.
    /// A's variable list mNkM.iNkA (B's jMQ, the readable VariableListPanel) is declared in no
    /// build; it is joined here to C's variable drop-down GlobalVariableSelection.GlobalVariablePicker
    /// (A's list shares uNa6 / LNa8 / CLlL with A's drop-down NNRb.uNRj, C's kbm.bbw, whose
    /// iMGV / KMG5 / sC4k these are), with its list myj.pyC (A's wNPO.INPU) and rows ny4.myL (A's
    /// CNPj.uNPT): sNkT is SelectedVariable, jNki SelectedVariableChanged, TNkq LoadVariable.
    /// String ids: the section caption A 79896 / B 80424 -> C 80812 is pinned (the same caption at
    /// the same site of A's GN7z.hN7p, B's ActionPathEditor and C's ibo.GbY; the readable twin
    /// holds 80812 here too). The list's caption A 184700 / B 180242 -> C 180592 is pinned by
    /// the readable twin, which holds 180592 at this site (its VariableListPanel's caption).
    /// </summary>
    public class dyG : JbL.sbj, wbG.xba<XmI.zm1>
    {
        internal readonly pJE.tJh target;

        internal readonly IxActionSetFunction action;

        private aGz.cGm valueEditor;

        public GlobalVariableSelection.GlobalVariablePicker variablePicker;

        private readonly EGw.qGn editorContext;

        private bool isUpdating;

        protected global::MelsaVan.Models.Grid.GridTrackSizeList layout;

        private readonly hdw.Xdn client;

        private Guid selectedId;

        private myj.pyC VariableList()
        {
            return variablePicker.iMGV();
        }

        public dyG(hdw.Xdn client, pJE.tJh target, IxActionSetFunction action)
        {
            VxDz.txDm.oWct5B();

            this.target = target;
            this.action = action;
            this.client = client;
            // The context is tied to the page here; its host is set in BC23 once a Host exists.
            EGw.qGn context = new EGw.qGn(client);
            context.lhwc(target);
            editorContext = context;

            InitializeLayout();
        }

        private void InitializeLayout()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            grid.eshP(14d);
            layout = grid;

            variablePicker = new GlobalVariableSelection.GlobalVariablePicker(hVv.VV2.DT1g(wxDc.FxDB.bJku(180592)), Client);
            // A hands the action to its list, whose rows read it; the drop-down's list is built
            // in its constructor. The drop-down does not fill its list itself, so it is filled
            // here from the document's variables.
            VariableList().Action = action;
            variablePicker.RefreshVariables();
            variablePicker.SelectedVariableChanged += new EventHandler(OnVariableSelected);

            // The value editor starts disabled and is enabled only when a variable row is
            // selected.
            aGz.cGm editor = new aGz.cGm(target.PageFragment, Client, false, true, false, null);
            editor.SetActive(false);
            editor.SetExpressionContext(editorContext);
            valueEditor = editor;

            // The editor starts reading the value of no variable until a selection arrives.
            valueEditor.ahtR(ReadValueOperation.ValueOfVariable, null);
            valueEditor.ValueChanged += new EventHandler(OnValueChanged);
            valueEditor.EditorActivated += new EventHandler(OnValueEditorAction);

            VnM.jni header = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(80812)), variablePicker.KMG5(), true);
            layout.AddControls(new GnV.JnP[] { header, valueEditor });
            Content = layout;
        }

        private void OnVariableSelected(object sender, EventArgs e)
        {
            dCsH(variablePicker.SelectedVariable);
        }

        public void dCsH(XmI.zm1 variable)
        {
            // isUpdating stays set while the expression is rebuilt, so OnValueChanged does not
            // push the intermediate value into the action.
            using (action.TrapActionChanged())
            {
                isUpdating = true;
                valueEditor.ahtR(ReadValueOperation.ValueOfVariable, variable?.RCFt());
                // NewFCallValue may return null, in which case the editor keeps the value set just
                // above.
                Expr expression = action.NewFCallValue(selectedId, variable, (FCall)valueEditor.Vhhv());
                if (expression != null)
                {
                    valueEditor.lhhs(expression);
                }

                isUpdating = false;
            }

            UpdateValueEditor(VariableList().GetSelectedItem());
        }

        public override void Dispose()
        {
            // The value-editor handlers are detached before base disposal so the editor no longer
            // calls back into this panel.
            valueEditor.yhhi(new EventHandler(OnValueChanged));
            valueEditor.YhhE(new EventHandler(OnValueEditorAction));

            base.Dispose();
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // With no selected row nothing is written.
            ny4.myL item = (ny4.myL)VariableList().GetSelectedItem();
            if (item == null)
            {
                return;
            }

            item.Expr = (FCall)valueEditor.Vhhv();

            // Writes are skipped while isUpdating is set and when there is no target.
            if (target != null && !isUpdating)
            {
                action.ReplaceSubExpression(CurrentVariable(), item.Expr);
            }
        }

        protected override void BC23(EventArgs e)
        {
            // The context takes the host here because Host is not available in the constructor.
            editorContext.Dhwn(Host);
            UpdateValueEditor(VariableList().GetSelectedItem());

            base.BC23(e);
        }

        public hdw.Xdn Client
        {
            get
            {
                return client;
            }
        }

        private void UpdateValueEditor(tQX.ElementBase node)
        {
            // Before a host exists, the value editor is left untouched.
            if (Host == null)
            {
                return;
            }

            ny4.myL item = node as ny4.myL;

            if (item != null)
            {
                editorContext.YhwF(action.IxMap.MemberDiagramObjectReference);

                // A stored expression takes priority, otherwise the action's call for the variable
                // is used; if neither exists, the editor reads the variable directly.
                FCall call = (FCall)item.Expr ?? GetDefaultCall(item.XMbg());
                isUpdating = true;
                if (call == null)
                {
                    valueEditor.ahtR(ReadValueOperation.ValueOfVariable, item.XMbg().RCFt());
                }
                else
                {
                    valueEditor.lhhs(call);
                }

                isUpdating = false;
                valueEditor.SetActive(true);
            }
            else
            {
                valueEditor.ahtR(ReadValueOperation.ValueOfVariable, null);
                valueEditor.SetActive(false);
            }
        }

        private FCall GetDefaultCall(XmI.zm1 variable)
        {
            return (FCall)action.GetExpr(variable);
        }

        private void OnValueEditorAction(object sender, EventArgs e)
        {
            ApplyValueEditor();
        }

        private void ApplyValueEditor()
        {
            valueEditor.ihta();
        }

        protected XmI.zm1 CurrentVariable()
        {
            return action.GetVarFromInfoId(selectedId);
        }

        public override void dCsb(Guid id)
        {
            // Selecting the id that is already selected returns early, so the list and editor are
            // not reloaded.
            if (selectedId == id)
            {
                return;
            }

            selectedId = id;

            // If the id resolves to no variable, the new id is still stored but the list stays as
            // it was.
            if (CurrentVariable() == null)
            {
                return;
            }

            variablePicker.LoadVariable(CurrentVariable());
            UpdateValueEditor(VariableList().GetSelectedItem());
        }

        public override void sCs3()
        {
            variablePicker.sC4k();
        }
    }
}
