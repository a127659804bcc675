using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Quaratia.Writer;
using Xunit;

namespace Quaratia.Tests
{
    // Generate HTML prototype, document data script (build C's writer tVy.TVb): every key and value is written
    // as a short name, and each distinct one is defined once, after the body, however often it is used.
    public class PrototypeDataScriptTests
    {
        private static int Count(string text, string part)
        {
            int count = 0;
            for (int at = text.IndexOf(part, StringComparison.Ordinal); at >= 0; at = text.IndexOf(part, at + 1, StringComparison.Ordinal))
            {
                count++;
            }
            return count;
        }

        [Fact]
        public void RepeatedKeysAndValuesAreDefinedOnce()
        {
            var text = new StringWriter();
            PrimitiveWriter writer = PrimitiveWriter.Create(text);
            writer.BeginObject();
            writer.WriteProperty("title", "Home page");
            writer.WriteProperty("target", "Home page");
            writer.WriteProperty("label", "title");
            writer.WriteProperty("width", 1024);
            writer.WriteName("sizes");
            writer.BeginArray();
            writer.WriteValue(1024);
            writer.WriteValue("Home Page");
            writer.EndArray();
            writer.EndObject();
            writer.Close();

            string script = text.ToString();
            Assert.Equal(1, Count(script, "\"Home page\""));
            Assert.Equal(1, Count(script, "\"Home Page\""));
            Assert.Equal(1, Count(script, "\"title\""));
            Assert.Equal(1, Count(script, "1024"));
        }

        [Fact]
        public void ValuesStayValidScriptWhateverTheirTextOrTheUsersCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var text = new StringWriter();
                PrimitiveWriter writer = PrimitiveWriter.Create(text);
                writer.BeginArray();
                writer.WriteValue(0.75);
                writer.WriteValue(new DateTime(1970, 1, 1, 0, 0, 2, 500, DateTimeKind.Utc));
                writer.WriteValue("say \"hi\"\u2028next");
                writer.EndArray();
                writer.Close();

                string script = text.ToString();
                Assert.Contains("0.75", script);
                Assert.DoesNotContain("0,75", script);
                Assert.Contains("2500", script);
                Assert.DoesNotContain("\"hi\"", script);
                Assert.DoesNotContain("\u2028", script);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
