using fMD;

namespace OQe
{
    public class WQr : fMD.nMI
    {
        internal static WQr instance;

        /// <summary>
        /// The constructor is protected, so only subclasses create instances; settings may be
        /// omitted and then passes null to the base.
        /// </summary>
        protected WQr(iej.eew host, mRL.NRt owner, Quaratia.DocumentModel.Interaction.IxAction action, cMl.EMj.L8A settings = null)
            : base(host, owner, action, settings, false)
        {
            Lraj.eraw.uYtZJ6();
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static WQr GetInstance()
        {
            return instance;
        }
    }
}
