/*
 * Defines a grid row around a text label, carrying account data and flags, that can also take an
 * image. The constructor builds the label from the given string, sizes the row from it and adds
 * it, and Text always reads back from that label; setting Disabled swaps the label to one of two
 * looked-up strings.
 */
namespace YrTl
{
    public class brTK : WUWq.GridDefinition, mrTm.XrTd
    {
        public string WrT2;
        public string krTp;
        public string lrTz;
        public Quaratia.Platform.ShortcutFileType Brjx;

        private readonly System.Guid userId;
        public System.Guid UserId { get => userId; init { userId = value; } }
        private Accounts.LoginAccount account;
        public Accounts.LoginAccount WrT7() => account;
        public void srTD(Accounts.LoginAccount a) { account = a; }

        private bool flag;
        public bool CrTR() => flag;
        public void ErT6(bool a) { flag = a; }
        public bool Mrjc;
        /// <summary>
        /// Asks the shared pool on each call using UserId alone; the stored account is not
        /// consulted.
        /// </summary>
        public bool wrT5() => yrjO.CloudLibsPool.IsHostLib(UserId);

        private readonly nUd5.yUdP label;
        private bool disabled;
        public bool Disabled
        {
            get => disabled;
            set
            {
                disabled = value;
                // The label text is replaced on every set, even when the value is unchanged.
                label.jLZp(disabled ? lLQ0.ELQe.ULf1(52374) : lLQ0.ELQe.ULf1(33088));
            }
        }

        public string Srjy;
        public bool erj1;

        public override string Text => label.Text;

        public brTK(string a) : base()
        {
            dLvA.DLvO.MTTr();
            bUWD(iU02.GridSize.VUWy);
            iUWR(iU02.GridSize.PUWI, iU02.GridSize.VUWy);
            krTp = a;
            label = new nUd5.yUdP(krTp, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // The size passed on is the label's measured size widened by 20, with no added height.
            BO9L(label.FUmH() + new global::Geometry.Size2D(20d, 0d));
            Height = yO9v();
            WOFX(label);
        }

        public void RrTa(EAkj.xAkT a)
        {
            // The image comes from the shared helper, has two flags cleared, and is placed in a
            // holder aligned near horizontally and centered vertically.
            var image = new BUaS.PUaZ();
            image.aUk9(global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PrepareImage(a, "", 0, true));
            image.dUaa(false);
            image.SUa2(false);
            RO9Q(AO9o() + 25d);
            vOFS(new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox))
            {
                Content = image
            }, true);
        }
    }
}
