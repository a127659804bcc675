/*
 * Holds print layout settings (margins, paper size, page alignment, scale mode, custom scale
 * percentage and orientation) for an object with an rz2 parent. It moves these settings to and
 * from a keyed store reached through Fngw. CommitObjectData flattens the nested objects into keys
 * such as "margins_left". LoadObjectData reads the same keys back and rebuilds Margins, PaperSize
 * and PageAlign as new instances.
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

		public oDT(SzW.rz2 parent)
			: base(parent)
		{
			eraw.uYtZJ6();
			// Defaults are full-size scaling, 100 percent, portrait orientation, zero margins and
			// sizes, and null CustomPaperSize and VPos.
			Margins = new wFK();
			PaperSize = new FFV();
			PageAlign = new MFb();
			PrintScaleType = PrintScaleType.FullSize;
			CustomScalePercentage = 100;
			Landscape = false;
		}

		/// <summary>
		/// This constructor sets none of the properties itself, so the nested objects stay null
		/// until LoadObjectData assigns them.
		/// </summary>
		public oDT(SzW.rz2 parent, System.Guid guid)
			: base(parent, guid)
		{
			eraw.uYtZJ6();
		}

		public override void CommitObjectData()
		{
			Fngw().IY8m("margins_left", Dry3.BryG.Create(Margins.Left));
			Fngw().IY8m("margins_top", Dry3.BryG.Create(Margins.Top));
			Fngw().IY8m("margins_right", Dry3.BryG.Create(Margins.Right));
			Fngw().IY8m("margins_bottom", Dry3.BryG.Create(Margins.Bottom));
			Fngw().IY8m("paperSize_width", Dry3.BryG.Create(PaperSize.Width));
			Fngw().IY8m("paperSize_height", Dry3.BryG.Create(PaperSize.Height));
			Fngw().IY8m("paperSize_printerName", Dry3.BryG.Create(PaperSize.PrinterName));
			// The two string fields go through pqr instead of Create.
			Fngw().IY8m("paperSize_customPaperSize", Dry3.BryG.pqr(PaperSize.CustomPaperSize));
			Fngw().IY8m("pageAlign_hPos", Dry3.BryG.Create(PageAlign.HPos));
			Fngw().IY8m("pageAlign_vPos", Dry3.BryG.pqr(PageAlign.VPos));
			// The enum is stored as its int value, and LoadObjectData casts it back through int,
			// so the two must stay paired.
			Fngw().IY8m("printScaleType", Dry3.BryG.Create((int)PrintScaleType));
			Fngw().IY8m("customScalePercentage", Dry3.BryG.Create(CustomScalePercentage));
			Fngw().IY8m("landscape", Dry3.BryG.Create(Landscape));
		}

		public override void LoadObjectData()
		{
			// Each key must match the name CommitObjectData wrote, so renaming a key on one side
			// breaks the round trip for that value.
			Margins = new wFK
			{
				Left = (int)Fngw().EY8Q("margins_left"),
				Right = (int)Fngw().EY8Q("margins_right"),
				Top = (int)Fngw().EY8Q("margins_top"),
				Bottom = (int)Fngw().EY8Q("margins_bottom")
			};
			PaperSize = new FFV
			{
				Height = (int)Fngw().EY8Q("paperSize_height"),
				Width = (int)Fngw().EY8Q("paperSize_width"),
				PrinterName = (int)Fngw().EY8Q("paperSize_printerName"),
				CustomPaperSize = (string)Fngw().EY8Q("paperSize_customPaperSize")
			};
			PageAlign = new MFb
			{
				HPos = (int)Fngw().EY8Q("pageAlign_hPos"),
				VPos = (string)Fngw().EY8Q("pageAlign_vPos")
			};
			// Casts through int first, then to the enum, mirroring the int cast on commit.
			PrintScaleType = (PrintScaleType)(int)Fngw().EY8Q("printScaleType");
			CustomScalePercentage = (int)Fngw().EY8Q("customScalePercentage");
			Landscape = (bool)Fngw().EY8Q("landscape");
		}
	}
}
