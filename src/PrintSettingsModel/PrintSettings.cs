/*
 * Groups print options for a SpecSettings entry: one scaling config and two separate selection
 * configs, one for pages and one for masters. Both constructors build the same fresh defaults
 * after the base constructor runs. Callers outside the class cannot swap the configs and change
 * them in place instead.
 */
using Icq;
using PrintSelection;
using PrintScaling;
using System;
using VxDz;
using wxsG;

namespace PrintSettingsModel
{
	public class PrintSettings : SpecSettings
	{
		private ScalingConfig scalingConfig;

		private SelectionConfig pagesConfig;

		private SelectionConfig mastersConfig;

		public PrintSettings(ixs8 data)
			: base(data)
		{
			txDm.oWct5B();
			scalingConfig = new ScalingConfig();
			// Pages and masters get separate instances, so changing one selection leaves the other
			// alone.
			pagesConfig = new SelectionConfig();
			mastersConfig = new SelectionConfig();
		}

		public PrintSettings(Guid firstId, Guid secondId)
			: base(firstId, secondId)
		{
			txDm.oWct5B();
			scalingConfig = new ScalingConfig();
			pagesConfig = new SelectionConfig();
			mastersConfig = new SelectionConfig();
		}

		public override string TypeName
		{
			get
			{
				return wxDc.FxDB.bJku(29644);
			}
		}

		public ScalingConfig PrintScalingConfig
		{
			get
			{
				return scalingConfig;
			}
			private set
			{
				scalingConfig = value;
			}
		}

		public SelectionConfig PrintPagesConfig
		{
			get
			{
				return pagesConfig;
			}
			private set
			{
				pagesConfig = value;
			}
		}

		public SelectionConfig PrintMastersConfig
		{
			get
			{
				return mastersConfig;
			}
			private set
			{
				mastersConfig = value;
			}
		}
	}
}
