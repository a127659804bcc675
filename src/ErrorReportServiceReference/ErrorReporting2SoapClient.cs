using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ErrorReportServiceReference
{
    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public class ErrorReporting2SoapClient : ClientBase<ErrorReporting2Soap>, ErrorReporting2Soap
    {
        public enum EndpointConfiguration
        {
            ErrorReporting2Soap
        }

        public ErrorReporting2SoapClient(EndpointConfiguration endpointConfiguration)
            : base(GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration))
        {
        }

        Task<SendResponse> ErrorReporting2Soap.SendAsync(SendRequest request)
        {
            return Channel.SendAsync(request);
        }

        public Task<SendResponse> SendAsync(Pair[] info)
        {
            var inValue = new SendRequest(new SendRequestBody { info = info });
            return ((ErrorReporting2Soap)this).SendAsync(inValue);
        }

        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
        {
            if (endpointConfiguration == EndpointConfiguration.ErrorReporting2Soap)
            {
                var result = new BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                return result;
            }
            throw new InvalidOperationException(string.Format("Could not find endpoint with name '{0}'.", endpointConfiguration));
        }

        /// <summary>
        /// The service page's address is not in the tree; the path under the service's namespace
        /// host is a guess.
        /// </summary>
        private static EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
        {
            if (endpointConfiguration == EndpointConfiguration.ErrorReporting2Soap)
            {
                return new EndpointAddress("http://errorreports.example/webservices/ErrorReporting2.asmx");
            }
            throw new InvalidOperationException(string.Format("Could not find endpoint with name '{0}'.", endpointConfiguration));
        }
    }
}
