/*
 * Builds an entry from a login account and picks its display text: a shared default when the
 * stored kind is zero, otherwise the account host in upper case, or the base text when no host was
 * given.
 */
namespace ErTo
{
    public partial class KrTh : nUd5.yUdP, mrTm.XrTd
    {
        private static readonly string defaultText;

        private readonly System.Guid userId;
        public System.Guid UserId => userId;

        private readonly string host;
        private string GetHost() => host;

        private int kind;
        public int erTv() => kind;
        public void wrTn(int a) { kind = a; }
        public bool IrT0() => erTv() == 0;
        public override string Text
        {
            get
            {
                // Kind is checked before host, so a zero kind shows the default even when a host
                // is set.
                if (IrT0())
                {
                    return defaultText;
                }

                if (GetHost() != null)
                {
                    return new tUrH.yUr9(GetHost()).Host.ToUpper();
                }

                return base.Text;
            }
        }

        /// <summary>
        /// An entry with no account: kind stays zero, so it shows the default text.
        /// </summary>
        public KrTh()
        {
            dLvA.DLvO.MTTr();
        }

        public KrTh(Accounts.LoginAccount a) : this()
        {
            dLvA.DLvO.MTTr();
            userId = a.UserId;
            host = a.Host;
            wrTn(a.GetVersion());
        }
    }
}
