/*
 * Applies the results of an edit to the editing surface: AMrW looks at what kind of edit was made,
 * refreshes the views and side editors that depend on it, and then picks what to select. It tries
 * a fixed chain of candidate objects and stops at the first one that applies. The class also keeps
 * a list of handlers that is raised whenever the tracked dynamic panel (RyMs) changes. It puts a
 * newly tracked panel into all-states mode, and a set of queries derive the current panel diagram
 * and selection checks from that panel.
 */
using System;
using System.Collections.Generic;
using global::MelsaVanLib.Edits;
using DynamicPanelEdits;
using ChB;
using global::MelsaVan.Models.Grid;
using RepeaterEdits;
using gcD;
using gmu;
using IEx;
using IFe;
using Ix7j;
using KEH;
using OYs;
using Pcy;
using pJE;
using Qc5;
using rVz;
using tcJ;
using uJ0;
using UcM;
using Vha;
using wxDc;
using xEr;
using YcN;
using yFn;
using YJv;
using yYd;
using zYA;

namespace PM6
{
	public partial class RMZ : GridTrackSizeList
	{
		/// <summary>
		/// The type checks run in order and only the first matching branch runs, so an edit that is
		/// both a wce and a kc3 goes to the kc3 branch. If a table holds a dynamic panel whose
		/// diagrams include Diagram, the method only calls GMNj(false) and returns, with no
		/// selection step. The deep argument affects only the repeater case and GetObjectsToSelect.
		/// </summary>
		private void AMrW(CommandEditBase item, bool deep = false)
		{
			bool flag = false;
			if (item is tcg table)
			{
				if (Wgh.zgc.rTqR<Quaratia.DocumentModel.Objects.DynamicPanel>(table.Objects, out Quaratia.DocumentModel.Objects.DynamicPanel panel) && Wgh.zgc.zT4Q<tJh>(panel.PanelDiagrams, Diagram))
				{
					GMNj(false);
					return;
				}
				wMSy(table);
				// All four IMSm calls, and aMN4, share one context, so the table's four parts
				// update as a single batch.
				using (jx7C batch = CreateContext(true))
				{
					IMSm(table.V0zz(), batch);
					IMSm(table.jvwt(), batch);
					IMSm(table.jvwM(), batch);
					IMSm(table.ovw0(), batch);
					aMN4();
				}
			}
			else if (item is wce container && !(item is kc3))
			{
				// The children are copied into a list once, because both the loop and the TreeEdit
				// and Ihu checks after it read them.
				List<CommandEditBase> children = Wgh.zgc.ITqD<CommandEditBase>(container.o0LX());
				using (jx7C batch = CreateContext(true))
				{
					foreach (CommandEditBase child in children)
					{
						if (child is tcg childTable)
						{
							wMSy(childTable);
							IMSm(childTable.V0zz(), batch);
							IMSm(childTable.jvwt(), batch);
							IMSm(childTable.jvwM(), batch);
							IMSm(childTable.ovw0(), batch);
							continue;
						}
						// A state edit counts only when the edited container is a DynamicPanelUpdateEdit; otherwise
						// the child falls through to the repeater check.
						if (item is DynamicPanelUpdateEdit && child is Quaratia.DocumentModel.Objects.DynamicPanelStatesEdit statesEdit)
						{
							nMSv(statesEdit.Panel, null);
							continue;
						}
						// On a shallow edit the repeater's base diagram opens once for every
						// non-table child that gets here. First throws if Repeaters has no Repeater.
						if (item is RepeaterUpdateEdit repeaterHolder && !deep)
						{
							Quaratia.DocumentModel.Objects.Repeater repeater = Wgh.zgc.First<Quaratia.DocumentModel.Objects.Repeater>(repeaterHolder.Repeaters);
							eM6m(repeater.BaseDiagram, null);
						}
					}
				}
				// Only TreeEdit children are looked at. If the chosen one's document is an lFK,
				// its interactions editor is shown. When that reference is an SFf, the flag makes
				// the selection step clear the selection instead of reselecting.
				lFK target = Wgh.zgc.RTqu<TreeEdit>(Wgh.zgc.ATu5<TreeEdit>(children))?.Document as lFK;
				if (target is not null)
				{
					uMru(target.MemberDiagramObjectReference);
					if (target.MemberDiagramObjectReference is SFf)
					{
						flag = true;
					}
				}
				if (Wgh.zgc.PTqx<Ihu>(Wgh.zgc.ATu5<Ihu>(children)))
				{
					// The value passed comes from the edited container itself, not from the Ihu
					// child that triggered the check.
					TMrJ(!item.uCYv());
				}
			}
			else if (item is Ihu annotated)
			{
				TMrJ(!annotated.uCYv());
			}
			else if (item is TreeEdit reference)
			{
				if (reference.Document is lFK referenced)
				{
					uMru(referenced.MemberDiagramObjectReference);
				}
			}
			else if (item is kc3 component)
			{
				uMru(component.avtu().Gvta());
			}
			else if (item is hck holder)
			{
				if (!holder.ivtR())
				{
					uMru(holder.Gvta());
				}
			}
			else if (item is RulerGuideEdit guided)
			{
				if (guided.Guides is not null)
				{
					kMpJ().byTY(guided.Guides);
				}
			}
			else if (item is hc6 || item is eEd)
			{
				kMpJ().oyTz();
				GMNj(false);
			}
			else if (item is scb || item is vci)
			{
				// When there is no adaptive view set, null is passed as the view instead of the
				// default adaptive view.
				Cmq viewSet = RFO.SF0.AdaptiveViewSet(Diagram);
				Diagram.uCEn().PmTX(viewSet);
				Diagram.uCEn().vm0T(viewSet == null ? null : Diagram.uCEn().DefaultAdaptiveView, null, false);
			}
			else if (item is LEs)
			{
				// This kind of edit only sets the flag, so the selection is cleared unless
				// GetObjectsToSelect returns something.
				flag = true;
			}

			// The fallbacks run in order: direct selection, the flag, YCYr objects, GetSelectedObjects objects,
			// then the edited panel itself. The first one that applies returns.
			List<oJ2> objects = Wgh.zgc.mTq7<oJ2>(item.GetObjectsToSelect(deep));
			if (Wgh.zgc.tTqa<oJ2>(objects))
			{
				SelectOnly(objects, false, true);
				// When the object found this way is a table cell, the diagram from its W0TY is
				// opened as well.
				if (Wgh.zgc.RTqu<oJ2>(objects) is Quaratia.DocumentModel.Objects.TableCell cell)
				{
					nMSv(cell.W0TY(), null);
				}
				kMST(objects, null);
				return;
			}
			if (flag)
			{
				ClearSelection(false, false);
				return;
			}
			objects = Wgh.zgc.mTq7<oJ2>(item.YCYr());
			if (Wgh.zgc.PTqx<oJ2>(objects))
			{
				UpdateEditors();
				kMST(objects, null);
				return;
			}
			List<oJ2> others = Wgh.zgc.ITqD<oJ2>(GetSelectedObjects(false));
			if (Wgh.zgc.PTqx<oJ2>(others))
			{
				UpdateEditors();
				kMST(others, null);
				return;
			}
			// This last step runs only when a panel is tracked and the selection is either empty
			// or is that panel.
			if (UMzg())
			{
				UpdateEditors();
				KMSq(null);
			}
		}

		private void mMrB()
		{
			Client.fxV().oCvv(FxDB.bJku(7916));
		}

		/// <summary>
		/// The first call always runs. The annotations editor is forced open only when show is
		/// true.
		/// </summary>
		private void TMrJ(bool show)
		{
			Client.fxV().oCvv(FxDB.bJku(7964));
			if (show)
			{
				Client.DCA6().ShowAnnotationsEditor.Info.Value = true;
			}
		}

		/// <summary>
		/// Exactly one editor flag is set: page interactions for an SFf, repeater interactions only
		/// when the client's cCAx is a yYH, and the PWH1 editor otherwise.
		/// </summary>
		public void uMru(ILifeCycleItem subject)
		{
			Client.fxV().oCvv(FxDB.bJku(7916));
			if (subject is SFf)
			{
				Client.DCA6().ShowPageInteractionsEditor.Info.Value = true;
				return;
			}
			if (subject is Quaratia.DocumentModel.Objects.Repeater && Client.cCAx() is yYH)
			{
				Client.DCA6().ShowRepeaterInteractionsEditor.Info.Value = true;
				return;
			}
			Client.DCA6().PWH1().Info.Value = true;
		}

		private void RMrq(object sender, EventArgs e)
		{
			// The sender must be a CommandEditBase, or the cast throws InvalidCastException. The
			// same handlers, this one included, are passed to the sender's four methods.
			CommandEditBase lcP = (CommandEditBase)sender;
			lcP.lvwn(OnValuePicked);
			lcP.ivw6(OnValueApplied);
			lcP.uvwX(RMrq);
			lcP.CvwL(wMUT);
		}

		public void aywv(EventHandler handler)
		{
			// The handler list is created on the first add, so removing or raising before that
			// does nothing.
			if (uyMv == null)
			{
				uyMv = new qVm();
			}
			uyMv.Add(handler, true);
		}

		public void wyws(EventHandler handler)
		{
			// The field is read into a local once, so the null check and the call use the same
			// list.
			qVm handlers = uyMv;
			if (handlers != null)
			{
				handlers.Remove(handler);
			}
		}

		private void lMr4(EventArgs args)
		{
			qVm handlers = uyMv;
			if (handlers != null)
			{
				handlers.Raise(this, args);
			}
		}

		public Quaratia.DocumentModel.Objects.DynamicPanel zMzx()
		{
			return RyMs;
		}

		/// <summary>
		/// Setting the same panel again does nothing, so no event fires. Passing null stops
		/// tracking: the old panel gets ay3H, no new panel is set up, and the event still fires.
		/// </summary>
		private void fMza(Quaratia.DocumentModel.Objects.DynamicPanel panel)
		{
			if (RyMs != panel)
			{
				if (RyMs != null)
				{
					cMpx().ay3H();
				}
				RyMs = panel;
				if (RyMs != null)
				{
					RyMs.InAllStatesMode = true;
					cMpx().dy38();
				}
				Client.UCAX();
				lMr4(EventArgs.Empty);
			}
		}

		internal bool UMzg()
		{
			if (mMz1() == null)
			{
				return false;
			}
			if (!Selection.IsEmpty())
			{
				return lMzk();
			}
			return true;
		}

		internal bool lMzk()
		{
			// Returns true only when rTqR finds a dynamic panel in the selection and it is the
			// tracked one.
			if (Wgh.zgc.rTqR<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection, out Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel))
			{
				return dynamicPanel == zMzx();
			}
			return false;
		}

		/// <summary>
		/// Returns null when no panel is tracked; otherwise it returns the panel's current state
		/// diagram.
		/// </summary>
		internal cYx mMz1()
		{
			Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = zMzx();
			if (dynamicPanel is null)
			{
				return null;
			}
			return dynamicPanel.CurrentPanelDiagram;
		}

		internal bool FMzQ()
		{
			return zMzx() != null;
		}

		internal bool BMzE()
		{
			if (!FMzQ())
			{
				return false;
			}
			return vFm.MFw.IsDiagramObjectSet(mMz1());
		}

		/// <summary>
		/// Returns false when no panel is tracked or its current diagram is set in vFm.MFw; only
		/// then does AML7 decide.
		/// </summary>
		internal bool OMzl()
		{
			if (!FMzQ())
			{
				return false;
			}
			if (vFm.MFw.IsDiagramObjectSet(mMz1()))
			{
				return false;
			}
			return AML7();
		}

		internal void iMrO(Quaratia.DocumentModel.Objects.DynamicPanel panel)
		{
			// The panel must not be null. The mode is set before the diagram opens, so the diagram
			// opens in all-states mode.
			panel.InAllStatesMode = true;
			eM6m(panel.CurrentPanelDiagram, null);
		}

		public static cYx NMrR(object item)
		{
			// A non-oJ2 item throws on the cast. A result that is not an oFz reaches vMrx as null.
			return vMrx(((oJ2)item).M0TD() as oFz);
		}
	}
}
