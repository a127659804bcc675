using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace ErrorReportServiceReference
{
    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public class SendRequest
    {
        [MessageBodyMember(Namespace = "http://errorreports.example/webservices", Order = 0, Name = "Send")] 
        public SendRequestBody Body;

        public SendRequest()
        {
        }

        public SendRequest(SendRequestBody Body)
        {
            this.Body = Body;
        }
    }
}
