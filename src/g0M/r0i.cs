namespace g0M
{
	/// <summary>
	/// A one-pixel separator line between controls, drawn in a theme colour named by Xsw0. The
	/// constructor's flag sets Vertical (A's twin MUnC.gUnD(bool isVertical)).
	/// </summary>
	public class r0i : GnV.JnP
	{
		private bool vertical;

		private string colorName;

		private double padding;

		public r0i(bool isVertical)
		{
			VxDz.txDm.oWct5B();
			vertical = isVertical;
		}

		/// <summary>
		/// A vertical line runs from top to bottom at the horizontal centre; a horizontal one from
		/// left to right at the vertical centre.
		/// </summary>
		public bool Vertical
		{
			get { return vertical; }
			set { vertical = value; }
		}

		/// <summary>
		/// Space left free at both ends of the line.
		/// </summary>
		public double Padding
		{
			get { return padding; }
			set { padding = value; }
		}

		/// <summary>
		/// Sets the name of the theme colour the line is drawn in; without one the theme's soft
		/// contrast colour is used.
		/// </summary>
		public void Xsw0(string name)
		{
			colorName = name;
			Invalidate(false, false);
		}

		public override void OnPaint(rvy.pvb args)
		{
			base.OnPaint(args);
			nxAg.NxAU color = colorName != null ? norratra.HtN.avcn().CvQn(colorName) : norratra.HtN.avcn().SoftContrastUiColor;
			if (vertical)
			{
				double x = System.Math.Floor(Width / 2.0);
				args.uvkq().oCyy(color.lm7n(1d), new global::Geometry.Vector2D(x, padding), new global::Geometry.Vector2D(x, Height - padding));
			}
			else
			{
				double y = System.Math.Floor(Height / 2.0);
				args.uvkq().oCyy(color.lm7n(1d), new global::Geometry.Vector2D(padding, y), new global::Geometry.Vector2D(Width - padding, y));
			}
		}
	}
}
