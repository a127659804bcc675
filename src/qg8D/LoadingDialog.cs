/*
 * Provides a base for small notification popups with an error icon, a localized title, a message,
 * a close button and an action button whose click subclasses handle. The constructor picks
 * platform-dependent chrome, sizes the popup from how the message wraps at 215 units, then builds
 * a one-row, three-column grid. Show starts an auto-hide timer; each tick hides the popup when
 * AutoHide is set and YOs7() returns false. Hide stops, unhooks and disposes that timer.
 */
namespace qg8D
{
	using System;
	using Quaratia.Platform;

	public abstract class LoadingDialog : KUeR.rUeC
	{
		/// <summary>
		/// Created once in the constructor and disposed in Hide.
		/// </summary>
		private readonly zUR5.xURP hideTimer;

		private BUaS.PUaZ icon;

		private nUd5.yUdP title;

		/// <summary>
		/// Protected, so subclasses can reach the message label.
		/// </summary>
		protected nUd5.yUdP text;

		private POVA.mOVO closeButton;

		private oOIL.zOIq actionButton;

		private bool autoHide;

		private int autoHideDelay;

		public bool AutoHide
		{
			get
			{
				return autoHide;
			}
			set
			{
				autoHide = value;
			}
		}

		public int AutoHideDelay
		{
			get
			{
				return autoHideDelay;
			}
			set
			{
				autoHideDelay = value;
			}
		}

		/// <summary>
		/// Subclasses supply the action button's behaviour; BuildLayout wires this handler to the
		/// button.
		/// </summary>
		protected abstract void OnActionClicked(object sender, b14t.c14w e);

		protected LoadingDialog(string titleId, string message, bool buttonIsVisible, string actionTextId)
		{
			autoHide = true;
			autoHideDelay = 5000;
			WU0q(false);
			vU09(false);
			// Windows gets square corners and a single border; other systems get a 3-unit radius
			// and no border.
			bool isWindows = B12G.C123.Information.oLJQ() == OS.PC;
			CornerRadius = isWindows ? 0 : 3;
			cU05.EU29(true);
			DLlo(lLQ0.ELQe.ULf1(131048));
			eOsH(isWindows ? BorderStyle.Single : BorderStyle.None);
			WU0A(isWindows);
			cU05.bUJG(false);
			cU05.bU2I(true);
			cU05.MUJa(false);
			// The timer is created while AutoHideDelay still holds its 5000 default.
			hideTimer = B12G.C123.h12m(AutoHideDelay, true, new EventHandler(OnHideTimerTick), lLQ0.ELQe.ULf1(131106), false);
			global::Geometry.Size2D unwrappedSize = XOFN.YOFg.bOFb(message, gUig.yUir.Current.TUYB(), 10000d, true);
			global::Geometry.Size2D wrappedSize = XOFN.YOFg.bOFb(message, gUig.yUir.Current.TUYB(), 215d, true);
			// The message is measured unwrapped and wrapped at 215, the text panel's width; if it
			// wraps the extra height is 45, otherwise 30, so a wrapped height of 40 gives a 360 by
			// 85 popup.
			int extraHeight = unwrappedSize.Width > 215d ? 45 : 30;
			global::Geometry.Size2D size = new global::Geometry.Size2D(360d, wrappedSize.Height + extraHeight);
			Size = size;
			BO9L(size);
			cU05.wUJe(new global::Geometry.Size2D?(size));
			BuildLayout(titleId, message, buttonIsVisible, actionTextId);
		}

		private void BuildLayout(string titleId, string message, bool buttonIsVisible, string actionTextId)
		{
			Padding = new BAW8.BoundingBox(10d, 7d, 5d, 0d);
			HorizontalAlignment = LayoutAlignment.Fill;

			WUWq.GridDefinition layout = new WUWq.GridDefinition();
			// One row as tall as yO9v() less the top and bottom padding, and three columns filled
			// in order by the icon panel, text panel and button grid.
			layout.bUWD(new iU02.GridSize[] { iU02.GridSize.Fixed(yO9v() - (Padding.Top + Padding.Bottom), double.MinValue) });
			layout.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
			layout.PUWJ(10d);

			icon = new BUaS.PUaZ();
			icon.dUaa(false);
			icon.SUa2(false);
			icon.aUk9(global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PrepareImage(pU1q.HU1M.valdero_error, "", 0, true));
			icon.BO9L(new global::Geometry.Size2D(20d, 20d));

			vUEa.oUEl iconPanel = new vUEa.oUEl(LayoutAlignment.Fill, LayoutAlignment.Fill, default(BAW8.BoundingBox));
			iconPanel.VerticalAlignment = LayoutAlignment.Near;
			iconPanel.HorizontalAlignment = LayoutAlignment.Fit;
			iconPanel.Content = icon;

			hOM0.wOMe textPanel = new hOM0.wOMe(true, 0d, true, null);
			textPanel.RO9Q(215d);
			textPanel.EO9n(78d);

			title = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			title.BUmq(ControlSize.Small);
			title.Font = gUig.yUir.Current.TUYB().GAo7();
			title.Text = AIVB.sIVi.UIVh(titleId);

			text = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			text.BUmq(ControlSize.Small);
			// Only closing paragraph tags are removed; any opening tags stay in the text.
			text.Text = message.Replace("</p>", "");

			textPanel.WOFX(new XOFN.YOFg[] { title, text });

			WUWq.GridDefinition buttonLayout = new WUWq.GridDefinition();
			buttonLayout.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			buttonLayout.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy });

			closeButton = new POVA.mOVO();
			closeButton.BO9L(new global::Geometry.Size2D(20d, 20d));
			closeButton.UO9S(false);
			// Only the close button's visibility follows buttonIsVisible; the action button is
			// always added.
			closeButton.Visible = buttonIsVisible;
			closeButton.GOLJ(new EventHandler<b14t.c14w>(OnCloseClicked));

			vUEa.oUEl closePanel = new vUEa.oUEl(LayoutAlignment.Fill, LayoutAlignment.Fill, default(BAW8.BoundingBox));
			closePanel.VerticalAlignment = LayoutAlignment.Fit;
			closePanel.HorizontalAlignment = LayoutAlignment.Far;
			closePanel.Content = closeButton;
			closePanel.Padding = new BAW8.BoundingBox(0d, 0d, 2d, 0d);

			actionButton = new oOIL.zOIq();
			actionButton.CornerRadius = 2d;
			actionButton.JOyk(true);
			actionButton.BO9L(new global::Geometry.Size2D(85d, 20d));
			actionButton.KO99(new BAW8.BoundingBox(0d, 0d, 5d, 0d));
			actionButton.Text = AIVB.sIVi.UIVh(actionTextId);
			actionButton.GOLJ(new EventHandler<b14t.c14w>(OnActionClicked));

			vUEa.oUEl actionPanel = new vUEa.oUEl(LayoutAlignment.Fill, LayoutAlignment.Fill, default(BAW8.BoundingBox));
			actionPanel.VerticalAlignment = LayoutAlignment.Far;
			actionPanel.HorizontalAlignment = LayoutAlignment.Fit;
			actionPanel.UO9S(true);
			actionPanel.Content = actionButton;
			actionPanel.Padding = new BAW8.BoundingBox(0d, 0d, 0d, 8d);

			buttonLayout.WOFX(new XOFN.YOFg[] { closePanel, actionPanel });
			layout.WOFX(new XOFN.YOFg[] { iconPanel, textPanel, buttonLayout });
			Content = layout;
		}

		private void OnCloseClicked(object sender, b14t.c14w e)
		{
			Hide();
		}

		private void OnHideTimerTick(object sender, EventArgs e)
		{
			if (!YOs7() && AutoHide)
			{
				Hide();
			}
		}

		public override void Show(global::Quaratia.Geometry.Vector2D location)
		{
			base.Show(location);
			// The current AutoHideDelay is passed here, so a value set after construction is the
			// one given at Show time.
			hideTimer.bFxM(AutoHideDelay);
			hideTimer.Start();
		}

		public override void Hide()
		{
			// Nothing is done for a popup that is not visible, so the timer is left untouched.
			if (!Visible)
			{
				return;
			}
			hideTimer.Stop();
			hideTimer.JFxL(new EventHandler(OnHideTimerTick));
			hideTimer.Dispose();
			base.Hide();
		}
	}
}
