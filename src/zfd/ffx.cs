using System;

namespace zfd
{
	/// <summary>
	/// Build C's password box: a framed control whose inner host (GOm.vOw) carries the platform's
	/// masked text editor (Ufs.MOz), with an error state and a hint shown while it is empty. Build
	/// A's twin is XU44.bU45; the sizes and fonts follow build C's text box (P0y.H0b).
	/// </summary>
	public class ffx : GnV.JnP
	{
		private readonly GOm.vOw innerBox;
		private readonly Ufs.MOz passwordInput;
		private bool error;
		private bool focused;
		private string hint;
		private Quaratia.Platform.ControlSize controlSize;
		private double lineHeight;
		private double verticalPadding;
		private double horizontalPadding;

		public ffx(Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Small)
		{
			VxDz.txDm.oWct5B();
			innerBox = new GOm.vOw();
			rCEj(true);
			innerBox.Cursor = bxT8.rxTa.FWC6();
			Cursor = bxT8.rxTa.FWC6();
			hs7F(Quaratia.Platform.BorderStyle.Fixed3D);
			passwordInput = AppRuntime.AppHost.Services.tClf<Ufs.MOz>(false, null, false);
			innerBox.fsOD(passwordInput);
			AddControl(innerBox, true);
			// Assigned directly, not through asRW, so the sizes are applied even when the requested
			// size is the field's default.
			controlSize = size;
			ApplyControlSize();
			innerBox.GotFocus += OnInnerBoxGotFocus;
			innerBox.LostFocus += OnInnerBoxLostFocus;
		}

		/// <summary>Whether the error state is drawn; the control is redrawn only on a change.</summary>
		public bool Error
		{
			get { return error; }
			set
			{
				if (error == value) return;
				error = value;
				Invalidate(false, false);
			}
		}

		public string Password
		{
			get { return passwordInput.Text; }
			set
			{
				passwordInput.Text = value;
				Invalidate(false, false);
			}
		}

		/// <summary>The password hashed for sending to the server (build A: mU83).</summary>
		public string rsRP()
		{
			return global::MelsaVan.Crypto.StringEncryption.Hash(Password);
		}

		/// <summary>The hashed password encrypted as logins store it (build A: UU8E).</summary>
		public string ysR3()
		{
			return global::MelsaVan.Crypto.StringEncryption.Encrypt(rsRP());
		}

		/// <summary>Sets the hint drawn while the password is empty.</summary>
		public void SsRy(string value)
		{
			hint = value;
			Invalidate(false, false);
		}

		/// <summary>Changes the control size; an unchanged size skips the font and layout work.</summary>
		public void asRW(Quaratia.Platform.ControlSize value)
		{
			if (controlSize == value) return;
			controlSize = value;
			ApplyControlSize();
		}

		/// <summary>
		/// Fills in the stand-in password that marks a stored password (the value that dMG stores
		/// for single sign-on logins), so the box does not look empty.
		/// </summary>
		public void TsOL()
		{
			Password = wxDc.FxDB.bJku(133312);
		}

		/// <summary>Whether the box holds the stand-in password that TsOL fills in.</summary>
		public bool JsRw()
		{
			return Password == wxDc.FxDB.bJku(133312);
		}

		public void ksOz()
		{
			Password = "";
		}

		public override GnV.JnP FocusTarget()
		{
			return innerBox.FocusTarget();
		}

		/// <summary>The editor gets the control's font; the line height is measured with it, plus one.</summary>
		public override pxAF.gxAJ Font
		{
			get { return base.Font; }
			set
			{
				base.Font = value;
				passwordInput.Font = value;
				lineHeight = GnV.JnP.AsDf("txpj", Font ?? AppRuntime.AppHost.Assets.BvNx(), 10000, true).Height + 1;
			}
		}

		/// <summary>
		/// The font is set before the height and the paddings, since setting it measures the line
		/// height that the layout uses.
		/// </summary>
		private void ApplyControlSize()
		{
			double height;
			if (controlSize == Quaratia.Platform.ControlSize.Micro)
			{
				Font = AppRuntime.AppHost.Assets.ovNQ();
				height = AppRuntime.AppHost.Assets.AvSh();
			}
			else if (controlSize == Quaratia.Platform.ControlSize.RegularDoubleTall)
			{
				Font = AppRuntime.AppHost.Assets.OvNJ();
				height = AppRuntime.AppHost.Assets.EvNp();
			}
			else if (controlSize == Quaratia.Platform.ControlSize.RegularDoubleTallRegularFont)
			{
				Font = AppRuntime.AppHost.Assets.BvNx();
				height = AppRuntime.AppHost.Assets.EvNp();
			}
			else
			{
				Font = AppRuntime.AppHost.Assets.BvNx();
				height = AppRuntime.AppHost.Assets.bvNL();
			}
			MinimumHeight = height;
			Height = height;
			verticalPadding = AppRuntime.AppHost.Assets.XveU(controlSize);
			horizontalPadding = AppRuntime.AppHost.Assets.zveY(controlSize);
			LayoutInnerBox();
		}

		/// <summary>
		/// The inner box is anchored to the bottom: its top is the height less the line height and
		/// the vertical padding, and it spans the width less both side paddings.
		/// </summary>
		private void LayoutInnerBox()
		{
			innerBox.Location = new global::Geometry.Vector2D(horizontalPadding - 2, Height - lineHeight - verticalPadding);
			global::Quaratia.SizeD size = new global::Quaratia.SizeD(Width - 2 * horizontalPadding, lineHeight);
			innerBox.MinimumSize = size;
			innerBox.Size = size;
		}

		protected override void OnResize(Uvp.DvW e)
		{
			base.OnResize(e);
			LayoutInnerBox();
		}

		private void OnInnerBoxGotFocus(object sender, EventArgs e)
		{
			focused = true;
			Invalidate(false, false);
			OnGotFocus(e);
			// The input then takes this control's text colour (A's bU45 does the same).
			passwordInput.wC1b(GetStyle());
		}

		private void OnInnerBoxLostFocus(object sender, EventArgs e)
		{
			focused = false;
			Invalidate(false, false);
			OnLostFocus(e);
		}

		/// <summary>
		/// Draws the text box frame of the control size (focused while the inner box has the focus)
		/// and, while the password is empty, the hint.
		/// </summary>
		public override void OnPaint(rvy.pvb e)
		{
			bool showHint = string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(hint);
			P0y.H0b.Yvjq(e.uvkq(), this, controlSize, focused, Error, true, false);
			base.OnPaint(e);
			if (!showHint) return;
			GxQJ.NxQk hintColor = norratra.HtN.avcn().TextBoxHintColor.Cm7N();
			bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
			norratra.HtN.Current.gveK(e.uvkq(), hint, Font, hintColor, format, IsEffectivelyActive() && !ReadOnly, innerBox.Bounds, false);
		}

		/// <summary>Unhooks the inner box's handlers before the base disposal.</summary>
		public override void Dispose()
		{
			innerBox.GotFocus -= OnInnerBoxGotFocus;
			innerBox.LostFocus -= OnInnerBoxLostFocus;
			base.Dispose();
		}
	}
}
