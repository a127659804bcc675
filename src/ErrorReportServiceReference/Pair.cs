using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ErrorReportServiceReference
{
    [DebuggerStepThrough]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [DataContract(Namespace = "http://errorreports.example/webservices", Name = "Pair")]
    public class Pair
    {
        private string KeyField;
        private string ValueField;

        [DataMember(EmitDefaultValue = false)]
        public string Key
        {
            get => KeyField;
            set => KeyField = value;
        }

        [DataMember(EmitDefaultValue = false)]
        public string Value
        {
            get => ValueField;
            set => ValueField = value;
        }
    }
}
