/*
 * Provides an abstract panel base, typed by its model, that shows a title label and can also host
 * a content control with an OK button, a cancel link and a small header tag. CreateButtons and
 * CreateTitleLabel build the fixed controls and must run before Vhmi, LayoutContent or the hit
 * tests, which use those fields without null checks. Vhmi installs or clears the content, shows or
 * hides the buttons and lays everything out. chmd() reports whether content is present, and
 * painting, hit testing, height and the control list from nC4T all branch on it. The OK button and
 * cancel link forward to the model, mCRh shows the tag while its point lies in the header, and
 * GCRd hides it.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace aT1
{
	public abstract class wTg<XT5> : OTJ.ATN<XT5> where XT5 : fQd.wQx
	{
		private V0H.TextLabel _titleLabel;

		protected GnV.JnP _accessoryControl;

		private GnV.JnP _content;

		protected Eff.wfO _okButton;

		protected GnV.JnP _headerTag;

		protected Eff.wfO _cancelLink;

		/// <summary>
		/// Lower bound for the content height in GetContentAreaHeight. Vhmi sets it on every call,
		/// including when it clears the content.
		/// </summary>
		private double _minimumContentHeight;

		[System.Runtime.CompilerServices.SpecialName]
		protected abstract double GetHeaderHeight();
  
		public abstract void QC4V();

		[System.Runtime.CompilerServices.SpecialName]
		protected ETU.jTp<XT5> GetModel()
		{
			return (ETU.jTp<XT5>)jhWd();
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected hdw.Xdn GetClient()
		{
			return Aes().GetController().Client;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static pxAF.gxAJ MhmE()
		{
			return norratra.HtN.Current.BvNx();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool Hhml()
		{
			return GetModel().chmy();
		}

		public override bool IsActive
		{
			get { return GetModel().mCRX(); }
		}

		protected wTg(tQX.ElementBase a): base(a)
		{
			VxDz.txDm.oWct5B();
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected V0H.TextLabel GetTitleLabel()
		{
			return _titleLabel;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void SetTitleLabel(V0H.TextLabel label)
		{
			_titleLabel = label;
		}

		public void nhmJ()
		{
			// Calls QC4V only when the content state and IsActive disagree, so repeated calls with
			// matching states do nothing.
			if (chmd() != IsActive)
			{
				QC4V();
			}
		}
	
		protected void OnActivateRequested(object sender, System.EventArgs e)
		{
			if (Host.Js2G() == null)
			{
				return;
			}
			if (Aes().Current)
			{
				return;
			}
			// Activation goes ahead only if the host's current element is this panel or accepts it
			// through IsDescendantOf.
			if (!ReferenceEquals(Host.Js2G(), this) && !Host.Js2G().IsDescendantOf(this))
			{
				return;
			}
			Aes().GetController().NFg(Aes());
		}

		public virtual bool LC4L(global::Geometry.Vector2D a)
		{
			return true;
		}

		/// <summary>
		/// Builds the label, stores it, hooks UpdateTitleLabelState through vsdj and the mouse-down
		/// handler, then adds it. GetTitleLabel returns null until this runs, and YCRk reads its
		/// bounds without a null check.
		/// </summary>
		protected void CreateTitleLabel(string text = "")
		{
			V0H.TextLabel label = new V0H.TextLabel(text, MhmE(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
			label.SetStyleName(wxDc.FxDB.bJku(63758));
			SetTitleLabel(label);
			GetTitleLabel().vsdj(UpdateTitleLabelState);
			GetTitleLabel().MouseDown += new System.EventHandler<QvZ.Sv4>(OnTitleLabelMouseDown);
			AddControl(GetTitleLabel(), true);
		}
	
		protected void OnTitleLabelMouseDown(object sender, QvZ.Sv4 e)
		{
			// Mouse-down on the title selects the model only when cex().OCUj() allows it and IsActive
			// is false.
			if (!cex().OCUj())
			{
				return;
			}
			if (IsActive)
			{
				return;
			}
			GetModel().GC4Z(true, false);
			((fQd.wQx)UhWH()).TH0(GetModel());
			// After selecting, the event's flag is set through evkM only when the model's EhWq
			// check is false.
			if (GetModel().EhWq())
			{
				return;
			}
			e.evkM(true);
		}
	
		private void UpdateTitleLabelState(object sender, System.EventArgs e)
		{
			// The flag is true only while no content is installed, RsoB holds and the panel is
			// effectively active, so installed content always clears it.
			GetTitleLabel().jvrC(!chmd() && GetTitleLabel().RsoB() && IsEffectivelyActive());
			GetTitleLabel().Invalidate(false, false);
		}
	
		public override void uC2K(QvZ.Sv4 a)
		{
			base.uC2K(a);
		}

		/// <summary>
		/// The hit area is the union of the title label, the header tag when it is visible, and the
		/// accessory control when it exists and is visible.
		/// </summary>
		protected override bool YCRk(global::Geometry.Vector2D a)
		{
			gxqi.Qxqy bounds = GetTitleLabel().Bounds;
			if (bounds.Contains(a))
			{
				return true;
			}
			if (_headerTag.Visible)
			{
				bounds = _headerTag.Bounds;
				if (bounds.Contains(a))
				{
					return true;
				}
			}
			if (_accessoryControl == null || !_accessoryControl.Visible)
			{
				return false;
			}
			bounds = _accessoryControl.Bounds;
			return bounds.Contains(a);
		}

		internal override void VCRx(global::Geometry.Vector2D a)
		{
			base.VCRx(a);
			if (!IsActive)
			{
				return;
			}
			// While the tag is visible, a call here with IsActive true is passed to the OK button.
			if (_headerTag.Visible)
			{
				_okButton.PerformClick();
			}
		}

		private void OnOkButtonClick(object sender, C20.a2t e)
		{
			GetModel().LhmM();
		}
    
		public virtual void UC4B(object a, C20.a2t b)
		{
			GetModel().tC49();
		}

		protected override void OnResize(Uvp.DvW a)
		{
			base.OnResize(a);
		}

		/// <summary>
		/// Content is inset 16 on each side and placed 10 below the header, and the buttons sit in
		/// a 50-unit band under it. Example: Width 300, header 40, content height 80 and OK height
		/// 24 give content at (16, 50) with width 268 and bottom 130, so OK Y = 130 + 50 - 24 - 12
		/// = 144.
		/// </summary>
		protected void LayoutContent()
		{
			GetContent().Width = Width - 32.0;
			GetContent().Location = new global::Geometry.Vector2D(16.0, GetHeaderHeight() + 10.0);
			_cancelLink.X = 16.0;
			_cancelLink.Y = GetContent().Bottom + 50.0 - _cancelLink.Height - 14.0;
			_okButton.X = GetContent().Right - _okButton.Width;
			_okButton.Y = GetContent().Bottom + 50.0 - _okButton.Height - 12.0;
			// Centers the tag horizontally and rests its bottom on the header line. With Width 300
			// and the 46-wide tag, X = floor(150 - 23) = 127.
			_headerTag.Location = new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Floor(Width / 2.0 - _headerTag.Width / 2.0), GetHeaderHeight() - _headerTag.Height);
		}

		public override void OnPaint(rvy.pvb a)
		{
			base.OnPaint(a);
			// A 1-unit separator is drawn along the header's bottom edge only while content is
			// present.
			if (chmd())
			{
				a.uvkq().oCyy(new global::Strokes.StrokePen(norratra.HtN.avcn().ACeh(), 1.0), new global::Geometry.Vector2D(0.0, GetHeaderHeight()), new global::Geometry.Vector2D(Width, GetHeaderHeight()));
			}
			// When Ohmm holds, a 2-unit accent border is drawn; otherwise a 1-unit border is drawn
			// only if mCRX holds. Both rectangles start at jhWd().bhW1() and reduce the height by
			// jhWd().mhWE().
			if (GetModel().Ohmm())
			{
				a.uvkq().JCyH(new global::Strokes.StrokePen(norratra.HtN.avcn().PrimaryUiAccentColor, 2.0), new gxqi.Qxqy(0.0, jhWd().bhW1(), Width, Height - jhWd().mhWE()));
			}
			else if (GetModel().mCRX())
			{
				a.uvkq().JCyH(new global::Strokes.StrokePen(norratra.HtN.avcn().ACeh(), 1.0), new gxqi.Qxqy(0.0, jhWd().bhW1(), Width, Height - jhWd().mhWE()));
			}
		}
	
		[System.Runtime.CompilerServices.SpecialName]
		protected GnV.JnP GetContent()
		{
			return _content;
		}
	
		[System.Runtime.CompilerServices.SpecialName]
		protected void SetContent(GnV.JnP content)
		{
			// The old content goes to cC2p before the field is replaced, so swapping contents
			// leaves only the new one added. Passing null just removes the old one.
			if (_content != null)
			{
				cC2p(_content);
			}
			_content = content;
			if (_content != null)
			{
				AddControl(_content, true);
			}
		}
	
		[System.Runtime.CompilerServices.SpecialName]
		public bool chmd()
		{
			return GetContent() != null;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public double QhmH()
		{
			return _minimumContentHeight;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetMinimumContentHeight(double height)
		{
			_minimumContentHeight = height;
		}

		/// <summary>
		/// All three controls start hidden. Vhmi later shows the OK button and cancel link, and
		/// only mCRh makes the tag visible. The cancel link calls UC4B and the OK button calls
		/// OnOkButtonClick; these forward to the model's tC49 and LhmM.
		/// </summary>
		protected void CreateButtons()
		{
			Eff.wfO cancelLink = new Eff.wfO("", ControlSize.Mini, false, true, ControlContext.Panel)
			{
				Link = true
			};
			cancelLink.NsGz(true);
			_cancelLink = cancelLink;

			Eff.wfO okButton = new Eff.wfO();
			okButton.Qs8T(false);
			okButton.EsQz(CustomDrawType.OK);
			okButton.Width = 74.0;
			_okButton = okButton;

			_headerTag = new GnV.JnP
			{
				Size = new global::Quaratia.SizeD(46.0, 17.0)
			};

			AddControls(new GnV.JnP[] { _cancelLink, _okButton, _headerTag });
			_cancelLink.Visible = false;
			_okButton.Visible = false;
			_headerTag.Visible = false;
			_headerTag.KeyPress += OnHeaderTagPaint;
			_cancelLink.osDP(UC4B);
			_okButton.osDP(OnOkButtonClick);
		}
	
		public void Vhmi(GnV.JnP content, bool useAlternateLabels = false, double minimumHeight = 0.0)
		{
			SetMinimumContentHeight(minimumHeight);
			SetContent(content);
			// Clearing the content hides every action control and skips layout. The minimum height
			// set above stays stored.
			if (content == null)
			{
				_cancelLink.Visible = false;
				_okButton.Visible = false;
				_headerTag.Visible = false;
				return;
			}
			_headerTag.Visible = false;
			_cancelLink.Visible = true;
			_okButton.Visible = true;
			// useAlternateLabels switches both texts together to a second pair of lookups.
			_okButton.Text = useAlternateLabels ? hVv.VV2.DT1g(wxDc.FxDB.bJku(92930)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(92918));
			_cancelLink.Text = ((!useAlternateLabels) ? hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(68986)));
			LayoutContent();
		}
	
		/// <summary>
		/// Fills the tag with a rounded accent shape of radius 3. It then strokes two lines from
		/// the floored fWyR() point of a 6 by 3 box to that box's bottom corners, and draws the
		/// same looked-up text as the default OK label, inset 12 from the left.
		/// </summary>
		private void OnHeaderTagPaint(object sender, rvy.pvb e)
		{
			Ix7j.jx7C graphics = e.uvkq();
			gxqi.Qxqy bounds = _headerTag.ClientRectangle;
			graphics.gCy3(new bxAi.MxAy(norratra.HtN.avcn().PrimaryUiAccentColor), rxAc.PathData.FromRoundedCorners(bounds, 3.0, new global::Quaratia.RectD(0.0), BoxModel.BorderBox, Position.TopLeft));
			gxqi.Qxqy arrow = new gxqi.Qxqy(bounds.X + 6.0, bounds.fWya() - 1.0, 6.0, 3.0);
			nxAg.NxAU color = nxAg.NxAU.gmHA();
			global::Strokes.StrokePen pen = new global::Strokes.StrokePen(color, 1.5);
			graphics.oCyy(pen, global::Shared.Numerics.NumberExtensions.Floor(arrow.fWyR()), arrow.Y, arrow.Left, arrow.Bottom);
			graphics.oCyy(pen, global::Shared.Numerics.NumberExtensions.Floor(arrow.fWyR()), arrow.Y, arrow.Right, arrow.Bottom);
			graphics.fCxL(hVv.VV2.DT1g(wxDc.FxDB.bJku(92918)), JbL.sbj.lMG8, norratra.HtN.avcn().PrimaryButtonTextColor.Pm7S(), bounds + new gxqi.Qxqy(12.0, 0.0, -12.0, 0.0), bxAt.VxAv.cmSk());
		}
	
		/// <summary>
		/// Only visible controls are tested, cancel link first, so a point over a hidden button is
		/// a miss.
		/// </summary>
		public bool OhmP(global::Geometry.Vector2D a)
		{
			gxqi.Qxqy bounds;
			if (_cancelLink.Visible)
			{
				bounds = _cancelLink.Bounds;
				if (bounds.Contains(a))
				{
					return true;
				}
			}
			if (!_okButton.Visible)
			{
				return false;
			}
			bounds = _okButton.Bounds;
			return bounds.Contains(a);
		}

		protected bool IsInHeader(double y)
		{
			// A header height that is zero, negative or NaN means there is no header, so no y
			// counts as inside it.
			if (!(GetHeaderHeight() > 0.0))
			{
				return false;
			}
			return y < GetHeaderHeight();
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected double GetContentAreaHeight()
		{
			if (!chmd())
			{
				return 0.0;
			}
			// Adds the 50-unit button band and the 10-unit top gap to the larger of content height
			// and minimum. Content 80 with a minimum of 120 gives 180; no content gives 0.
			return global::Shared.Numerics.NumberExtensions.Max(GetContent().Height, QhmH()) + 50.0 + 10.0;
		}

		public double whm3()
		{
			// Example: header 40, content area 180 and model mhWE 8 give 228.
			return GetHeaderHeight() + GetContentAreaHeight() + GetModel().mhWE();
		}
	
		[System.Runtime.CompilerServices.SpecialName]
		public override IEnumerable<GnV.JnP> nC4T()
		{
			// Without content only the title label is returned. With content the title is left
			// out, and content, cancel link and OK button are returned in that order.
			if (!chmd())
			{
				return new GnV.JnP[1] { GetTitleLabel() };
			}
			return new GnV.JnP[3] { GetContent(), _cancelLink, _okButton };
		}
	
		internal override void mCRh(global::Geometry.Vector2D a)
		{
			base.mCRh(a);
			if (!chmd())
			{
				return;
			}
			// Tag visibility follows whether the point's Y lies above the header line. Without
			// content, the tag is left as it is.
			_headerTag.Visible = IsInHeader(a.Y);
		}
	
		internal override void GCRd()
		{
			base.GCRd();
			_headerTag.Visible = false;
		}
	}
}
