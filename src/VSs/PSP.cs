/*
 * Tree node that shows one package. Setting the package through GjKe moves OnPackageChanged from
 * the old package to the new one and copies the new package's text. Each change event then
 * re-reads that text and calls hfC on the object returned by GetTree for this node.
 */
using System;
using System ;
using System . Collections . Generic ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using jVJ;
using doC;
using MzC;
using tSp;
namespace vSs
{
    public class PSP : OVo
    {
        private coO client;
        private xzO package;
        private static PSP instance;
        public coO Client
        {
            get
            {
                return client;
            }
            set
            {
                client = value;
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        protected FSM NjKc ( )
        {
            return ( GetTree() as FSM );
        }
        public override void qFmr ( )
        {
            NjKc ( ) . Edit ( ) ;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public xzO SjKE ( )
        {
            return package;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void GjKe ( xzO value )
        {
            // The handler is passed to nnjS on the outgoing package before the field is replaced,
            // so that package's events stop reaching OnPackageChanged.
            if (MryA.pryg.op_Inequality(package, null))
            {
                package.nnjS(new System.EventHandler(OnPackageChanged));
            }
            package = value;
            // A null value leaves the node with no package and no handler, and skips the Text and
            // IFmB steps, so Text keeps its last value.
            if (!MryA.pryg.op_Inequality(package, null))
            {
                return;
            }
            package.BnjF(new System.EventHandler(OnPackageChanged));
            Text = package.jnjj();
            IFmB(value.fnrt());
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override System.Guid GetId()
        {
            xzO val = package;
            // With no package the id is Guid.Empty rather than an exception or null.
            if (val == null)
            {
                return System.Guid.Empty;
            }
            return val.PackageId;
        }
        public PSP()
        {
            xVe(0);
            FH9(true);
            Indent = 0;
            FHq(true);
            IHb(false);
        }
        public override void Dispose()
        {
            base.Dispose();
            // Passing null runs only the detach branch of GjKe, which takes OnPackageChanged off
            // the current package when this node is disposed.
            GjKe(null);
        }
        private void OnPackageChanged(object sender, System.EventArgs e)
        {
            Text = SjKE().jnjj();
            // Text is refreshed from the package before hfC is called with this node and -1.
            GetTree().hfC(this, -1);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override bool HFm0()
        {
            return false;
        }
        internal static bool HasNoInstance()
        {
            return instance == null;
        }
        internal static PSP GetInstance()
        {
            return instance;
        }
    }
}
