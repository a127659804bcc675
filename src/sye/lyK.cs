/*
 * Edits a set-function action. A target picker chooses what is set, and a value editor holds the
 * expression written into the action. LoadAction runs on a selection change and HCsz runs when a
 * target is applied. Both push state into the value editor while `updating` is true, so
 * OnValueChanged stores the result on the setter row without rewriting the action. HookListOptions
 * moves an OptionsChanged subscription to the list object behind the action's member reference.
 */
namespace sye {
	
	public class lyK : ibo.GbY {

		private readonly hdw.Xdn client;
		public hdw.Xdn Client { get { return client; }}
		
		private readonly pJE.tJh editorContext;
		private readonly aGz.cGm valueEditor;
		private readonly EGw.qGn targetPicker;
		
		/// <summary>
		/// While true, OnValueChanged still updates setter.Expr but skips ReplaceSubExpression.
		/// HCsz performs that write itself, once, after it clears the flag.
		/// </summary>
		private bool updating = false;
		private readonly System.Collections.Generic.Dictionary<CF6.oFZ, Quaratia.DocumentModel.Expressions.Expr> expressionCache = new System.Collections.Generic.Dictionary<CF6.oFZ, Quaratia.DocumentModel.Expressions.Expr>();

		/// <summary>
		/// No version of this constructor is left (A's DN53.VN5Y and the readable
		/// SetFunctionSubInspector have none); it is built as A's FNCF.SetVariableValueEditor,
		/// which says it is "built like the generic set-function editor" (C's yb2.Gb9): the target
		/// tree rows come from QMDu, the widget picker is made for the client and tied to the page,
		/// and the value editor reads expressions on the page through it and reports its edits to
		/// OnValueChanged (the handler Dispose unhooks).
		/// </summary>
		public lyK(hdw.Xdn client, pJE.tJh diagram, Quaratia.DocumentModel.Interaction.IxActionSetFunction action)
			: base(client, diagram, action, QMDu) {
			this.client = client;
			editorContext = diagram;

			EGw.qGn picker = new EGw.qGn(client);
			picker.lhwc(diagram);
			targetPicker = picker;

			aGz.cGm editor = new aGz.cGm(diagram.PageFragment, client, false, true, false, null);
			editor.SetExpressionContext(targetPicker);
			valueEditor = editor;
			valueEditor.ValueChanged += new System.EventHandler(this.OnValueChanged);
			HMI9.AddControl(valueEditor, true);
		}

		/// <summary>
		/// Unhooks the value handler, disposes the picker, then removes the OptionsChanged
		/// subscription from the list object that OhwH returns.
		/// </summary>
		public override void Dispose() {
			valueEditor.yhhi(this.OnValueChanged);
			if (null != targetPicker) {
				targetPicker.Dispose();
				Quaratia.DocumentModel.Objects.ListObject ob = targetPicker.OhwH() as Quaratia.DocumentModel.Objects.ListObject;
				if(null != ob) {
					ob.OptionsChanged -= this.OnListOptionsChanged;
				}
			}
			expressionCache.Clear();
			base.Dispose();
		}

		/// <summary>
		/// With no selected setter nothing happens. Otherwise the editor's expression is copied to
		/// the setter, and it is written into the action at YMIo() only outside loading and when a
		/// diagram exists.
		/// </summary>
		private void OnValueChanged(object a, System.EventArgs b) {
			HTZ.wT4 setter = (HTZ.wT4) uMIE().GetSelectedItem();
			if (null == setter) {
				return;
			}
			
			setter.Expr = (Quaratia.DocumentModel.Expressions.FCall) valueEditor.Vhhv();
			
			if (null == editorContext || updating) {
				return;
			}
			
			DMDi().ReplaceSubExpression(YMIo(), setter.Expr);
		}
		
		/// <summary>
		/// Subscribed by HookListOptions. A sender that is not a ListObject reaches VhtD as null.
		/// </summary>
		private void OnListOptionsChanged(object a, System.EventArgs b) {
			// If the options are modified, then the selected value may change
			valueEditor.VhtD(a as Quaratia.DocumentModel.Objects.ListObject);
		}
		
		/// <summary>
		/// The picker is rebound to Host and the diagram before LoadAction reads from it.
		/// </summary>
		protected override void BC23(System.EventArgs e) {
			targetPicker.Dhwn(Host);
			targetPicker.lhwc(editorContext);
			
			LoadAction(uMIE().GetSelectedItem());

			base.BC23(e);
		}

		/// <summary>
		/// Row factory passed to the base constructor. Arguments of the wrong types throw
		/// InvalidCastException.
		/// </summary>
		public static tQX.ElementBase QMDu(object a, object b, object c) {
			kbm.bbw action = (kbm.bbw) c;
			HTZ.wT4 control = new HTZ.wT4((Gxd9.MxdE) a, action);
			control.Action = action.LMZo();
			return control;
		}
		
		public Quaratia.DocumentModel.Interaction.IxActionSetFunction DMDi() { return (Quaratia.DocumentModel.Interaction.IxActionSetFunction)  PMIH; }

		private void ResetValueEditor() {
			valueEditor.ahtR(Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable, null);
			valueEditor.SetActive(false);
		}
		
		/// <summary>
		/// With no Host, nothing is loaded. When l0JB() is true for the target, the editor gets
		/// null; otherwise it gets setter.Expr, or the action's stored call when that is null.
		/// </summary>
		private void LoadAction(tQX.ElementBase a) {
			if (null == Host) {
				return;
			}
			
			HTZ.wT4 setter = a as HTZ.wT4;
			if (null == setter) {
				ResetValueEditor();
				return;
			}
			
			HookListOptions();
			
			targetPicker.YhwF(DMDi().IxMap.MemberDiagramObjectReference);
			
			// Load the function
			CF6.oFZ target = setter.VylF();
			Quaratia.DocumentModel.Expressions.FCall cf = null;
			if (!target.l0JB()) {
				cf = setter.Expr == null ? this.FindFunctionCall(target) : setter.Expr;
			}
			
			updating = true;
			valueEditor.lhhs(cf);
			updating = false;
			
			valueEditor.SetActive(true);
		}

		/// <summary>
		/// A null target is ignored. Otherwise the target is applied without write-back, and the
		/// editor's resulting expression is written into the action once.
		/// </summary>
		protected override void HCsz(CF6.oFZ a, bool b) {
			
			if (null != a) {
				updating = true;
				this.HookListOptions();
				
				targetPicker.YhwF(DMDi().IxMap.MemberDiagramObjectReference);
				
				this.ApplyTarget(a);
				updating = false;

				DMDi().ReplaceSubExpression(YMIo(), (Quaratia.DocumentModel.Expressions.FCall)valueEditor.Vhhv());
			}
		}

		/// <summary>
		/// Runs before YhwF retargets the picker, so the handler leaves the list it previously
		/// held. If that is the same list, -= then += leaves one subscription.
		/// </summary>
		private void HookListOptions() {
			Quaratia.DocumentModel.Objects.ListObject ob = targetPicker.OhwH() as Quaratia.DocumentModel.Objects.ListObject;
			Quaratia.DocumentModel.Objects.ListObject val = DMDi().IxMap.MemberDiagramObjectReference as Quaratia.DocumentModel.Objects.ListObject;
			
			if (null != ob) {
				ob.OptionsChanged -= this.OnListOptionsChanged;
			}
			
			if (null != val) {
				val.OptionsChanged += this.OnListOptionsChanged;
			}
		}

		protected override void UpdateEditors() {
			LoadAction(uMIE().GetSelectedItem());
			
			base.UpdateEditors();
		}
		
		/// <summary>
		/// A target for which f0Jl() is true reads focused widget text; otherwise Tht8 maps
		/// SetFunction to an operation. Two specific SetFunction values also get
		/// DefaultLiteralValue as a boolean literal.
		/// </summary>
		private void ApplyTarget(CF6.oFZ a) {
			Quaratia.Client.Interaction.ReadValueOperation da;
			if(a.f0Jl()) {
				da = Quaratia.Client.Interaction.ReadValueOperation.FocusedWidgetText;
			} else {
				da = aGz.cGm.Tht8(DMDi().SetFunction);
			}
			valueEditor.ahtR(da, a);
			
			string c = DMDi().SetFunction;
			if (c == wxDc.FxDB.bJku(59824) || c == wxDc.FxDB.bJku(1534)) {
				valueEditor.Ghtx(Quaratia.Client.Interaction.ReadValueOperation.BooleanLiteral, DMDi().DefaultLiteralValue);
			}
		}

		/// <summary>
		/// Tries GetExpr with the target, then with ChtU(target). A null result returns null, and a
		/// non-FCall throws InvalidCastException.
		/// </summary>
		private Quaratia.DocumentModel.Expressions.FCall FindFunctionCall(CF6.oFZ a) {
			Quaratia.DocumentModel.Expressions.Expr eb = DMDi().GetExpr(a);
			if (null == eb) {
				eb = DMDi().GetExpr(aGz.cGm.ChtU(a));
			}
			return (Quaratia.DocumentModel.Expressions.FCall) eb;
		}
	}
}
