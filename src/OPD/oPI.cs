/*
 * Builds and shows an error dialog for several failure cases, each public entry point assembling
 * its own message text and passing it, with a title and the exception, to ShowExceptionDialog.
 * ShowExceptionDialog creates the dialog with that exception, fills it with a formatted message
 * label, fits its height and shows it. The stored exception is read back in OnDialogButtonClicked,
 * which decides by the dialog result whether it is only logged or handed to GFEU.
 * BuildPackagesMessage shares the header, list and PublishNote layout used by CG1j and vG17.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaratia.Platform;

namespace OPD
{
    public partial class oPI : mEc.hEL
    {
        private readonly Exception exception;

        private Exception Error
        {
            get
            {
                return this.exception;
            }
        }

        private void FitHeightToContent()
		{
			// Resizing only happens when F2en accepts what FYQI yields; the height comes from the
			// first kwG element in it.
			if (FHt.jHD.F2en<Qw3.kwG>(this.FYQI()))
			{
				KEF.BlazorUCDialog dialog = this.D7NI();
				double width = this.Width;
				double contentHeight = FHt.jHD.First<Qw3.kwG>(this.FYQI()).fYLJ();
				NrVy.prKz padding = this.Padding;
				// The width is kept and the height gets the padding plus 10, e.g. content 200 and
				// padding height 20 give 230.
				dialog.FixedSize = new xrnm.wrnp(width, contentHeight + padding.Height + 10.0);
			}
		}

        private void OnDialogButtonClicked(object sender, f5i.F5X e)
		{
			// A dialog built without an exception takes no action on any button.
			if (this.Error == null)
			{
				return;
			}
			// Any result other than OK only logs; OK wraps the error in an f4N and passes it to
			// GFEU.
			if (this.D7NI().m7CM() != AxDialogResult.OK)
			{
				Rf4.Logger.LogException(this.Error);
			}
			else
			{
				xeq.peu.gYn().GFEU(new O4K.f4N(this.Error));
			}
		}

        private static string PublishNote
        {
            get
            {
                return DfF.nf1.i2JE(fraD.xraI.qESJ(160110));
            }
        }

		private static void ShowExceptionDialog(object title, object message, object error)
		{
			// With the I2kc debug setting on, Quit receives the error and message before the
			// dialog is built.
			if (OXk.DebugSettings.I2kc())
			{
				Logging.RPProcess.Quit((Exception)error, (string)message);
			}
			oPI dialog = new oPI((string)title, null, (Exception)error);
			eCr.MCy inForm = oPI.CreateMessageLabel(message);
			dialog.lYUx(inForm, true);
			// FitHeightToContent measures whatever FYQI yields at that moment, so it follows lYUx.
			dialog.FitHeightToContent();
			dialog.J7Nn();
		}

        public static void TGet(object exception, object pageName)
		{
			if (OXk.DebugSettings.I2kc())
			{
				RUm.PUp.A2YZ(fraD.xraI.qESJ(13158) + (string)pageName);
				RUm.PUp.T2YM(null, null);
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(DfF.nf1.i2JE(fraD.xraI.qESJ(160376)));
			stringBuilder.Append(oPI.PublishNote);
			stringBuilder.AppendLine();
			oPI.ShowExceptionDialog(DfF.nf1.i2JE(fraD.xraI.qESJ(160482)), stringBuilder.ToString(), exception);
		}

		public static void RGez(object exception, int totalCount)
		{
			StringBuilder stringBuilder = new StringBuilder();
			List<string> list = FHt.jHD.c2ed<string>(((eUE.UUT)exception).T2ql());
			// The first argument counts names missing from the list, e.g. totalCount 10 with 3
			// names gives 7 and 10.
			stringBuilder.AppendLine(DfF.nf1.K2JI(fraD.xraI.qESJ(160522), new object[]
			{
				totalCount - FHt.jHD.Count<string>(list),
				totalCount
			}));
			// Up to 7 names go one per prefixed line; more are joined on a single line that ends
			// with a period.
			if (list.Count <= 7)
			{
				foreach (string current in list)
				{
					stringBuilder.AppendLine(fraD.xraI.qESJ(160718) + current);
				}
			}
			else
			{
				stringBuilder.Append(hUM.aUs.F2Y7(list, fraD.xraI.qESJ(13712))).Append('.');
			}
			stringBuilder.AppendLine();
			stringBuilder.AppendLine(oPI.PublishNote);
			stringBuilder.AppendLine();
			oPI.ShowExceptionDialog(DfF.nf1.i2JE(fraD.xraI.qESJ(160730)), stringBuilder.ToString(), exception);
		}

		private static eCr.MCy CreateMessageLabel(object message)
		{
			eCr.MCy mCy = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			// One paragraph of four runs, all in the primary text color: the message, two fixed
			// texts, and a third run whose typeface also goes through UnWP.
			mCy.AttributedString = new P5x.t5b(new H5N.B5e[]
			{
				new H5N.B5e(new U5V.I5K[]
				{
					new U5V.I5K((string)message, null)
					{
						Typeface = B7o.O78.cq50().uqHr().Dnw7(),
						Color = hOX.TOf.Uqam().PrimaryTextColor
					},
					new U5V.I5K(DfF.nf1.i2JE(fraD.xraI.qESJ(160776)), null)
					{
						Typeface = B7o.O78.cq50().uqHr().Dnw7(),
						Color = hOX.TOf.Uqam().PrimaryTextColor
					},
					new U5V.I5K(fraD.xraI.qESJ(160876), null)
					{
						Typeface = B7o.O78.cq50().uqHr().UnWP().Dnw7(),
						Color = hOX.TOf.Uqam().PrimaryTextColor
					},
					new U5V.I5K(DfF.nf1.i2JE(fraD.xraI.qESJ(1512)), null)
					{
						Typeface = B7o.O78.cq50().uqHr().Dnw7(),
						Color = hOX.TOf.Uqam().PrimaryTextColor
					}
				}, AxStringAlignment.Near, 0.0, default(zalrevo.TextIndent))
			});
			return mCy;
		}

		public static void CG1j(object exception)
		{
			// The single name from the cU4 exception is wrapped in an array so it shares the list
			// layout with vG17.
			string total = oPI.BuildPackagesMessage(new string[]
			{
				((sUP.cU4)exception).u2qi()
			});
			oPI.ShowExceptionDialog(DfF.nf1.i2JE(fraD.xraI.qESJ(160482)), total, exception);
		}

		public static void vG17(object exception)
		{
			string total = oPI.BuildPackagesMessage(FHt.jHD.T2ep<string>(((eUE.UUT)exception).T2ql()));
			oPI.ShowExceptionDialog(DfF.nf1.i2JE(fraD.xraI.qESJ(160482)), total, exception);
		}

		private static string BuildPackagesMessage(params string[] packageNames)
		{
			// The header is formatted with the name count; when F2en rejects the names, a fixed
			// text stands in for the list.
			StringBuilder stringBuilder = new StringBuilder(DfF.nf1.K2JI(fraD.xraI.qESJ(160944), new object[]
			{
				FHt.jHD.Count<string>(packageNames)
			}));
			if (FHt.jHD.F2en<string>(packageNames))
			{
				stringBuilder.AppendLine(DfF.nf1.i2JE(fraD.xraI.qESJ(162)));
				string[] array = packageNames;
				for (int num = 0; num < array.Length; num++)
				{
					string value = array[num];
					stringBuilder.AppendLine(fraD.xraI.qESJ(160718) + value);
				}
			}
			else
			{
				stringBuilder.Append(DfF.nf1.i2JE(fraD.xraI.qESJ(1512)));
			}
			stringBuilder.AppendLine();
			stringBuilder.AppendLine(oPI.PublishNote);
			stringBuilder.AppendLine();
			return stringBuilder.ToString();
		}
	}
}
