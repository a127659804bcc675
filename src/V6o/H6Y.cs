using System;

namespace V6o
{
    /// <summary>
    /// The dialog that reports a failed team operation (build C; the readable code names it
    /// ValderoExceptionMetaData): its title names the operation, the text says what went wrong and
    /// below it stands the error itself, its type, message and where it was raised, so the user can
    /// pass it on.
    /// </summary>
    public class H6Y : H4h.k4c
    {
        public H6Y(string title, string details, Exception exception)
        {
            VnM.jni content = new VnM.jni(true, 0d, true, null);
            content.zsCZ(H4h.k4c.thXy);

            V0H.TextLabel detailsLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            detailsLabel.Text = details;

            V0H.TextLabel errorLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // A missing exception leaves the error text empty.
            errorLabel.Text = exception == null ? "" : exception.ToString();
            errorLabel.JvrU(Quaratia.Platform.ControlSize.Small);

            content.AddControls(new GnV.JnP[] { detailsLabel, errorLabel });
            Content = content;
            qhp5().Title = title;
        }

        /// <summary>
        /// Reports the pages a generator run could not write, out of the count it had (the readable
        /// GeneratorTask calls GenerationReport.Show(errors, pageCount) at the same place). C's
        /// PackageErrorDialog.ShowPackagesNotLoaded takes the same pair and holds the body.
        /// </summary>
        public static void EMqb(object exception, int totalCount)
        {
            PackageErrors.PackageErrorDialog.ShowPackagesNotLoaded(exception, totalCount);
        }
    }
}
