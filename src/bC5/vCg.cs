/*
 * Lays out and paints a header row for an element: a title label, a bracketed case-text label
 * shown in its place when title and condition are both empty, a condition label filled from an
 * attributed string, a mark menu control and an expander. The constructor builds these controls,
 * wires the condition label's handlers and ends with PCRH. PCRH is the layout pass: it refreshes
 * texts through lhRH, picks the header label, places the expander, mark menu and condition label,
 * then sets Height from jhR9. Clicks on the condition label or mark menu may first make the
 * element current, then hand off elsewhere.
 */
namespace bC5
{
	public class vCg : OTJ.ATN<uTC.ETT>
	{
		public readonly V0H.TextLabel XhRN;

		private readonly V0H.TextLabel caseTextLabel;

		/// <summary>
		/// Set only by UpdateHeaderLabel, to either XhRN or caseTextLabel; it stays unset if PCRH
		/// returns early for a hidden element.
		/// </summary>
		private V0H.TextLabel headerLabel;

		private readonly V0H.TextLabel conditionLabel;

		public readonly Gnl.Unr MhRY;

		private readonly LTY.tTF expander;

		/// <summary>
		/// Height seen at the last resize, so UhRb is cleared only when the height really changes.
		/// </summary>
		private double lastConditionHeight;

		[System.Runtime.CompilerServices.SpecialName]
		public QCU.JCX WhRV()
		{
			return (QCU.JCX)(object)Aes();
		}

		public override gxqi.Qxqy tCRO()
		{
			// Position and height come from the header label, but the width comes from fhRE rather
			// than from the label.
			return new gxqi.Qxqy(headerLabel.X, headerLabel.Y, (double)WhRV().fhRE(), headerLabel.Height);
		}

		[System.Runtime.CompilerServices.SpecialName]
		private static pxAF.gxAJ GetTitleFont()
		{
			return AppRuntime.AppHost.Assets.AvNg();
		}

		public override kGL.FGj jC4K()
		{
			return new OGC.HGT((QCU.JCX)(object)Aes());
		}

		[System.Runtime.CompilerServices.SpecialName]
		private pxAF.gxAJ GetConditionFont()
		{
			return norratra.HtN.Current.BvNx();
		}

		public vCg(tQX.ElementBase a)
			: base(a)
		{
			VxDz.txDm.oWct5B();
			V0H.TextLabel h0H = new V0H.TextLabel(a.Text, GetTitleFont(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			h0H.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
			h0H.SetStyleName("AnnotationTitle");
			XhRN = h0H;
			V0H.TextLabel h0H2 = new V0H.TextLabel("", GetConditionFont(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			h0H2.Cursor = bxT8.rxTa.OWCp();
			conditionLabel = h0H2;
			// Starts hidden; PC4M, CC42 and PCRH decide its visibility later.
			MhRY = jhW8(hVv.VV2.DT1g("MarkMenu"));
			MhRY.osDP(OnMarkMenuClick);
			MhRY.Visible = false;
			V0H.TextLabel h0H3 = new V0H.TextLabel("[" + Quaratia.DocumentModel.Interaction.WidgetModelStrings.IxCase + "]", GetTitleFont(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			h0H3.SetStyleName("AnnotationCaseText");
			h0H3.Visible = false;
			caseTextLabel = h0H3;
			expander = new LTY.tTF(this);
			AddControls(new GnV.JnP[5]
			{
				XhRN,
				caseTextLabel,
				conditionLabel,
				MhRY,
				expander
			});
			// Handlers are attached after AddControls and before the first PCRH call.
			conditionLabel.osDP(OnConditionLabelClick);
			conditionLabel.Resize += OnConditionLabelResized;
			conditionLabel.vsdj(OnConditionLabelStateChanged);
			PCRH();
		}

		protected override bool YCRk(global::Geometry.Vector2D a)
		{
			if (expander.Visible)
			{
				// Only points inside the expander count, and only while it is visible.
				return expander.Bounds.Contains(a);
			}
			return false;
		}

		public override void PC4M()
		{
			base.PC4M();
			// The mark menu shows only when the condition text meets hTsc, IsEditing is false and peW
			// holds; CC42 hides it again.
			MhRY.Visible = (global::MelsaVan.StringExtensions.IsEmpty(conditionLabel.Text) && !WhRV().IsEditing() && peW());
		}

		protected override void CC42()
		{
			base.CC42();
			MhRY.Visible = false;
		}

		private void OnConditionLabelStateChanged(object a, System.EventArgs b)
		{
			if (Host != null && !Ls7z())
			{
				V0H.TextLabel label = conditionLabel;
				// The label gets jvrC true only when RsoB holds and this view is effectively
				// active.
				label.jvrC(conditionLabel.RsoB() && IsEffectivelyActive());
				conditionLabel.Invalidate(false, false);
			}
		}

		private void OnMarkMenuClick(object a, C20.a2t b)
		{
			if (!Aes().Current)
			{
				cex().NFg(Aes());
			}
			((Ruv.du2)(object)cex()).EditNode();
		}

		private void OnConditionLabelClick(object a, C20.a2t b)
		{
			if (!Aes().Current && IsEffectivelyActive())
			{
				cex().NFg(Aes());
			}
			UhWH().Th0b(WhRV().IxCase, false);
		}

		private void OnConditionLabelResized(object a, System.EventArgs b)
		{
			// A width-only resize, say 100 to 120 at a steady height of 18, leaves UhRb alone.
			if (lastConditionHeight != conditionLabel.Height)
			{
				lastConditionHeight = conditionLabel.Height;
				WhRV().UhRb = null;
			}
		}

		public sealed override void PCRH()
		{
			int a;
			// For a hidden element the whole layout is skipped, keeping earlier sizes.
			if (Aes().IsHidden())
			{
				return;
			}
			WhRV().UhRb = null;
			// lhRH must run before UpdateHeaderLabel, whose choice of label depends on the
			// refreshed texts.
			lhRH();
			Width = cex().Width - WhRV().dhWl();
			UpdateHeaderLabel();
			a = 20;
			// The expander is a 20 by 20 square at x 8, 2 below jhWd().bhW1().
			expander.Bounds = new gxqi.Qxqy(8.0, jhWd().bhW1() + 2, a, a);
			if (global::MelsaVan.StringExtensions.IsNotEmpty(conditionLabel.Text))
			{
				MhRY.Visible = false;
			}
			else
			{
				// Right-aligned: with cex().Width 300, menu width 16 and fC4W() 10, X is 274.
				MhRY.Location = new global::Geometry.Vector2D(cex().Width - MhRY.Width - WhRV().fC4W(), JhWo(MhRY.Height));
			}
			if (headerLabel.gvr6() != WhRV().fhRE())
			{
				headerLabel.Vvrr(WhRV().fhRE());
			}
			ShWn(WhRV().cC4u());
			// The condition label is sized by PhRF, then placed at the header's X, 2 below its
			// bottom.
			if (global::MelsaVan.StringExtensions.IsNotEmpty(conditionLabel.Text))
			{
				PhRF();
				conditionLabel.X = headerLabel.X;
				conditionLabel.Y = headerLabel.Bottom + 2.0;
			}
			// Computed last because jhR9 reads the condition label's final height.
			Height = jhR9();
			if (ShW6 != null)
			{
				// ShW6 is pinned to the bottom edge and spans cex().Width.
				ShW6.Location = new global::Geometry.Vector2D(0.0, Height - ShW6.Height);
				ShW6.Width = cex().Width;
			}
		}

		private void UpdateHeaderLabel()
		{
			// The bracketed case text stands in only when both title and condition are empty.
			if (global::MelsaVan.StringExtensions.IsEmpty(XhRN.Text) && global::MelsaVan.StringExtensions.IsEmpty(conditionLabel.Text))
			{
				caseTextLabel.Visible = true;
				XhRN.Visible = false;
				headerLabel = caseTextLabel;
			}
			else
			{
				caseTextLabel.Visible = false;
				XhRN.Visible = true;
				headerLabel = XhRN;
			}
			headerLabel.X = WhRV().QC40() + 13;
			headerLabel.Y = JhWo(headerLabel.Height);
		}

		public double jhR9()
		{
			// With mhWE() 4 and a visible condition label 16 high, the result is 23 + 4 + 18 = 45;
			// without the label it is 27.
			return 23 + WhRV().mhWE() + (double)((!conditionLabel.VisibleFlag) ? 0 : (conditionLabel.Height + 2));
		}

		public override gxqi.Qxqy qC4o()
		{
			// Starts at bhW1() and leaves mhWE() off the full height.
			return new gxqi.Qxqy(0.0, WhRV().bhW1(), Width, Height - WhRV().mhWE());
		}

		public void lhRH()
		{
			XhRN.Text = Aes().Text;
			Y2a.I2u i2u = WhRV().IxCase.GetConditionAttributedString(IsEffectivelyActive());
			// A null string empties and hides the condition label, so UpdateHeaderLabel treats the
			// condition as empty.
			if (i2u == null)
			{
				conditionLabel.Text = "";
				conditionLabel.Visible = false;
			}
			else
			{
				conditionLabel.Visible = true;
				conditionLabel.AttributedString = i2u;
			}
		}

		public void PhRF()
		{
			conditionLabel.uvr7();
			// Wider than fhRE() means clamping the width, then taking MinimumSize as the size.
			if (conditionLabel.Width > WhRV().fhRE())
			{
				conditionLabel.Width = WhRV().fhRE();
				conditionLabel.Size = conditionLabel.MinimumSize;
			}
		}

		public override void OnPaint(rvy.pvb a)
		{
			// Nothing is painted for a disposed or hidden element.
			if (Aes().IsDisposed())
			{
				return;
			}
			if (Aes().IsHidden())
			{
				return;
			}
			base.OnPaint(a);
		}

		public override void cC4j(Ix7j.jx7C a)
		{
			qC4o();
			global::Strokes.StrokePen zxA = new global::Strokes.StrokePen(norratra.HtN.avcn().nCet(), 1.0, Quaratia.Platform.AxDashStyle.Solid);
			// The line at x 4 spans the full height every time; the one at x 12 starts 15 lower
			// and is drawn only when peW holds.
			a.oCyy(zxA, new global::Geometry.Vector2D(4.0, Bounds.Y), new global::Geometry.Vector2D(4.0, Bounds.Bottom));
			if (!peW())
			{
				return;
			}
			zxA.Color = WhRV().xhR1();
			a.oCyy(zxA, new global::Geometry.Vector2D(12.0, Bounds.Y + 15.0), new global::Geometry.Vector2D(12.0, Bounds.Bottom));
		}

		protected override void FC4p(Ix7j.jx7C a, global::Strokes.StrokePen b, HgT.ag8<gT3.VTP<uTC.ETT>> c)
		{
			// When c accepts jhWd(), the fifth XhW7 flag depends only on having no visible
			// children; otherwise eC4A must also hold.
			if (c(jhWd()))
			{
				XhW7(a, b, Bounds, true, !Aes().HasVisibleChildren(), true, true);
				return;
			}
			bool flag = jhWd().eC4A() && !Aes().HasVisibleChildren();
			XhW7(a, b, Bounds, false, flag, true, true);
		}

		protected override void VC4C(Ix7j.jx7C a, HgT.ag8<gT3.VTP<uTC.ETT>> b)
		{
			// Fills the whole Bounds with one background colour.
			a.tCym(norratra.HtN.avcn().aCen().Pm7S(), Bounds);
		}
	}
}
