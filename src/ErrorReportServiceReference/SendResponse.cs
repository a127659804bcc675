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
    public class SendResponse
    {
        [MessageBodyMember(Namespace = "http://errorreports.example/webservices", Order = 0, Name = "SendResponse")] 
        public SendResponseBody Body;

        public SendResponse()
        {
        }

        public SendResponse(SendResponseBody Body)
        {
            this.Body = Body;
        }
    }
}
