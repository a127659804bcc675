/*
 * Panel for a set-function action that pairs a variable tree (DNPN) with a value editor in one
 * grid. Picking a variable in the tree, or an id given to QLaU, loads that variable's call into
 * the editor through UpdateValueEditor. Edits made in the editor flow back into the selected uNPT
 * node's Expr and, through t1I6, into the action. The isUpdating flag marks loads done by code, so
 * those loads are not pushed back to the action as user edits.
 */
using Quaratia.DocumentModel.Expressions;
using System;

namespace bN67
{
    public class KN6k : FNaU.aNa1, zNaV.qNaN<NOWU.GOW1>
    {
        internal readonly SIDp.xID2 kNPx;

        internal readonly Quaratia.DocumentModel.Interaction.IxActionSetFunction FNPr;

        LgAZ.TgAX valueEditor;

        public mNkM.iNkA DNPN;

        readonly ggAc.pgAN editorContext;

        /// <summary>
        /// True only while code is loading the editor; OnValueChanged then skips calling t1I6.
        /// </summary>
        bool isUpdating;

        protected WUWq.GridDefinition xNPI;

        readonly qsM.MsA client;

        /// <summary>
        /// Id last given to QLaU; eN6p() resolves it to a variable through the action.
        /// </summary>
        System.Guid selectedId;

        wNPO.INPU VariableTree()
        {
            return DNPN.uNa6();
        }

        public KN6k(qsM.MsA client, SIDp.xID2 target, Quaratia.DocumentModel.Interaction.IxActionSetFunction action)
        {
            dLvA.DLvO.MTTr();

            kNPx = target;
            FNPr = action;
            this.client = client;
            // The editor context is built around the client and bound to the target before
            // InitializeLayout hands it to the value editor.
            ggAc.pgAN context = new ggAc.pgAN(client);
            context.sgAi(target);
            editorContext = context;

            InitializeLayout();
        }

        void InitializeLayout()
        {
            WUWq.GridDefinition layout = new WUWq.GridDefinition();
            layout.iUWR(iU02.GridSize.PUWI);
            layout.bUWD(iU02.GridSize.VUWy, iU02.GridSize.VUWy);
            layout.pUWp(14d);
            xNPI = layout;

            DNPN = new mNkM.iNkA(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184700)), Client, FNPr);
            DNPN.jNki(OnVariableSelected);

            LgAZ.TgAX editor = new LgAZ.TgAX((oyUQ.gyUo)kNPx.FORD(), Client, false, true, false, null);
            // The editor starts with nO94(false); only UpdateValueEditor sets it true, once a
            // variable node has been loaded.
            editor.nO94(false);
            editor.NgMe(editorContext);
            valueEditor = editor;

            valueEditor.kgA5(Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable, null);
            valueEditor.IgM8(OnValueChanged);
            valueEditor.Jgqc(OnValueEditorAction);

            hOM0.wOMe header = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79896)), DNPN.LNa8(), true);
            xNPI.WOFX(header, valueEditor);
            Content = xNPI;
        }

        void OnVariableSelected(object sender, EventArgs e)
        {
            kLa1(DNPN.sNkT());
        }

        public void kLa1(NOWU.GOW1 variable)
        {
            // isUpdating stays true for the whole reload, so OnValueChanged events raised by it
            // store the call on the node but do not reach t1I6.
            using (FNPr.Y1xu())
            {
                isUpdating = true;
                valueEditor.kgA5(Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable, variable?.bLCT());
                // The action may return a call for this variable based on the editor's current
                // one; a null result leaves the plain variable read in place.
                Expr expression = FNPr.b1IP(selectedId, variable, (FCall)valueEditor.fgMK());
                if (expression != null)
                {
                    valueEditor.xgMl(expression);
                }

                isUpdating = false;
            }

            UpdateValueEditor(VariableTree().Sus());
        }

        public override void Dispose()
        {
            // Handlers are removed before base.Dispose so the editor no longer calls back into
            // this panel.
            valueEditor.mgMJ(OnValueChanged);
            valueEditor.xgqV(OnValueEditorAction);

            base.Dispose();
        }

        void OnValueChanged(object sender, EventArgs e)
        {
            CNPj.uNPT item = (CNPj.uNPT)VariableTree().Sus();
            if (item == null)
            {
                return;
            }

            item.Expr = (FCall)valueEditor.fgMK();

            // The change is written to the action only when there is a target and the change is a
            // user edit.
            if (kNPx != null && !isUpdating)
            {
                FNPr.t1I6(eN6p(), item.Expr);
            }
        }

        protected override void NLXy(EventArgs e)
        {
            // The context takes the new Host first, because UpdateValueEditor does nothing while
            // Host is null.
            editorContext.zgA3(Host);
            UpdateValueEditor(VariableTree().Sus());

            base.NLXy(e);
        }

        public qsM.MsA Client
        {
            get
            {
                return client;
            }
        }

        void UpdateValueEditor(fD0.rDe node)
        {
            if (Host == null)
            {
                return;
            }

            var item = node as CNPj.uNPT;

            if (item != null)
            {
                editorContext.dgAs(FNPr.IxMap.GyV4());

                // The node's own call is used first. Otherwise the action's default from F1yc is
                // used, and when that is also null the editor falls back to reading the variable's
                // value.
                FCall call = item.Expr ?? GetDefaultCall(item.ANPG());
                isUpdating = true;
                if (call == null)
                {
                    valueEditor.kgA5(Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable, item.ANPG().bLCT());
                }
                else
                {
                    valueEditor.xgMl(call);
                }

                isUpdating = false;
                valueEditor.nO94(true);
            }
            else
            {
                valueEditor.kgA5(Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable, null);
                valueEditor.nO94(false);
            }
        }

        private FCall GetDefaultCall(NOWU.GOW1 variable)
        {
            return (FCall)FNPr.F1yc(variable);
        }

        void OnValueEditorAction(object sender, EventArgs e)
        {
            ApplyValueEditor();
        }

        private void ApplyValueEditor()
        {
            valueEditor.JgA8();
        }

        protected NOWU.GOW1 eN6p()
        {
            return FNPr.B1I7(selectedId);
        }

        public override void QLaU(System.Guid id)
        {
            if (selectedId == id)
            {
                return;
            }

            selectedId = id;

            // The new id is kept even when it resolves to no variable; the tree and editor are
            // then left unchanged.
            if (eN6p() == null)
            {
                return;
            }

            DNPN.TNkq(eN6p());
            UpdateValueEditor(VariableTree().Sus());
        }

        public override void DLaA()
        {
            DNPN.CLlL();
        }
    }
}
