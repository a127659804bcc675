namespace PA2
{
	/// <summary>
	/// Toolbar button whose press opens a drop-down window (build B's twin is jK5.ToolbarDropDownButton).
	/// </summary>
	public class oA9 : uAE.NAh
	{
		private readonly JA1.aA5 popup;

		private hdw.Xdn client;

		/// <summary>
		/// The client is kept for the copies made in GetExtraControls and to build the drop-down window.
		/// </summary>
		public oA9(hdw.Xdn a, jxTc.fxTB b, bool c, bool d, bool e)
			: base(b, c, d, e, null, 4d)
		{
			VxDz.txDm.oWct5B();
			client = a;
			popup = new JA1.aA5(a, false, true);
		}

		public override bool NC2r()
		{
			return true;
		}

		protected override void cC2g(object a, C20.a2t b)
		{
			if (G2e.a2K.Left(b.lvgI()))
			{
				GC2A();
				// Marks the press handled so the base press handling does not also run.
				b.BvgC(true);
			}
		}

		public override void lC2v()
		{
			popup.Hide();
		}

		public override void GC2A()
		{
			// Shows the window only when it is hidden and its check passes; the offset below is
			// set in either case.
			if (!popup.Visible && popup.Isx0())
			{
				popup.Show();
			}
			// Full-size buttons open the window to the right; compact ones open it below.
			popup.isiv = !Jdh ? new global::Geometry.Vector2D(Width, 0d) : new global::Geometry.Vector2D(0d, Height);
		}

		public override void OnPaint(rvy.pvb a)
		{
			base.OnPaint(a);
			if (!Jdh)
			{
				// A 5 by 4 caret, 6 units from the right edge and one unit below centre.
				var caretSize = new global::Quaratia.SizeD(5d, 4d);
				var caretBounds = new gxqi.Qxqy(new global::Geometry.Vector2D(Width - caretSize.Width - 6d, Height / 2d - caretSize.Height / 2d + 1d), caretSize);
				var caret = new rxAc.PathData(0d, Quaratia.Platform.BoxModel.BorderBox);
				caret.AddTriangle((nxqb.IPointQuad)caretBounds.MWMV(0), 90d, Quaratia.Platform.Drawing.TurnDirection.None);
				a.uvkq().gCy3(new bxAi.MxAy(nxAg.NxAU.BmFU()), caret);
			}
		}

		public override System.Collections.Generic.IEnumerable<uAE.NAh> GetExtraControls()
		{
			oA9 copy = new oA9(client, Odt, false, false, false);
			copy.Content.ToolTip = "";
			copy.NdM.KsEv(NdM.VsE0());
			HAk.ToolbarItem.ApplyShortcut(copy, Odt);
			yield return copy;
		}

		public override void Dispose()
		{
			base.Dispose();
			// Drops the client reference after base disposal.
			client = null;
		}
	}
}
