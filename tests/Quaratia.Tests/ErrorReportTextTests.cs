using System;
using System.IO;
using UVR;
using Xunit;

namespace Quaratia.Tests
{
    // Error report: the text sent with a report holds the debug log and the errors kept since the last report; clearing empties both.
    public class ErrorReportTextTests
    {
        [Fact]
        public void TheReportHoldsTheDebugLogAndTheKeptErrorsUntilCleared()
        {
            string temp = Path.Combine(Path.GetTempPath(), "ErrorReportText-" + Guid.NewGuid().ToString("N"));
            try
            {
                EV6.OTiD(temp);
                EV6.jTiQ();

                EV6.CTiW("Export stopped at page 2");
                EV6.gTim("Saving page 3 failed");
                string report = EV6.cTic();
                Assert.Contains("Export stopped at page 2", report);
                Assert.Contains("Saving page 3 failed", report);
                Assert.True(report.IndexOf("Export stopped", StringComparison.Ordinal) < report.IndexOf("Saving page 3", StringComparison.Ordinal));

                EV6.jTiQ();
                Assert.Equal("", EV6.cTic());
            }
            finally
            {
                EV6.jTiQ();
                if (Directory.Exists(temp))
                {
                    Directory.Delete(temp, true);
                }
            }
        }
    }
}
