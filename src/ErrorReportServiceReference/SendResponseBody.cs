using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ErrorReportServiceReference
{
    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [DataContract]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class SendResponseBody
    {
    }
}
