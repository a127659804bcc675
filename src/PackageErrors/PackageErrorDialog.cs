/*
 * Builds error messages about packages or unexpected failures and shows them in a modal dialog.
 * ShowUnexpectedError, ShowPackagesNotLoaded, ShowPackageError and ShowPackagesError each assemble
 * text with a StringBuilder and hand it to ShowErrorDialog. ShowErrorDialog creates the dialog,
 * adds one message label, sizes the window to it and shows it. The exception passed in is kept on
 * the instance, and the handler attached in the constructor acts on it when the dialog closes: it
 * branches on whether the result was OK.
 */
using System;
using System.Linq;
using System.Text;

namespace PackageErrors
{
    public partial class PackageErrorDialog : H4h.k4c
    {
        /// <summary>
        /// Read only by DialogClosed; when null, closing the dialog does nothing further.
        /// </summary>
        private readonly Exception error;

        private Exception Error => error;

        /// <summary>
        /// Looked up again on every read from a fixed string number; every message builder appends
        /// it near the end of its text.
        /// </summary>
        private static string PossibleSolutions => hVv.VV2.DT1g(wxDc.FxDB.bJku(160460));

        /// <summary>
        /// The title names what failed. The error, when there is one, is reported or logged when the
        /// dialog closes (DialogClosed); details, when given, head the content.
        /// </summary>
        public PackageErrorDialog(string title, string details, Exception exception)
        {
            error = exception;
            qhp5().Title = title;
            // The close handler is attached here, so every instance reacts to its own closing,
            // whichever path created it.
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(DialogClosed));
            // ShowErrorDialog passes null here and adds its own label afterwards, so its dialogs
            // get exactly one label.
            if (details != null)
            {
                AddControl(CreateMessageLabel(details), true);
            }
        }

        /// <summary>
        /// Sets a fixed window size of the current Width and a height taken from the first control
        /// in rs7e(). When the PTqx check on rs7e() fails, the window keeps its size.
        /// </summary>
        void FitToContent()
        {
            if (!Wgh.zgc.PTqx<GnV.JnP>(rs7e()))
            {
                return;
            }

            var window = qhp5();
            double width = Width;
            double height = Wgh.zgc.First<GnV.JnP>(rs7e()).MinimumHeight;
            var padding = Padding;
            // For example, MinimumHeight 120 with a padding height of 20 gives a fixed height of
            // 120 + 20 + 10 = 150.
            window.FixedSize = new global::Quaratia.SizeD(width, height + padding.Height + 10d);
        }

        private void DialogClosed(object sender, h2J.VariableEventArgs e)
        {
            if (Error == null)
            {
                return;
            }

            // An OK result hands the stored error to a new ConnectToServerWindow through
            // AppEngine; any other result passes it to UVR.EV6.RTi4.
            if (qhp5().DialogResult == Quaratia.Platform.AxDialogResult.OK)
            {
                TdI.AppEngine.esm().ACs4(new BZA.ConnectToServerWindow(Error));
            }
            else
            {
                UVR.EV6.RTi4(Error);
            }
        }

        /// <summary>
        /// Shared tail of every Show method. The exception is cast to Exception, so a non-null
        /// object of any other type throws InvalidCastException here; null passes through and
        /// leaves DialogClosed with nothing to do.
        /// </summary>
        static void ShowErrorDialog(string title, string message, object exception)
        {
            if (a3j.f3C.fTGa())
            {
                // The fatal log entry is written only when a3j.f3C.fTGa() returns true; the dialog
                // is shown either way.
                Quaratia.Diagnostics.Logger.Fatal((Exception)exception, message);
            }

            var dialog = new PackageErrorDialog(title, null, (Exception)exception);
            var label = CreateMessageLabel(message);
            // The label is added before FitToContent so the height it reads already includes the
            // message; Khp2 comes last.
            dialog.AddControl(label, true);
            dialog.FitToContent();
            dialog.Khp2();
        }

        public static void ShowUnexpectedError(object exception, object details)
        {
            if (a3j.f3C.fTGa())
            {
                // details is cast to string and used only inside this branch, so when the
                // condition is false any object is accepted.
                aUS.hUM.QTmn(string.Concat(wxDc.FxDB.bJku(13158), (string)details));
                aUS.hUM.FTmr(null, null);
            }

            var builder = new StringBuilder();
            builder.Append(hVv.VV2.DT1g(wxDc.FxDB.bJku(160726)));
            builder.Append(PossibleSolutions);
            builder.AppendLine();

            ShowErrorDialog(hVv.VV2.DT1g(wxDc.FxDB.bJku(160832)), builder.ToString(), exception);
        }

        /// <summary>
        /// The exception must be a PackageManagerException. Its friendly messages are counted as
        /// the packages that failed, and the first line reports the rest of totalCount.
        /// </summary>
        public static void ShowPackagesNotLoaded(object exception, int totalCount)
        {
            var builder = new StringBuilder();
            var packageNames = Wgh.zgc.ITqD<string>(((MelsaVan.PackageManagement.PackageManagerException)exception).GetFriendlyMessages());

            // The arguments are the loaded count and the total; for example, totalCount 10 with 3
            // messages gives 7 and 10.
            builder.AppendLine(hVv.VV2.IT1i(wxDc.FxDB.bJku(160872), new object[] { totalCount - packageNames.Count, totalCount }));

            // More than seven messages are joined on one line and closed with a period; seven or
            // fewer get a prefixed line each.
            if (packageNames.Count > 7)
            {
                builder.Append(global::MelsaVan.StringExtensions.JoinWith(packageNames, wxDc.FxDB.bJku(13712))).Append('.');
            }
            else
            {
                foreach (var s in packageNames)
                {
                    builder.AppendLine(string.Concat(wxDc.FxDB.bJku(161068), s));
                }
            }

            builder.AppendLine();
            builder.AppendLine(PossibleSolutions);
            builder.AppendLine();

            ShowErrorDialog(hVv.VV2.DT1g(wxDc.FxDB.bJku(161080)), builder.ToString(), exception);
        }

        /// <summary>
        /// Returns a label whose text is one attributed paragraph of four runs: the message
        /// followed by three fixed strings. All runs use PrimaryTextColor, and the third has its
        /// typeface derived through Pm5K(). The empty text given to the constructor is replaced by
        /// the AttributedString.
        /// </summary>
        static V0H.TextLabel CreateMessageLabel(string message)
        {
            var label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            var runs = new x2q.j27[]
            {
                new x2q.j27(message, null)
                {
                    Typeface = AppRuntime.AppHost.Assets.BvNx().Om5e(),
                    Color = norratra.HtN.avcn().PrimaryTextColor,
                },
                new x2q.j27(hVv.VV2.DT1g(wxDc.FxDB.bJku(161126)), null)
                {
                    Typeface = AppRuntime.AppHost.Assets.BvNx().Om5e(),
                    Color = norratra.HtN.avcn().PrimaryTextColor,
                },
                new x2q.j27(wxDc.FxDB.bJku(161226), null)
                {
                    Typeface = AppRuntime.AppHost.Assets.BvNx().Pm5K().Om5e(),
                    Color = norratra.HtN.avcn().PrimaryTextColor,
                },
                new x2q.j27(hVv.VV2.DT1g(wxDc.FxDB.bJku(1512)), null)
                {
                    Typeface = AppRuntime.AppHost.Assets.BvNx().Om5e(),
                    Color = norratra.HtN.avcn().PrimaryTextColor,
                },
            };

            var paragraphs = new[]
            {
                new T2Q.M2A(runs, Quaratia.Platform.AxStringAlignment.Near, 0d, default(global::TextLists.TextListStyle)),
            };
            label.AttributedString = new Y2a.I2u(paragraphs);

            return label;
        }

        public static void ShowPackageError(object exception)
        {
            // The exception must be a PackageException; its single friendly message reaches
            // BuildPackageMessage as a one-element array.
            var s = BuildPackageMessage(((MelsaVan.Packages.PackageException)exception).GetFriendlyMessage());
            ShowErrorDialog(hVv.VV2.DT1g(wxDc.FxDB.bJku(160832)), s, exception);
        }

        public static void ShowPackagesError(object exception)
        {
            // Same title as ShowPackageError, but it lists every friendly message of a
            // PackageManagerException.
            var s = BuildPackageMessage(Wgh.zgc.vTqL<string>(((MelsaVan.PackageManagement.PackageManagerException)exception).GetFriendlyMessages()));

            ShowErrorDialog(hVv.VV2.DT1g(wxDc.FxDB.bJku(160832)), s, exception);
        }

        static string BuildPackageMessage(params string[] packageNames)
        {
            // The header is formatted with the number of names.
            var builder = new StringBuilder(hVv.VV2.IT1i(wxDc.FxDB.bJku(161294), new object[] { packageNames.Count() }));

            // When the PTqx check on the names passes, a heading line and one prefixed line per
            // name follow. Otherwise a fixed string is appended in place of the list.
            if (Wgh.zgc.PTqx<string>(packageNames))
            {
                builder.AppendLine(hVv.VV2.DT1g(wxDc.FxDB.bJku(162)));

                for (var i = 0; i < packageNames.Length; i++)
                {
                    var s = packageNames[i];
                    builder.AppendLine(string.Concat(wxDc.FxDB.bJku(161068), s));
                }
            }
            else
            {
                builder.Append(hVv.VV2.DT1g(wxDc.FxDB.bJku(1512)));
            }

            builder.AppendLine();
            builder.AppendLine(PossibleSolutions);
            builder.AppendLine();

            return builder.ToString();
        }
    }
}
