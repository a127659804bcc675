/*
 * Holds a page's print settings (margins, paper size, page alignment, scale type and percentage,
 * orientation) and moves them to and from a keyed value store reached through Fngw().
 * CommitObjectData writes every property, including the parts of the three nested groups, under
 * its own flat key. LoadObjectData reads the same keys back and builds new nested objects from
 * them. The key names in the two methods must match for settings to survive a save and reload.
 */
using Quaratia.DocumentModel.Settings;
using Lraj;
using MryA;

namespace XDE
{
	public class oDT : pryg
	{
		public class wFK
		{
			public int Left
			{
				get;
				set;
			}

			public int Right
			{
				get;
				set;
			}

			public int Top
			{
				get;
				set;
			}

			public int Bottom
			{
				get;
				set;
			}

			public wFK()
			{
				eraw.uYtZJ6();
			}
		}

		public class FFV
		{
			public int Height
			{
				get;
				set;
			}

			public int Width
			{
				get;
				set;
			}

			public int PrinterName
			{
				get;
				set;
			}

			public string CustomPaperSize
			{
				get;
				set;
			}

			public FFV()
			{
				eraw.uYtZJ6();
			}
		}

		public class MFb
		{
			public int HPos
			{
				get;
				set;
			}

			public string VPos
			{
				get;
				set;
			}

			public MFb()
			{
				eraw.uYtZJ6();
			}
		}

		public MFb PageAlign
		{
			get;
			set;
		}

		public PrintScaleType PrintScaleType
		{
			get;
			set;
		}

		public int CustomScalePercentage
		{
			get;
			set;
		}

		public bool Landscape
		{
			get;
			set;
		}

		public wFK Margins
		{
			get;
			set;
		}

		public FFV PaperSize
		{
			get;
			set;
		}

		public override string TypeName => fraD.xraI.qESJ(296714);

		/// <summary>
		/// Starting values for a new object: empty nested groups, full-size printing at 100
		/// percent, and portrait orientation.
		/// </summary>
		public oDT(SzW.rz2 parent)
			: base(parent)
		{
			eraw.uYtZJ6();
			Margins = new wFK();
			PaperSize = new FFV();
			PageAlign = new MFb();
			PrintScaleType = PrintScaleType.FullSize;
			CustomScalePercentage = 100;
			Landscape = false;
		}

		/// <summary>
		/// Sets no properties, so Margins, PaperSize and PageAlign stay null until LoadObjectData
		/// assigns them, and CommitObjectData must not run before that.
		/// </summary>
		public oDT(SzW.rz2 parent, System.Guid guid)
			: base(parent, guid)
		{
			eraw.uYtZJ6();
		}

		/// <summary>
		/// String values go through pqr and all other values through Create, and the enum is stored
		/// as its int value; LoadObjectData relies on these stored types for its casts.
		/// </summary>
		public override void CommitObjectData()
		{
			Fngw().SetValue("margins_left", Dry3.BryG.Create(Margins.Left));
			Fngw().SetValue("margins_top", Dry3.BryG.Create(Margins.Top));
			Fngw().SetValue("margins_right", Dry3.BryG.Create(Margins.Right));
			Fngw().SetValue("margins_bottom", Dry3.BryG.Create(Margins.Bottom));
			Fngw().SetValue("paperSize_width", Dry3.BryG.Create(PaperSize.Width));
			Fngw().SetValue("paperSize_height", Dry3.BryG.Create(PaperSize.Height));
			Fngw().SetValue("paperSize_printerName", Dry3.BryG.Create(PaperSize.PrinterName));
			Fngw().SetValue("paperSize_customPaperSize", Dry3.BryG.pqr(PaperSize.CustomPaperSize));
			Fngw().SetValue("pageAlign_hPos", Dry3.BryG.Create(PageAlign.HPos));
			Fngw().SetValue("pageAlign_vPos", Dry3.BryG.pqr(PageAlign.VPos));
			Fngw().SetValue("printScaleType", Dry3.BryG.Create((int)PrintScaleType));
			Fngw().SetValue("customScalePercentage", Dry3.BryG.Create(CustomScalePercentage));
			Fngw().SetValue("landscape", Dry3.BryG.Create(Landscape));
		}

		/// <summary>
		/// Builds new nested objects instead of changing the existing ones, so an instance that
		/// callers got from Margins earlier keeps its old values.
		/// </summary>
		public override void LoadObjectData()
		{
			Margins = new wFK
			{
				Left = (int)Fngw().GetValue("margins_left"),
				Right = (int)Fngw().GetValue("margins_right"),
				Top = (int)Fngw().GetValue("margins_top"),
				Bottom = (int)Fngw().GetValue("margins_bottom")
			};
			PaperSize = new FFV
			{
				Height = (int)Fngw().GetValue("paperSize_height"),
				Width = (int)Fngw().GetValue("paperSize_width"),
				PrinterName = (int)Fngw().GetValue("paperSize_printerName"),
				CustomPaperSize = (string)Fngw().GetValue("paperSize_customPaperSize")
			};
			PageAlign = new MFb
			{
				HPos = (int)Fngw().GetValue("pageAlign_hPos"),
				VPos = (string)Fngw().GetValue("pageAlign_vPos")
			};
			// The int is cast to the enum without a check, so a stored number that matches no
			// PrintScaleType member still loads without error.
			PrintScaleType = (PrintScaleType)(int)Fngw().GetValue("printScaleType");
			CustomScalePercentage = (int)Fngw().GetValue("customScalePercentage");
			Landscape = (bool)Fngw().GetValue("landscape");
		}
	}
}
