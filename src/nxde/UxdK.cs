#pragma warning disable
using System;
using System.Collections.Generic;
namespace nxde
{
    public class UxdK : global::txdp.QxdD<global::HxxX.lxxp>
    {
        /// <summary>
        /// Identity and name given to DefaultStyle, so every library shares the same default.
        /// </summary>
        public static readonly global::System.Guid nm1D;
        public static readonly global::System.String em17;
        public UxdK(global::gzw.qzn document) : base(document)
        {
        }
        public override global::System.String TypeName
        {
            get
            {
                return wxDc.FxDB.bJku(0);
            }
        }
    }
}
