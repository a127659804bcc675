/*
 * A toolbox widget derived from z7B that owns a fixed maA definition and a per-object Guid, both
 * set in the constructor. Its count, captions, hints and tooltips depend on the object returned by
 * Client.rCA5(), and most texts switch between two lookup ids on EnableChildren. Texts come from
 * FxDB.bJku ids, most passed through hVv.VV2.DT1g.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using m7c;
using QaQ;
using Wgh;
using wxDc;

namespace M7E
{ 
    public class J7h : z7B
    {
        /// <summary>
        /// Runs VxDz.txDm.oWct5B() before building anything, then gives each new object its own
        /// Guid and builds the definition once into a readonly field.
        /// </summary>
        public J7h()
        {
            VxDz.txDm.oWct5B();
            _id = Guid.NewGuid();
            var definition = new maA();
            definition.Ws7G(true);
            definition.fFM(false);
            definition.kFw(true);
            definition.ReadOnly = false;
            definition.bVT(pdN.Yd3.wWr);
            definition.TV7 = true;
            _widgetDefinition = definition;
        }

        protected override dax.tas tCDw()
        {
            return _widgetDefinition;
        }

        protected override MF2.NF9 ACDX()
        {
            return BtyY.Sitemap;
        }

        /// <summary>
        /// Asks the existing definition to run QCRL; the definition object itself is never
        /// replaced.
        /// </summary>
        public void RefreshDefinition()
        {
            if (_widgetDefinition != null)
                _widgetDefinition.QCRL();
        }

        /// <summary>
        /// Restores the same element type value the constructor set.
        /// </summary>
        public void ResetElementType()
        {
            _widgetDefinition.bVT(pdN.Yd3.wWr);
        }

        public override int XCM2() => 800;

        /// <summary>
        /// Yields "0" when there is no client or rCA5() returns null; otherwise it is the zgc.Count
        /// of AllPageFolderIds as a string.
        /// </summary>
        public override string Count
        {
            get
            {
                if (Client == null) return "0";
                var comp = Client.rCA5();
                if (comp == null)
                    return "0";
                else
                    return zgc.Count(comp.AllPageFolderIds).ToString();
            }
        }

        /// <summary>
        /// Calls rCA5() again on every read, so the value follows the current client state and is
        /// false whenever either lookup is null.
        /// </summary>
        public bool EnableChildren
        {
            get
            {
                if (Client == null)
                    return false;

                var comp = Client.rCA5();
                if (comp == null)
                    return false;

                return comp.Wm0P();
            }
        }

        public override string kCPG()
        {
            if (EnableChildren)
                return hVv.VV2.DT1g(FxDB.bJku(37924));
            return hVv.VV2.DT1g(FxDB.bJku(37910));
        }

        public override string DCDL()
        {
            if (EnableChildren)
                return hVv.VV2.DT1g(FxDB.bJku(37958));
            return hVv.VV2.DT1g(FxDB.bJku(37942));
        }

        public override Quaratia.Platform.ToolBoxContext FCMQ() { return Quaratia.Platform.ToolBoxContext.InterfaceControl; }
        public override string UCMM() { return FxDB.bJku(7832); }
        /// <summary>
        /// With children disabled this returns the same id as UCMM.
        /// </summary>
        public override string nCDN()
        {
            if (EnableChildren)
                return FxDB.bJku(38004);
            return FxDB.bJku(7832);
        }

        /// <summary>
        /// Hint and Text of each control get the same string, and the ktyr tooltip repeats the Ftyc
        /// one.
        /// </summary>
        protected override void SCDT()
        {
            if (EnableChildren)
            {
                Ftyc.Hint = hVv.VV2.DT1g(FxDB.bJku(38050));
                NtyN.Hint = hVv.VV2.DT1g(FxDB.bJku(38074));
                Ftyc.Text = hVv.VV2.DT1g(FxDB.bJku(38050));
                NtyN.Text = hVv.VV2.DT1g(FxDB.bJku(38074));
                ktyr.ToolTip = hVv.VV2.DT1g(FxDB.bJku(38050));
            }
            else
            {
                Ftyc.Hint = hVv.VV2.DT1g(FxDB.bJku(37842));
                NtyN.Hint = hVv.VV2.DT1g(FxDB.bJku(37816));
                Ftyc.Text = hVv.VV2.DT1g(FxDB.bJku(37842));
                NtyN.Text = hVv.VV2.DT1g(FxDB.bJku(37816));
                ktyr.ToolTip = hVv.VV2.DT1g(FxDB.bJku(37842));
            }
        }

        /// <summary>
        /// Base setup runs first, so the tooltip set here replaces whatever the base assigned.
        /// </summary>
        public override void KCMP()
        {
            base.KCMP();
            yty6.Lyou.ToolTip = hVv.VV2.DT1g(FxDB.bJku(38104));
        }

        public override Guid ECQn()
        {
            return _id;
        }

        internal static bool HasNoInstance()
        {
            return _instance == null;
        }

        internal static J7h GetInstance()
        {
            return _instance;
        }

        private readonly maA _widgetDefinition;
        private readonly Guid _id;

        /// <summary>
        /// Shared by all J7h objects and internal, so code elsewhere in the assembly can set it.
        /// </summary>
        internal static J7h _instance;
    }
}
