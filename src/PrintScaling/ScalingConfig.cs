/*
 * Holds print scaling options as plain mutable properties with no validation, so Scale accepts any
 * integer.
 */
using Quaratia.DocumentModel;
using VxDz;

namespace PrintScaling
{
	public class ScalingConfig
	{
		private ScaleType type;

		private int scale;

		private bool scaleDownOnly;

		private bool fitPrinter;

		public ScaleType Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public int Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
			}
		}

		public bool ScaleDownOnly
		{
			get
			{
				return scaleDownOnly;
			}
			set
			{
				scaleDownOnly = value;
			}
		}

		public bool FitPrinter
		{
			get
			{
				return fitPrinter;
			}
			set
			{
				fitPrinter = value;
			}
		}

		public ScalingConfig()
		{
			txDm.oWct5B();
			// Defaults are fit to width, shrink only and fit to printer; Scale is never assigned
			// here and stays 0.
			Type = ScaleType.FitWidth;
			ScaleDownOnly = true;
			FitPrinter = true;
		}
	}
}
