using System.Diagnostics;
using System.IO;
using Xunit;

namespace Quaratia.Tests
{
    // The diagnostic run report (C's aUS.hUM, build A's WVZH.gVZ9): with the diagnostic switch off, notes are not kept and sending the report writes nothing.
    public class RunReportSwitchTests
    {
        [Fact]
        public void WithTheSwitchOffSendingTheReportWritesNothing()
        {
            var written = new StringWriter();
            var listener = new TextWriterTraceListener(written);
            Trace.Listeners.Add(listener);
            try
            {
                aUS.hUM.QTmn("note");
                aUS.hUM.FTmr(null, "message");
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.False(a3j.f3C.fTGa());
            Assert.Equal("", written.ToString());
        }
    }
}
