/*
 * Sends error reports and plain messages to a SOAP reporting service as a list of key/value pairs,
 * blocking until each send finishes.
 */
using System.Threading.Tasks;
using Quaratia.Axvg.Extensions;
using ErrorReportServiceReference;

namespace Quaratia.Ubiquity.Logging
{
    public abstract class ErrorLogging
    {
        /// <summary>
        /// Sends version, sender, copy flag, message, error text, stack trace and a fixed subject.
        /// </summary>
        public static void LogError(string from, string userMessage, string version, string errorText, string stackTrace,
            bool sendCopy)
        {
            // A new client is created for every call, using the ErrorReporting2Soap endpoint
            // configuration.
            var reportingSoapClient =
                new ErrorReporting2SoapClient(ErrorReporting2SoapClient.EndpointConfiguration.ErrorReporting2Soap);
            // Pair marks Key and Value with EmitDefaultValue false, so a null argument leaves its
            // Value out when serialized while the Key remains; SendCopy travels as the text "True"
            // or "False".
            Task task = reportingSoapClient.SendAsync(new[]
            {
                new Pair
                {
                    // Keys are sent in this fixed order.
                    Key = "Version",
                    Value = version
                },
                new Pair
                {
                    Key = "From",
                    Value = from
                },
                new Pair
                {
                    Key = "SendCopy",
                    Value = sendCopy ? "True" : "False"
                },
                new Pair
                {
                    Key = "Message",
                    Value = userMessage
                },
                new Pair
                {
                    Key = "ErrorText",
                    Value = errorText
                },
                new Pair
                {
                    Key = "StackTrace",
                    Value = stackTrace
                },
                new Pair
                {
                    Key = "Subject",
                    Value = "A new problem error report has been submitted!"
                }
            });
            // Wait blocks the calling thread; a failed send surfaces as an AggregateException.
            task.Wait();
        }

        /// <summary>
        /// Same as LogError but without error text or stack trace, and with a different subject.
        /// </summary>
        public static void LogMessage(string from, string userMessage, string version, bool sendCopy)
        {
            var reportingSoapClient =
                new ErrorReporting2SoapClient(ErrorReporting2SoapClient.EndpointConfiguration.ErrorReporting2Soap);
            Task task = reportingSoapClient.SendAsync(new[]
            {
                new Pair
                {
                    Key = "Version",
                    Value = version
                },
                new Pair
                {
                    Key = "From",
                    Value = from
                },
                new Pair
                {
                    Key = "SendCopy",
                    Value = sendCopy ? "True" : "False"
                },
                new Pair
                {
                    Key = "Message",
                    Value = userMessage
                },
                new Pair
                {
                    Key = "Subject",
                    Value = "A new report problem has been submitted!"
                }
            });
            // Blocks like LogError, rethrowing send failures wrapped in AggregateException.
            task.Wait();
        }
    }
}
