using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ErrorReportServiceReference
{
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [ServiceContract(Namespace = "http://errorreports.example/webservices", ConfigurationName = "ErrorReportServiceReference.ErrorReporting2Soap")]
    public interface ErrorReporting2Soap
    {
        [OperationContract(Action = "http://errorreports.example/webservices/Send", ReplyAction = "*")]
        Task<SendResponse> SendAsync(SendRequest request);
    }
}
