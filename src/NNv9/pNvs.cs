/*
 * Shows a modal error dialog for a failure and then, depending on how the user closes it, hands
 * the stored exception either to an error-report dialog or to the logger. The public static entry
 * points (MNvb, PNvi, HNvY, HNv3) each build a details string and pass it to ShowErrorDialog.
 * ShowErrorDialog either calls CrashIfPatchMessage when DebugSettings.Switch9 is set, or builds a
 * pNvs and shows it. The only state carried from showing to closing is the exception kept in the
 * error field, which OnClosed reads once the dialog is closed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NNv9
{
    public partial class pNvs : CNUY.lNUB
    {
        /// <summary>
        /// Set once by the constructor and read only by OnClosed; a null value makes closing the
        /// dialog do nothing.
        /// </summary>
        private readonly System.Exception error;

        /// <summary>
        /// 获取异常信息。
        /// </summary>
        private System.Exception Error
        {
            get
            {
                return error;
            }
        }

        /// <summary>
        /// The dialog takes the title and keeps the error that OnClosed reports; the only caller
        /// passes no details here and adds its own details text afterwards.
        /// </summary>
        public pNvs(string title, string details, System.Exception error)
        {
            dLvA.DLvO.MTTr();
            this.error = error;
            DLlo(title);
            // Subscribed only after error is stored, so OnClosed always sees the final field
            // value.
            TNUd().CNAt(new EventHandler<O155.J15P>(OnClosed));
        }

        private static string SupportText
        {
            get
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169292));
            }
        }

        /// <summary>
        /// Width is kept. The height becomes the first XOFN.YOFg's yO9v() plus Padding.Height plus
        /// 10; for example, 200 with a padding height of 16 gives 226. Nothing changes when yV7Q
        /// over mOsB() is false.
        /// </summary>
        private void FitToContent()
        {
            if (eVaz.mVap.yV7Q<XOFN.YOFg>(this.mOsB()))
            {
                this.TNUd().FixedSize = new global::Geometry.Size2D(this.Width, eVaz.mVap.First<XOFN.YOFg>(this.mOsB()).yO9v() + this.Padding.Height + 10d);
            }
        }

        private void OnClosed(object sender, O155.J15P e)
        {
            if (this.Error == null)
            {
                return;
            }
            // An OK result sends the error to a new ErrorReportDialog through qLl7; every other
            // result only logs it.
            if (TNUd().GetDialogResult() == Quaratia.Platform.AxDialogResult.OK)
            {
                ClientApp.AppHost.GetConnections().qLl7(new BNME.ErrorReportDialog(this.Error));
            }
            else
            {
                global::Logging.Logger.cVzH(this.Error);
            }
        }

        /// <summary>
        /// The arguments are cast, so a title or details that is not a string, or an exception that
        /// is not an Exception, throws InvalidCastException here.
        /// </summary>
        private static void ShowErrorDialog(object title, object details, object exception)
        {
            if (DebugTools.DebugSettings.Switch9)
            {
                WVZH.gVZ9.CrashIfPatchMessage((System.Exception)exception, (string)details);
            }
            else
            {
                pNvs dialog = new pNvs((string)title, null, (System.Exception)exception);
                nUd5.yUdP detailsText = CreateDetailsText(details);
                // The details text has to be added before FitToContent, so the size it measures
                // includes that text; cNUw comes last.
                dialog.vOFS(detailsText, true);
                dialog.FitToContent();
                dialog.cNUw();
            }
        }

        /// <summary>
        /// Shows a generic error dialog for the user.
        /// </summary>
        /// <param name="rawInfo">Raw information about the error.</param>
        public static void MNvb(object exception, object rawInfo)
        {
            if (DebugTools.DebugSettings.Switch9)
            {
                WVZH.gVZ9.OVZW(lLQ0.ELQe.ULf1(12212) + (string)rawInfo);
                // No return follows this block. If CrashIfPatchMessage comes back, ShowErrorDialog
                // runs with Switch9 still set and calls CrashIfPatchMessage again, this time with
                // the exception and the built details.
                WVZH.gVZ9.CrashIfPatchMessage(null, null);
            }
            // The details are a localized lead text followed by SupportText and a line break.
            StringBuilder detailBuilder = new StringBuilder();
            detailBuilder.Append(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169558)));
            detailBuilder.Append(SupportText);
            detailBuilder.AppendLine();
            ShowErrorDialog(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169664)), detailBuilder.ToString(), exception);
        }

        public static void PNvi(object exception, int limit)
        {
            StringBuilder detailBuilder = new StringBuilder();
            // The exception must be a PackageAggregateException, or the cast throws.
            List<string> packageNames = eVaz.mVap.lVD1<string>(((PackageAggregates.PackageAggregateException)exception).GetPackageNames());
            // The first placeholder gets limit minus the name count and the second gets limit;
            // with a limit of 10 and 3 names, the values are 7 and 10.
            detailBuilder.AppendLine(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(169704), new object[]
            {
                limit - eVaz.mVap.Count<string>((ICollection<string>)packageNames),
                limit
            }));
            // More than seven names are joined onto one line that ends in a period. Seven or fewer
            // are written one per line, each with the same prefix.
            if (packageNames.Count > 7)
            {
                detailBuilder.Append(EVXj.StringExtensions.JoinWith(packageNames, lLQ0.ELQe.ULf1(12766))).Append('.');
            }
            else
            {
                foreach (string packageName in packageNames)
                {
                    detailBuilder.AppendLine(lLQ0.ELQe.ULf1(169900) + packageName);
                }
            }
            detailBuilder.AppendLine();
            detailBuilder.AppendLine(SupportText);
            detailBuilder.AppendLine();
            ShowErrorDialog(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169912)), detailBuilder.ToString(), exception);
        }

        private static nUd5.yUdP CreateDetailsText(object details)
        {
            // The empty text passed to the constructor is replaced at once by the attributed
            // string built below.
            nUd5.yUdP detailsText = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // This is one paragraph of four runs, all in PrimaryTextColor: the given details, a
            // localized text, a fixed text whose typeface has the extra GAo7() call, and another
            // localized text.
            detailsText.AttributedString = new c17M.P17A(new M1kH.V1k9[]
            {
                new M1kH.V1k9(new Y1ko.g1kh[]
                {
                    new Y1ko.g1kh((string)details, null)
                    {
                        Typeface = B12G.C123.v128().iUY9().HAQ1(),
                        Color = gUig.yUir.zUBD().PrimaryTextColor
                    },
                    new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169958)), null)
                    {
                        Typeface = B12G.C123.v128().iUY9().HAQ1(),
                        Color = gUig.yUir.zUBD().PrimaryTextColor
                    },
                    new Y1ko.g1kh(lLQ0.ELQe.ULf1(170058), null)
                    {
                        Typeface = B12G.C123.v128().iUY9().GAo7().HAQ1(),
                        Color = gUig.yUir.zUBD().PrimaryTextColor
                    },
                    new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(1512)), null)
                    {
                        Typeface = B12G.C123.v128().iUY9().HAQ1(),
                        Color = gUig.yUir.zUBD().PrimaryTextColor
                    }
                }, Quaratia.Platform.AxStringAlignment.Near, 0d, default(DAAo.LAAh))
            });
            return detailsText;
        }

        public static void HNvY(object exception)
        {
            // The single package name becomes a one-element params array.
            string details = BuildPackageDetails(((PackageErrors.PackageException)exception).GetPackageName());
            ShowErrorDialog(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169664)), details, exception);
        }

        public static void HNv3(object exception)
        {
            string details = BuildPackageDetails(eVaz.mVap.eVCO<string>(((PackageAggregates.PackageAggregateException)exception).GetPackageNames()));
            ShowErrorDialog(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169664)), details, exception);
        }

        private static string BuildPackageDetails(params string[] packageNames)
        {
            // The header is formatted with the number of names passed in.
            StringBuilder detailBuilder = new StringBuilder(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(170126), new object[]
            {
                eVaz.mVap.Count<string>((ICollection<string>)packageNames)
            }));
            // When yV7Q is true, a localized line comes first and then each name on its own
            // prefixed line. Otherwise a localized text is appended in place of the list.
            if (eVaz.mVap.yV7Q<string>(packageNames))
            {
                detailBuilder.AppendLine(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(162)));
                for (int i = 0; i < packageNames.Length; i = i + 1)
                {
                    var packageName = packageNames[i];
                    detailBuilder.AppendLine(lLQ0.ELQe.ULf1(169900) + packageName);
                }
            }
            else
            {
                detailBuilder.Append(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(1512)));
            }
            // Every branch ends the same way: a blank line, SupportText and another line break.
            detailBuilder.AppendLine();
            detailBuilder.AppendLine(SupportText);
            detailBuilder.AppendLine();
            return detailBuilder.ToString();
        }
    }
}
