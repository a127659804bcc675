/*
 * A grid panel that puts a banner in a fixed 36-unit track and a content node that takes its id
 * from that content, and keeps the content's dirty flag in step with the team status for that id.
 * Setting Client moves the team-status subscription from the old client to the new one, and the
 * banner's events reinitialize the content and read its status again. X2o passes a value to the
 * editor and may then show a yes/no prompt.
 */
using System;
using System.Resources;
using System.Linq;
using System.Windows.Forms;
using Quaratia;
using Ppf;
using Quaratia.Data;
using Quaratia.Core;
using Quaratia.Platform;
using Microsoft.Win32;
using CeA;
using AppRuntime;
using Quaratia.Team;
using UVw;
using Quaratia.Platform.TeamStatus;
using h49;
using GnV;
using h2J;
using rQu;
using vzf;
using hVv;
namespace sQ7
{
	public class KQQ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		private readonly CeA.eeH banner;
		private Ppf.opO client;
		private GnV.JnP content;
		private h49.O4E editor;
		private bool suppressPrompt;

		public KQQ() : base()
		{
			VxDz.txDm.oWct5B();
			banner = new CeA.eeH();
			banner.MinimumHeight = 36.0;
			SubscribeBannerEvents();
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			// The second track is fixed at 36, which matches the banner's MinimumHeight set above.
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(36.0, double.MinValue) });
			AddControl(banner, true);
		}

		private void SubscribeBannerEvents()
		{
			banner.EyIR(new EventHandler<VariableEventArgs>(OnBannerAction));
			banner.dyIi(new EventHandler(OnBannerCheckOut));
			banner.qyIk(new EventHandler(OnBannerGetChanges));
			banner.ByIK(new EventHandler(OnBannerReload));
		}

		private void UnsubscribeBannerEvents()
		{
			banner.YyIx(new EventHandler<VariableEventArgs>(OnBannerAction));
			banner.DyIg(new EventHandler(OnBannerCheckOut));
			banner.nyI3(new EventHandler(OnBannerGetChanges));
			banner.AyIQ(new EventHandler(OnBannerReload));
		}

		public override void Dispose()
		{
			base.Dispose();
			// Setting Client to null goes through the setter, so the team-status handler is
			// removed from the old client.
			Client = null;
			f2d(null);
			UnsubscribeBannerEvents();
			UVw.iVn.lTKe(this);
		}

		public h49.O4E B28()
		{
			return editor;
		}

		public void f2d(h49.O4E a)
		{
			editor = a;
		}

		/// <summary>
		/// Client must be set before assigning Content, because the setter reads Client.PCAU(). The
		/// value must be a JnP; its Client is set before the cast is tried.
		/// </summary>
		public new rQu.ILayoutNode Content
		{
			get { return (rQu.ILayoutNode)content; }
			set
			{
				value.Client = Client;
				content = (JnP)value;
				value.SetIsDirty(Client.PCAU().Team.FvBh());
			}
		}

		public void w2l()
		{
			banner.gyIM(s2V());
			Invalidate(true, false);
			Content.Initialize();
			TeamItemStatus team = Client.PCAU().Team.BvsA(s2V());
			Content.SetIsDirty(!team.CanSubmit);
		}

		public Guid s2V()
		{
			return Content.GetId();
		}

		/// <summary>
		/// The handler is removed from the previous client before the field is replaced, so an old
		/// client never keeps calling back into this panel.
		/// </summary>
		public Ppf.opO Client
		{
			get { return this.client; }
			set
			{
				if (this.client != null)
					this.client.PCAU().Team.TvBu(new EventHandler<TeamPackageActionsEventArgs>(OnTeamStatusChanged));
				this.client = value;
				banner.Client = value;
				if (this.client != null)
					this.client.PCAU().Team.GvBJ(new EventHandler<TeamPackageActionsEventArgs>(OnTeamStatusChanged));
			}
		}

		protected override void BC23(EventArgs a)
		{
			base.BC23(a);
			// With no Host there is nothing to refresh.
			if (Host == null)
				return;
			Guid guid = s2V();
			_ = guid == Guid.Empty;
			Content.SetIsDirty(false);
			// When Team.FvBh() is false, the banner is hidden and the content stays not dirty.
			if (!Client.PCAU().Team.FvBh())
			{
				banner.Visible = false;
				return;
			}
			banner.Visible = true;
			banner.gyIM(s2V());
			TeamItemStatus team = Client.PCAU().Team.BvsA(s2V());
			Content.SetIsDirty(!team.CanSubmit);
		}

		private void OnTeamStatusChanged(object a, TeamPackageActionsEventArgs b)
		{
			// Events that do not match this content's id are ignored.
			if (!b.Y08e(s2V()))
				return;
			if (Client.rCA5().Wm04(s2V()) != null)
			{
				banner.gyIM(s2V());
				TeamItemStatus team = Client.PCAU().Team.BvsA(s2V());
				rQu.ILayoutNode view = Content;
				// Here the content is dirty unless the item is checked out or unsafe/conflicted,
				// not when CanSubmit is false as in the other handlers.
				view.SetIsDirty(!(team.IsCheckedOut || team.IsUnsafeOrConflicted));
			}
			else
			{
				// If no item is found for the id, the banner is cleared, the content is
				// deactivated when it is a JnP, and the editor gets ghAO(false).
				banner.fyI0();
				JnP jnP = Content as JnP;
				if (jnP != null)
					jnP.SetActive(false);
				B28().ghAO(false);
			}
		}

		private void OnBannerAction(object a, VariableEventArgs b)
		{
			if (B28().DialogResult != AxDialogResult.Cancel)
				Content.Invalidate();
		}

		private void OnBannerReload(object a, EventArgs b)
		{
			Content.Initialize();
		}

		private void OnBannerGetChanges(object a, EventArgs b)
		{
			Content.Initialize();
			TeamItemStatus team = Client.PCAU().Team.BvsA(s2V());
			Content.SetIsDirty(!team.CanSubmit);
		}

		private void OnBannerCheckOut(object a, EventArgs b)
		{
			Content.Initialize();
			TeamItemStatus team = Client.PCAU().Team.BvsA(s2V());
			Content.SetIsDirty(!team.CanSubmit);
		}

		/// <summary>
		/// When this is true, X2o returns without prompting.
		/// </summary>
		public bool M2e()
		{
			return suppressPrompt;
		}

		public void H2c(bool a)
		{
			this.suppressPrompt = a;
		}

		public void X2o(VariableEventArgs a)
		{
			B28().nCsg(a);
			// The checks run in this order and any one ends the call: a true value, team status
			// off, prompt suppressed, an item that is not new, checked out or unsafe/conflicted,
			// and finally no item for the id.
			if (a.Value)
				return;
			if (!Client.PCAU().Team.FvBh())
				return;
			if (M2e())
				return;
			TeamItemStatus team = Client.PCAU().Team.BvsA(s2V());
			if (!team.IsNew && !team.IsCheckedOut && !team.IsUnsafeOrConflicted)
				return;
			wzO item = Client.rCA5().Wm04(s2V());
			if (item == null)
				return;
			string text = item.rmhH();
			// The message suffix depends on which status holds; IsNew or IsCheckedOut take precedence over
			// IsUnsafeOrConflicted.
			if (team.IsNew || team.IsCheckedOut)
				text = string.Concat(text, hVv.VV2.DT1g(wxDc.FxDB.bJku(32930)));
			else if (team.IsUnsafeOrConflicted)
				text = string.Concat(text, hVv.VV2.DT1g(wxDc.FxDB.bJku(32966)));
			// If the user answers yes, the banner's FyIs is called; a no does nothing more.
			if (AppRuntime.AppHost.AskYesQuestion(string.Concat(text, wxDc.FxDB.bJku(2700), hVv.VV2.DT1g(wxDc.FxDB.bJku(33020))), AppRuntime.AppHost.DefaultCaption))
				banner.FyIs();
		}
	}
}
