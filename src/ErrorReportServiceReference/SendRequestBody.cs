using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ErrorReportServiceReference
{
    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [DataContract(Namespace = "http://errorreports.example/webservices")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class SendRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)] 
        public Pair[] info;
    }
}
