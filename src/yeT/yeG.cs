/*
 * A node whose tCSF always returns true, so qylq yields CF6.oFZ.R0uh, and whose scope identifier
 * is always CF6.oFZ.u0Jr. Its text uses the theme's NodeTextColor unless Disabled is set or the
 * Gyl2 check fails.
 */
using System;
using norratra;
using oeu;
using y2G;

namespace yeT
{
	public class yeG : Ceq
	{
		private readonly Guid fixedId;

		private bool disabled;

		public yeG()
		{
			fixedId = CF6.oFZ.u0Jr;
			Text = CF6.oFZ.R0uh;
		}


		public override Guid cCSc()
		{
			return fixedId;
		}


		public override bool tCSF()
		{
			return true;
		}


		public override bool IsCustomDrawn()
		{
			return false;
		}


		public bool Disabled
		{
			get
			{
				return disabled;
			}
			set
			{
				disabled = value;
			}
		}


		public override f28 RenderString
		{
			get
			{
				f28 renderString = base.RenderString;
				renderString.Color = ((!Disabled && Gyl2()) ? HtN.avcn().NodeTextColor : HtN.avcn().ovGu());
				return renderString;
			}
		}
	}
}
