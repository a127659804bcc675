/*
 * Routes edit-menu clicks to Editor, applies or clears styles on selected objects through one
 * eh0.dht edit, and keeps Controller's combined style and the Capabilities in step with the
 * selection. Style changes collect objects into the edit, set each style inside guard scopes, then
 * reset the row heights of affected tables before OCQ5 hands the edit to Editor.mMUh. Several
 * handlers return early while flagA is set. The stateChanged delegate is updated with
 * compare-and-swap loops rather than a lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace iHx
{
	public partial class QHs : global::MelsaVan.Models.Grid.GridTrackSizeList, AXa.EXu, Ipz.apm, gXH.XXd, DxT6.rxTZ, uXQ.IMasterCacheEntry
	{
		#region Edit Menu

		/// <summary>
		/// With one or no selected object the click does nothing.
		/// </summary>
		private void AlignBottom_OnClicked(object sender, EventArgs e)
		{
			if (Editor.Selection.Count > 1)
				Editor.AlignObjects(Quaratia.Platform.Alignment.Bottom, Quaratia.Platform.Alignment.None);
		}

		/// <summary>
		/// Distribution runs only when Count &gt; 2, so with two or fewer objects selected the
		/// layout is left unchanged.
		/// </summary>
		private void DistributeHorizontally_OnClicked(object sender, EventArgs e)
		{
			if (Editor.Selection.Count > 2)
				Editor.DistributeObjects(Quaratia.Platform.Orientation.Horizontal);
		}

		private void DistributeVertically_OnClicked(object sender, EventArgs e)
		{
			if (Editor.Selection.Count > 2)
				Editor.DistributeObjects(Quaratia.Platform.Orientation.Vertical);
		}

		private void Cut_OnClicked(object sender, EventArgs e)
		{
			Editor.Cut();
		}

		private void Copy_OnClicked(object sender, EventArgs e)
		{
			Editor.Copy(false);
		}

		private void Paste_OnClicked(object sender, EventArgs e)
		{
			Editor.Paste(true);
		}

		private void Delete_OnClicked(object sender, EventArgs e)
		{
			Editor.Delete(true, null);
		}

		private void EditState_OnClicked(object sender, EventArgs e)
		{
			// If Capabilities hide the command, nothing changes. Otherwise EditState on the
			// Controller is set to the negation of a check that Wgh.zgc.WTqi runs over the current
			// selection.
			if (Quaratia.Platform.Controls.CapabilitiesHelper.Visible(Capabilities))
			{
				Controller[Quaratia.Constants.PName.EditState] =
					!Wgh.zgc.WTqi<YJv.oJ2>(Editor.Selection, new YgM.igb<YJv.oJ2, bool>(ck.cnw.cor));
			}
		}

		private void Limbo_OnClicked(object sender, EventArgs e)
		{
			Editor.Limbo();
		}

		private void AddStateInOutline_OnClicked(object sender, EventArgs e)
		{
			Client.DCA6().AddStateInOutline.Info.Value = true;
		}

		private void OpenPanelStates_OnClicked(object sender, EventArgs e)
		{
			// The direct cast throws InvalidCastException if the first selected object is not a
			// DynamicPanel.
			Quaratia.DocumentModel.Objects.DynamicPanel panel =
				(Quaratia.DocumentModel.Objects.DynamicPanel)Wgh.zgc.First<YJv.oJ2>(Editor.Selection);
			foreach (yYd.cYx diagram in panel.PanelDiagrams)
			{
				Client.DCAH(diagram.Vmsi().WCEd(), diagram.EmsJ(), false);
			}
			// The first diagram is opened once more after the loop, so it is the last one passed
			// to DCAH.
			yYd.cYx firstDiagram = Wgh.zgc.First<yYd.cYx>(panel.PanelDiagrams);
			Client.DCAH(firstDiagram.Vmsi().WCEd(), firstDiagram.EmsJ(), false);
		}

		private void PasteAsImage_OnClicked(object sender, EventArgs e)
		{
			Editor.PasteAsImage(true);
		}

		private void PasteAsPlainText_OnClicked(object sender, EventArgs e)
		{
			Editor.PasteAsPlainText(true);
		}

		private void PasteAsTable_OnClicked(object sender, EventArgs e)
		{
			Editor.PasteAsTable();
		}

		private void PasteAsAnnotation_OnClicked(object sender, EventArgs e)
		{
			Editor.PasteAsAnnotation();
		}

		private void PasteIncludingLocked_OnClicked(object sender, EventArgs e)
		{
			Editor.PasteIncludingLocked(true);
		}

		private void PasteStyle_OnClicked(object sender, EventArgs e)
		{
			Editor.PasteStyle();
			// The style is pasted first; DeselectAll runs afterwards so it sees the result.
			Editor.DeselectAll();
		}

		private void SelectAll_OnClicked(object sender, EventArgs e)
		{
			Editor.SelectAll();
		}

		private void SelectAllBelow_OnClicked(object sender, EventArgs e)
		{
			Editor.SelectAllBelow();
		}

		private void SelectAllAbove_OnClicked(object sender, EventArgs e)
		{
			Editor.SelectAllAbove();
		}

		private void OnCommandClicked(object sender, EventArgs e)
		{
			APo();
		}

		#endregion

		#region Styles

		/// <summary>
		/// Objects are filtered by ITqD first. Nothing happens if Editor.OCUj() is false or no
		/// objects remain.
		/// </summary>
		public void mkK(IEnumerable<YJv.oJ2> objects)
		{
			objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
			if (!Editor.OCUj() || Wgh.zgc.IsEmpty(objects))
				return;
			// The style has no parent and Placed forced to FALSE. ApplyStyle applies it
			// non-recursively and without override.
			HxxX.lxxp style = new HxxX.lxxp((gzw.qzn)null, wxDc.FxDB.bJku(19194), false);
			style.Placed = Quaratia.Constants.BoolOverride.FALSE;
			ApplyStyle(objects, style, false, false);
		}

		public void mkQ(IEnumerable<YJv.oJ2> objects)
		{
			objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
			if (!Editor.OCUj() || Wgh.zgc.IsEmpty(objects))
				return;
			// One edit gathers every cleared object, so OCQ5 commits the whole clear as a single
			// step.
			eh0.dht edit = new eh0.dht(null, true, null);
			ClearPlacedStyles(edit, objects);
			OCQ5(edit, false);
		}

		/// <summary>
		/// A Layer with a placed style has its children cleared, filtered by PlacementIgnored,
		/// before the layer itself. The edit arrives as object and is cast to ObjectStateEdit, so
		/// an edit of another type throws.
		/// </summary>
		private static void ClearPlacedStyles(object edit, IEnumerable<YJv.oJ2> objects)
		{
			foreach (YJv.oJ2 obj in objects)
			{
				HxxX.lxxp placed = obj.PlacedStyleToInherit;
				if (placed != null && obj is Quaratia.DocumentModel.Objects.Layer layer)
				{
					ClearPlacedStyles(edit, LJz.DiagramObjectExtensions.PlacementIgnored(layer.DiagramObjects));
				}

				HxxX.lxxp style = placed;
				if (placed is null)
				{
					// An object with no placed style gets a fresh style with Placed forced to TRUE
					// instead.
					style = new HxxX.lxxp((gzw.qzn)null, wxDc.FxDB.bJku(19220), false);
					style.Placed = Quaratia.Constants.BoolOverride.TRUE;
				}

				// The object is added to the edit before SetStyle runs, only when the computed
				// property edits pass the tTqa check. ApplyStyle uses the same order.
				List<dxd7.PropertyValue> edits = obj.GetEdit(style, false);
				if (Wgh.zgc.tTqa<dxd7.PropertyValue>(edits))
				{
					((ObjectEdits.ObjectStateEdit)edit).Add(obj);
					obj.SetStyle(edits, false);
				}
			}
		}

		public void qkE(HxxX.lxxp style, bool overrideStyle)
		{
			// Recursive application to the current selection, with the caller choosing whether to
			// override.
			ApplyStyle(Editor.GetSelection(), style, true, overrideStyle);
		}

		private void ApplyStyle(IEnumerable<YJv.oJ2> selection, HxxX.lxxp style, bool isRecursive = false, bool overrideStyle = false)
		{
			selection = Wgh.zgc.ITqD<YJv.oJ2>(selection);
			if (!Editor.OCUj() || Wgh.zgc.IsEmpty(selection))
				return;

			// applyNow stays true unless the editor's cMjt is an xSy with a non-null JyxP. In that
			// case ByOH decides, and a false result leaves the edit built but never passed to
			// OCQ5.
			bool applyNow = true;
			OSi.xSy outline = Editor.cMjt() as OSi.xSy;
			if (outline != null && outline.JyxP() != null)
				applyNow = outline.JyxP().ByOH();

			// The edit is seeded with every Connector in the active diagram, gathered through ATu5
			// and jTqX.
			eh0.dht edit = new eh0.dht(null, false,
				Wgh.zgc.jTqX<Quaratia.DocumentModel.Objects.Connector>(
					Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Connector>(Editor.GetActiveDiagram().DiagramObjects)));
			// Collects each styled object that is a Table, or whose R0Tc result is one, for the
			// row-height pass below.
			Jr9.brh<Quaratia.DocumentModel.Objects.Table> tables = new Jr9.brh<Quaratia.DocumentModel.Objects.Table>();

			foreach (YJv.oJ2 obj in selection)
			{
				List<dxd7.PropertyValue> edits = obj.GetEdit(style, isRecursive);
				if (Wgh.zgc.tTqa<dxd7.PropertyValue>(edits))
				{
					edit.Add(obj);
					Quaratia.DocumentModel.Objects.Table table = obj as Quaratia.DocumentModel.Objects.Table;
					if (!(obj is Quaratia.DocumentModel.Objects.Table))
						table = obj.R0Tc() as Quaratia.DocumentModel.Objects.Table;
					if (table != null)
						tables.Add(table);
					// Both scopes are disposed when SetStyle returns or throws.
					using (edit.cvyZ(obj, true))
					using (DvI.Yv1.Yv1T())
					{
						obj.SetStyle(edits, overrideStyle);
					}
				}
			}

			foreach (Quaratia.DocumentModel.Objects.Table table in tables)
			{
				// The table state is recorded in the edit before the row heights are shrunk to
				// their minimum.
				edit.Hvt5(table, new Quaratia.DocumentModel.Objects.Table.TableState(table));
				table.UpdateRowHeightsToMinimum();
			}

			if (applyNow)
				OCQ5(edit, false);
		}

		public void uCQU(HxxX.lxxp style)
		{
			// Ignored while flagA is set. Otherwise the style is applied non-recursively with
			// override forced on.
			if (flagA)
				return;
			ApplyStyle(Editor.GetSelection(), style, false, true);
		}

		#endregion

		#region Top-level overrides

		public kxTi.KxTy Controller
		{
			get => Client.Controller;
			// The setter discards its value. Reads always come from Client.
			set { }
		}

		public Quaratia.Platform.Controls.Capabilities Capabilities
		{
			get => Client.Capabilities;
			set => Client.Capabilities = value;
		}

		public HxxX.lxxp cCQD()
		{
			// Same combination RefreshBindings sends to Controller, over all properties, since the
			// filter is null.
			return LJz.DiagramObjectExtensions.CombineStyles(Editor.Selection, wxDc.FxDB.bJku(19242), null);
		}

		public bool jCQ6()
		{
			// Always false.
			return false;
		}

		public void XCQ4(EventHandler handler)
		{
			EventHandler current = stateChanged;
			EventHandler previous;
			do
			{
				previous = current;
				EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
				// If another thread changed stateChanged since it was read, CompareExchange
				// returns that newer delegate, which differs from previous, and the loop retries
				// the combine on it.
				current = Interlocked.CompareExchange(ref stateChanged, combined, previous);
			}
			while (!ReferenceEquals(current, previous));
		}

		public void YCQs(EventHandler handler)
		{
			EventHandler current = stateChanged;
			EventHandler previous;
			do
			{
				previous = current;
				// If handler is not in the list, Delegate.Remove returns the same delegate, and
				// the loop ends after one pass with nothing changed.
				EventHandler removed = (EventHandler)Delegate.Remove(previous, handler);
				current = Interlocked.CompareExchange(ref stateChanged, removed, previous);
			}
			while (!ReferenceEquals(current, previous));
		}

		#endregion

		#region Refresh

		private void OnPropertiesChanged(object sender, uv8.Tvu<Quaratia.Constants.PName> e)
		{
			// Only the property names carried by the event are refreshed.
			if (!flagA)
				RefreshProperties(e.TvPH());
		}

		private void OnEditorChanged(object sender, EventArgs e)
		{
			if (!flagA)
				RefreshBindings();
		}

		private void OnEditorUpdated(object sender, EventArgs e)
		{
			if (!flagA)
				RefreshBindings();
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			DvI.Yv1.ov1C(true);
			RefreshBindings();
			// Holds the single selected object; any count other than one leaves it null.
			attachedModel = Editor.Selection.Count != 1 ? null : Editor.Selection[0];
			// stateFlag blocks re-entry. If RCAO leads back to this handler, the nested call skips
			// RCAO.
			if (!stateFlag)
			{
				stateFlag = true;
				Client.RCAO(attachedModel);
				stateFlag = false;
			}
			APo();
			mge(false);
		}

		private void RefreshBindings()
		{
			// Returns early if Client.XCQZ() is true, Editor.vMLB() is non-null, or
			// Controller.CWD8() is another instance. This keeps a controller bound elsewhere from
			// being overwritten.
			if (Client.XCQZ() || Editor.vMLB() != null || !ReferenceEquals(Controller.CWD8(), this))
				return;

			// z3W holds the value of flagA for the duration of the block; the handlers that check
			// flagA skip work while it is set.
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(z3W), flagA))
			{
				// A non-editable editor yields Capabilities.None. The setter writes through to
				// Client.Capabilities.
				Capabilities = Editor.IsEditable()
					? LJz.DiagramObjectExtensions.Capabilities(Editor.Selection)
					: Quaratia.Platform.Controls.Capabilities.None;
				Controller.xWD3(LJz.DiagramObjectExtensions.CombineStyles(Editor.Selection, wxDc.FxDB.bJku(19242), null).SmBq());
			}
		}

		private void RefreshProperties(IEnumerable<Quaratia.Constants.PName> properties)
		{
			if (Client.XCQZ() || Editor.vMLB() != null || !ReferenceEquals(Controller.CWD8(), this))
				return;

			// Same guard and style push as RefreshBindings, but only for the given property names,
			// with l3B as the callback, and without touching Capabilities.
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(l3B), flagA))
			{
				Controller.xWD3(LJz.DiagramObjectExtensions.CombineStyles(Editor.Selection, wxDc.FxDB.bJku(19242), properties).SmBq());
			}
		}

		private void OnCapabilitiesChanged(object sender, EventArgs e)
		{
			Capabilities = Editor.Capabilities;
		}

		#endregion

		#region Edits

		public void RCQS(global::MelsaVanLib.Edits.CommandEditBase edit)
		{
			// Client.BCQf runs inside the Editor.HMUy scope. OCQ5 instead commits directly through
			// Editor.mMUh.
			using (Editor.HMUy())
			{
				Client.BCQf(this, edit);
			}
		}

		public void OCQ5(global::MelsaVanLib.Edits.CommandEditBase edit, bool flag = false)
		{
			Editor.mMUh(edit, flag);
		}

		#endregion

		#region Settings

		/// <summary>
		/// Plain getter and setter pairs over flagB through flagE, with no validation or change
		/// notification.
		/// </summary>
		public bool JCQF()
		{
			return flagB;
		}

		public void l3U(bool value)
		{
			flagB = value;
		}

		public bool BCQc()
		{
			return flagC;
		}

		public void e3Y(bool value)
		{
			flagC = value;
		}

		public bool vCQa()
		{
			return flagD;
		}

		public void H36(bool value)
		{
			flagD = value;
		}

		public bool dCQY()
		{
			return flagE;
		}

		public void E3r(bool value)
		{
			flagE = value;
		}

		#endregion

		#region Copy/Paste

		/// <summary>
		/// Programmatic Cut and Copy reuse the menu handlers, so both paths behave the same.
		/// </summary>
		public void Cut()
		{
			Cut_OnClicked(this, EventArgs.Empty);
		}

		public void Copy()
		{
			Copy_OnClicked(this, EventArgs.Empty);
		}

		#endregion
	}
}
