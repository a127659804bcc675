/*
 * Shows a grid of user entries, one row per item of LoginServerList, with address and status
 * columns, and lets the user add, edit, delete, clear credentials on, or mark a current entry.
 * Grid row i always stands for LoginServerList[i], so every add, remove or replace touches the
 * list and the grid together. Status text depends on User_Current, so changing it is followed by
 * RefreshCtrl. On closing, a result other than OK passes each entry added in this session to
 * n7l.f7j.xqTI. An OK result passes User_Current and the whole list to n7l.f7j instead.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
namespace Ev1
{
	public class Gvc : mEc.hEL
	{
		private wWE.mWT AddTypeList;
		private sWC.MWO BtnEdit;
		private sWC.MWO BtnDefault;
		private sWC.MWO BtnExit;
		private sWC.MWO BtnDelete;
		private rCi.QCX PanelUserList;
		
		/// <summary>
		/// Index-aligned with PanelUserList rows; getCurUser reads it by the grid's selected index.
		/// </summary>
		private readonly List<global::Quaratia.User> LoginServerList = new List<global::Quaratia.User>();
		/// <summary>
		/// Entries created in this session, kept so OnDialogClosing can pass them to n7l.f7j.xqTI
		/// when the dialog is not confirmed.
		/// </summary>
		private List<global::Quaratia.User> AddedServerList = new List<global::Quaratia.User>();
		/// <summary>
		/// Null means no choice yet; getUserStatus then falls back to the Guid from n7l.f7j.KqZp()
		/// for the marker.
		/// </summary>
		private global::Quaratia.User User_Current = null;
		
		private void InitializeComponent()
		{
			GridDefinitions.GridDefinition all_panel = new GridDefinitions.GridDefinition();
			all_panel.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star});
			all_panel.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
			all_panel.vYrz(5d);
			
			var labelRef = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			labelRef.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(113938));
			labelRef.Font = hOX.TOf.Current.YqaX();
			labelRef.PYL2(new NrVy.prKz(0d, 0d, 0d, 10d));
			
			var panel1 = new GridDefinitions.GridDefinition();
			panel1.tYj7(10d);
			panel1.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit});
			panel1.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star});
			
			var addButton = new ANq.vNu(t7O.c77.@add, DfF.nf1.i2JE(fraD.xraI.qESJ(37520)), new string[]{DfF.nf1.i2JE(fraD.xraI.qESJ(114006)), DfF.nf1.i2JE(fraD.xraI.qESJ(114046))}, 44d);
			AddTypeList = addButton.SelectList;
			AddTypeList.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(114086));
			AddTypeList.WYJE(new EventHandler<B5z.g5l>(AddTypeList_SelectionChanged));
			
			var btnEdit = new aWF.aW1(t7O.c77.edit_state, DfF.nf1.i2JE(fraD.xraI.qESJ(83564)), 5d);
			btnEdit.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(114112));
			BtnEdit = btnEdit;
			BtnEdit.eYmH(new EventHandler<P57.H55>(BtnEdit_Click));
			
			var btnDefault = new aWF.aW1(t7O.c77.make_default, DfF.nf1.i2JE(fraD.xraI.qESJ(114140)), 5d);
			btnDefault.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(114168));
			BtnDefault = btnDefault;
			BtnDefault.eYmH(new EventHandler<P57.H55>(BtnDefault_Click));
			
			var btnExit = new aWF.aW1(t7O.c77.exit, DfF.nf1.i2JE(fraD.xraI.qESJ(114260)), 5d);
			btnExit.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(114280));
			BtnExit = btnExit;
			BtnExit.eYmH(new EventHandler<P57.H55>(BtnExit_Click));
			
			var btnDelete = new aWF.aW1(t7O.c77.delete, DfF.nf1.i2JE(fraD.xraI.qESJ(112656)), 5d);
			btnDelete.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(112656));
			BtnDelete = btnDelete;
			
			var deleteHolder = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
			deleteHolder.HorizontalAlignment = LayoutAlignment.Far;
			deleteHolder.Content = BtnDelete;
			BtnDelete.eYmH(new EventHandler<P57.H55>(BtnDelete_Click));
			
			panel1.LYU6(new Qw3.kwG[]{addButton, BtnEdit, BtnDefault, BtnExit, deleteHolder});
			
			PanelUserList = new rCi.QCX();
			PanelUserList.Header = new string[]{DfF.nf1.i2JE(fraD.xraI.qESJ(114328)), DfF.nf1.i2JE(fraD.xraI.qESJ(31266))};
			PanelUserList.hYGq(false);
			PanelUserList.HYGi(false);
			PanelUserList.xYGS(false);
			PanelUserList.BYjk(0, 200d);
			PanelUserList.BYjk(1, 300d);
			PanelUserList.LY2E(new EventHandler(PanelUserList_SelectionChanged));
			PanelUserList.oY2J(new EventHandler(PanelUserList_EditStateChanged));
			PanelUserList.AY2S(new EventHandler(PanelUserList_DeleteStateChanged));
			PanelUserList.zY2u(new EventHandler<M52.L5O<Qw3.kwG>>(PanelUserList_RowActivated));
			
			all_panel.LYU6(new Qw3.kwG[]{labelRef, panel1, PanelUserList});
			Content = all_panel;
		}

		/// <summary>
		/// Appends without clearing, so calling it twice would duplicate every row.
		/// </summary>
		private void LoadUsers()
		{
			LoginServerList.AddRange(n7l.f7j.hqZa());
			LoginServerList.ForEach(AddUserRow);
			PanelUserList.FYOG(0);
		}

		/// <summary>
		/// Rebuilds all rows from the list so status markers reflect the current User_Current, then
		/// reselects the given row.
		/// </summary>
		private void RefreshCtrl(int position = 0)
		{
			PanelUserList.sY7W();
			LoginServerList.ForEach(AddUserRow);
			PanelUserList.FYOG(position);
			PanelUserList.dY7H();
		}

		private void AddUser(global::Quaratia.User p)
		{
			LoginServerList.Add(p);
			AddUserRow(p);
			AddedServerList.Add(p);
		}

		private void AddUserRow(global::Quaratia.User loginServer)
		{
			AddRow(getUserAddress(loginServer), getUserStatus(loginServer));
		}

		private void AddRow(string address, string status)
		{
			PanelUserList.mYj0(new string[]{address, status});
		}
		
		/// <summary>
		/// The current user is read before RemoveAt, since afterwards the same index points at the
		/// next entry.
		/// </summary>
		private void DeleteUser(int delIndex)
		{
			Guid deletedGuid = getCurUser().GetSid();
			AddedServerList.Remove(getCurUser());
			LoginServerList.RemoveAt(delIndex);
			PanelUserList.hYjB(delIndex);
			
			if (deletedGuid != n7l.f7j.KqZp())
				return;
			
			// With Email checked on entry 0 and at least two entries left, entry 1 becomes current
			// and row 1 is selected.
			if (hUM.aUs.D2qK(LoginServerList[0].Email) && FHt.jHD.Count(LoginServerList) > 1) {
				User_Current = LoginServerList[1];
				RefreshCtrl(1);
			} else {
				User_Current = LoginServerList[0];
				RefreshCtrl(0);
			}
		}

		private void EditUser()
		{
			var edited = getCurUser().Clone();
			// Continues after a non-OK dialog result when the clone has login type 0 and is logged
			// in.
			if (aQn.sQx.kGwi(edited, false, false, false) != AxDialogResult.OK && !(edited.GetLoginType() == 0 && edited.IsLoggedIn()))
				return;
			
			// Selection is captured before the list changes so the refresh restores the same row.
			int selection = PanelUserList.EYO7();
			FHt.jHD.Replace(LoginServerList, getCurUser(), edited);
			RefreshCtrl(selection);
		}

		/// <summary>
		/// An Email for which D2qK holds gets an empty status; otherwise the display name, plus a
		/// marker for the current sid, plus a bracketed note when not logged in.
		/// </summary>
		private string getUserStatus(global::Quaratia.User p)
		{
			if (hUM.aUs.D2qK(p.Email))
				return "";
			
			string strDef = p.DisplayName;
			Guid defaultGuid = (User_Current != null ? User_Current.GetSid() : n7l.f7j.KqZp());
			if (p.GetSid() == defaultGuid) {
				strDef = string.Concat(strDef, fraD.xraI.qESJ(114344));
			}
			if (!p.IsLoggedIn()) {
				strDef = string.Concat(strDef, fraD.xraI.qESJ(22062), DfF.nf1.i2JE(fraD.xraI.qESJ(114368)), fraD.xraI.qESJ(22070));
			}
			return strDef;
		}
		
		private string getUserAddress(global::Quaratia.User p)
		{
			if (p.IsQuaratia()) {
				return DfF.nf1.i2JE(fraD.xraI.qESJ(114392));
			}
			return p.Host;
		}

		private void PanelUserList_RowActivated(object sender, M52.L5O<Qw3.kwG> e)
		{
			EditUser();
		}

		private void PanelUserList_DeleteStateChanged(object sender, EventArgs e)
		{
			BtnDelete.VYLW(PanelUserList.lYOV());
		}

		private void PanelUserList_EditStateChanged(object sender, EventArgs e)
		{
			BtnEdit.VYLW(PanelUserList.UYOb());
		}

		private void PanelUserList_SelectionChanged(object sender, EventArgs e)
		{
			// Passes true only when a row past the first is selected.
			PanelUserList.qYOD(PanelUserList.EYO7() > 0);
			
			bool canMakeDefault;
			if (PanelUserList.EYO7() == 0) {
				canMakeDefault = !hUM.aUs.D2qK(getCurUser().Email);
			} else {
				canMakeDefault = true;
			}
			BtnDefault.VYLW(canMakeDefault);
		}

		private void BtnDelete_Click(object sender, P57.H55 e)
		{
			// Example: deleting index 3 of 4 leaves Count 3, and the refresh selects Min(3, 2) =
			// 2.
			int delIndex = PanelUserList.EYO7();
			Guid selectedGuid = getCurUser().GetSid();
			
			if (User_Current != null && selectedGuid == User_Current.GetSid()) {
				User_Current = null;
			}
			if (getCurUser().GetSid() == n7l.f7j.KqZp()) {
				User_Current = LoginServerList[0];
			}
			
			DeleteUser(delIndex);
			RefreshCtrl(Math.Min(delIndex, LoginServerList.Count - 1));
		}
		
		private global::Quaratia.User getCurUser()
		{
			// A selection of -1 or past the end makes the List indexer throw
			// ArgumentOutOfRangeException.
			return LoginServerList[PanelUserList.EYO7()];
		}

		public global::Quaratia.User Y79y()
		{
			return User_Current;
		}

		private void BtnDefault_Click(object sender, P57.H55 e)
		{
			User_Current = getCurUser();
			RefreshCtrl(PanelUserList.EYO7());
		}

		private void BtnExit_Click(object sender, P57.H55 e)
		{
			int selection = PanelUserList.EYO7();
			// Guards against no selection before indexing the list.
			if (selection < 0 || selection >= LoginServerList.Count)
				return;
			
			LoginServerList[selection].ClearCredentials();
			RefreshCtrl(selection);
		}

		private void BtnEdit_Click(object sender, P57.H55 e)
		{
			EditUser();
		}

		private void AddTypeList_SelectionChanged(object sender, B5z.g5l e)
		{
			int newId = n7l.f7j.WqTE();
			// Any nonzero choice index makes an Enterprise entry; index 0 makes an Account entry.
			var loginType = (AddTypeList.sYSN() != 0 ? LoginType.Enterprise : LoginType.Account);
			var userNew = new global::Quaratia.User(newId, loginType, Guid.NewGuid());
			AddTypeList.sYUa();
			
			if (aQn.sQx.kGwi(userNew, false, false, false) == AxDialogResult.OK || n7l.f7j.DqTJ(newId) != null) {
				AddUser(userNew);
				RefreshCtrl(FHt.jHD.Count(LoginServerList) - 1);
				
				// With exactly two entries, the new one becomes current when D2qK holds for the
				// Email of QqZB().
				if (LoginServerList.Count == 2 && hUM.aUs.D2qK(n7l.f7j.QqZB().Email)) {
					User_Current = userNew;
					RefreshCtrl(1);
				}
			}
			
			AddTypeList.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(37520));
		}

		private void OnDialogClosing(object sender, f5i.F5X e)
		{
			if (D7NI().m7CM() != AxDialogResult.OK) {
				foreach (var added in AddedServerList) {
					n7l.f7j.xqTI(added);
				}
				return;
			}
			
			if (User_Current != null) {
				n7l.f7j.nqZb(User_Current);
			}
			n7l.f7j.WqTc(LoginServerList);
			arKb.wrKV.ynx5(true, false);
		}
	}
}
