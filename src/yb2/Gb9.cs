/*
 * Edits an action that assigns global variables. The list shows every global variable, and an
 * entry counts as chosen when the action's block already holds a call whose first argument names
 * that variable. Picking an entry loads its call, or a read of the variable, into the value
 * editor. Each edit stores the call on the entry, and MMlV then rebuilds the action's block from
 * all entries, so SMlU.Action is read by FindAssignment and replaced by MMlV.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace yb2
{
	public class Gb9 : Tto.JnPProvider
	{
		/// <summary>
		/// Ported from build A's twin FNCF.SetVariableValueEditor: the widget context is tied to
		/// the page first, the layout is built, then the value editor (disabled until an entry is
		/// chosen) reads expressions on the page with that context, and the list is filled with
		/// every global variable. A's nO94 is C's SetActive (as in LoadItem), its IgM8/Jgqc are the
		/// ValueChanged/EditorActivated events Dispose unhooks, and its tree's LKI/RKb are wQx's
		/// AddSelectionChangedHandler/AddUpdatedHandler (the same second and last of the seven tree events).
		/// </summary>
		public Gb9(hdw.Xdn client, pJE.tJh owner, IxActionSetFunction function)
		{
			VxDz.txDm.oWct5B();
			this.client = client;
			BMln = owner;
			SMlU = function;

			EGw.qGn context = new EGw.qGn(client);
			context.lhwc(owner);
			editorContext = context;

			// Must run before the editor and list are made, because it creates valuePanel and
			// listView, which the lines below use.
			BuildLayout();

			aGz.cGm editor = new aGz.cGm(owner.PageFragment, client, false, true, false, null);
			editor.SetActive(false);
			editor.SetExpressionContext(editorContext);
			valueEditor = editor;
			valueEditor.ValueChanged += new EventHandler(OnValueEdited);
			valueEditor.EditorActivated += new EventHandler(OnVariablesChanged);
			valuePanel.AddControl(valueEditor, true);

			// Filling the list calls back into FindAssignment, which reads SMlU, so the function
			// has to be assigned above first.
			variableList = new vW8(this);
			variableList.AddSelectionChangedHandler(new EventHandler(OnListSelectionChanged));
			variableList.AddUpdatedHandler(new EventHandler(OnListItemsChanged));
			listView.Content = variableList;
			variableList.vyNW(client.rCA5().GlobalVariableSet.YsjD());
		}

		private void BuildLayout()
		{
			// One column and four row sizes, matching the four controls added at the end: header,
			// list taking the spare height, value label and value panel.
			global::MelsaVan.Models.Grid.GridTrackSizeList mainGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			mainGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			mainGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			mainGrid.Margin = new global::Quaratia.RectD(5.0, 5.0, 5.0, 5.0);
			mainGrid.eshP(5.0);
			MMlc = mainGrid;
			global::MelsaVan.Models.Grid.GridTrackSizeList headerGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			headerGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			headerGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			headerGrid.eshP(5.0);
			Tto.JnPProvider labelPanel = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Near,
				VerticalAlignment = LayoutAlignment.Fit
			};
			labelPanel.Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 5.0);
			V0H.TextLabel titleLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			titleLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(180150));
			titleLabel.Qs8T(true);
			Tto.JnPProvider linkPanel = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Far,
				VerticalAlignment = LayoutAlignment.Fit
			};
			linkPanel.Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 5.0);
			Eff.wfO variablesLink = new Eff.wfO();
			variablesLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(180208));
			variablesLink.Link = true;
			variablesLink.Qs8T(true);
			variablesLink.osDP(new EventHandler<C20.a2t>(OnManageVariablesClicked));
			listView = new wfu.Ofq();
			listView.psgq(false);
			V0H.TextLabel valueLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			valueLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(180236));
			valueLabel.Qs8T(true);
			valuePanel = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD));
			valuePanel.MinimumHeight = 50.0;
			linkPanel.AddControl(variablesLink, true);
			labelPanel.AddControl(titleLabel, true);
			headerGrid.AddControls(new GnV.JnP[]
			{
				labelPanel,
				linkPanel
			});
			MMlc.AddControls(new GnV.JnP[]
			{
				headerGrid,
				listView,
				valueLabel,
				valuePanel
			});
			Content = MMlc;
		}

		public override void Dispose()
		{
			// A new delegate for the same method on this instance compares equal to the one added,
			// so these calls detach the original handlers.
			valueEditor.yhhi(new EventHandler(OnValueEdited));
			valueEditor.YhhE(new EventHandler(OnVariablesChanged));
			base.Dispose();
		}

		private void OnValueEdited(object sender, EventArgs e)
		{
			// Edits made with no entry selected are dropped; otherwise the editor's value must be
			// an FCall or the cast throws.
			Obt.fbv entry = (Obt.fbv)variableList.GetSelectedItem();
			if (entry != null)
			{
				entry.Expr = (FCall)valueEditor.Vhhv();
				MMlV();
			}
		}

		protected override void BC23(EventArgs e)
		{
			// The context is re-pointed at the current host and owner before LoadItem, because the
			// value editor reads page expressions through it.
			editorContext.Dhwn(base.Host);
			editorContext.lhwc(BMln);
			LoadItem(variableList.GetSelectedItem());
			base.BC23(e);
		}

		protected global::MelsaVan.Models.Grid.GridTrackSizeList MMlc;

		private wfu.Ofq listView;

		private Tto.JnPProvider valuePanel;

		internal readonly pJE.tJh BMln;

		internal readonly IxActionSetFunction SMlU;

		private readonly aGz.cGm valueEditor;

		private readonly Gb9.vW8 variableList;

		private readonly EGw.qGn editorContext;

		/// <summary>
		/// Set only while LoadItem seeds the editor with a default read, so MMlV leaves the action
		/// untouched during that call.
		/// </summary>
		private bool loadingValue;

		private readonly hdw.Xdn client;

		public hdw.Xdn Client
		{
			get
			{
				return client;
			}
		}

		private void LoadItem(tQX.ElementBase item)
		{
			Obt.fbv entry = (Obt.fbv)item;
			// With no selection the editor is reset to an empty variable read and disabled.
			if (entry == null)
			{
				valueEditor.ahtR(ReadValueOperation.ValueOfVariable, null);
				valueEditor.SetActive(false);
				return;
			}
			editorContext.YhwF(SMlU.IxMap.MemberDiagramObjectReference);
			FCall call = entry.Expr;
			// The entry's Expr, set by edits or by the list fill, comes first; the action is
			// searched only when it is null.
			if (call == null)
			{
				call = FindAssignment(entry.LMlA());
			}
			// With no call anywhere the editor gets a read of the variable, and the flag stops
			// MMlV from rebuilding the action if that raises a change.
			if (call == null)
			{
				loadingValue = true;
				valueEditor.ahtR(ReadValueOperation.ValueOfVariable, entry.LMlA().RCFt());
				loadingValue = false;
			}
			else
			{
				valueEditor.lhhs(call);
			}
			valueEditor.SetActive(entry.IsSelected());
		}

		private FCall FindAssignment(XmI.zm1 variable)
		{
			// Every subexpression must be an FCall whose first argument is a
			// GlobalVariableLiteral, or the casts throw. Variables match by RCFt(), and the first
			// match wins: with calls for X, Y, X, asking for X returns the first.
			foreach (Expr expr in SMlU.Action.SubExpressions)
			{
				FCall call = (FCall)expr;
				GlobalVariableLiteral literal = (GlobalVariableLiteral)call.GetArg(0);
				if (literal.LiteralValue == null)
				{
					continue;
				}
				if (((XmI.zm1)literal.LiteralValue).RCFt() != variable.RCFt())
				{
					continue;
				}
				return call;
			}
			return null;
		}

		private void OnListSelectionChanged(object sender, EventArgs e)
		{
			LoadItem(variableList.GetSelectedItem());
		}

		private void OnListItemsChanged(object sender, EventArgs e)
		{
			LoadItem(variableList.GetSelectedItem());
		}

		public void MMlV()
		{
			if (BMln != null)
			{
				if (!loadingValue)
				{
					// The new block holds one expression per list entry, in list order, so calls
					// for variables no longer listed are dropped.
					Block block = new Block(BMln.Vmsi());
					foreach (tQX.ElementBase item in variableList.hFD())
					{
						Obt.fbv entry = (Obt.fbv)item;
						block.AddSubExpression(entry.Expr);
					}
					SMlU.Action = block;
				}
			}
		}

		private void OnVariablesChanged(object sender, EventArgs e)
		{
			ReloadVariables();
		}

		private void OnManageVariablesClicked(object sender, C20.a2t e)
		{
			if (new ojl.Mjr(Client, Client.rCA5().GlobalVariableSet).Khp2() == AxDialogResult.OK)
			{
				ReloadVariables();
			}
		}

		private void ReloadVariables()
		{
			valueEditor.ihta();
			variableList.vyNW(Client.rCA5().GlobalVariableSet.YsjD());
			// Writes back at once, so after deleting Y in the dialog the block keeps only calls
			// for listed variables such as X.
			MMlV();
		}

		/// <summary>
		/// Read-only list of the global variables that also holds, per entry, whether the action
		/// assigns that variable.
		/// </summary>
		internal class vW8 : fQd.wQx
		{
			public vW8(Gb9 owner)
			{
				this.owner = owner;
				iFm(true);
				ReadOnly = true;
			}

			public IEnumerable<XmI.zm1> hyNm()
			{
				return variables;
			}

			public void vyNW(IEnumerable<XmI.zm1> value)
			{
				// Clears old entries, adds one entry per variable, then marks each entry chosen
				// exactly when the current action assigns it and copies that call into its Expr.
				YHJ();
				variables = value;
				foreach (XmI.zm1 variable in hyNm())
				{
					TH4(new Obt.fbv(variable));
				}
				foreach (tQX.ElementBase item in zHS())
				{
					Obt.fbv entry = (Obt.fbv)item;
					FCall call = owner.FindAssignment(entry.LMlA());
					entry.SetSelected(call != null);
					if (call != null)
					{
						entry.Expr = call;
					}
				}
				X96(false);
			}

			private readonly Gb9 owner;

			private IEnumerable<XmI.zm1> variables;
		}
	}
}
