namespace DLF
{
    /// <summary>
    /// The page style manager: the style list dialog (oLB.PLY) over the project's page style
    /// sheet, the page kind's twin of ILk.xLN. Jh5f opens it, optionally adding a style to the
    /// list first, and gives back the style it added when the dialog closes with OK (null
    /// otherwise, or when nothing was added).
    /// </summary>
    public class mLJ : oLB.PLY<Rxx1.cxx5>
    {
        private mLJ(hdw.Xdn client, Rxx1.cxx5 styleToAdd)
            : base(client, styleToAdd)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Shows the page style manager for client; a non-null style is added to the list when it
        /// opens (see PLY.OnShown). OK keeps the edits, anything else restores the styles.
        /// </summary>
        public static Rxx1.cxx5 Jh5f(hdw.Xdn client, Rxx1.cxx5 style)
        {
            using (mLJ dialog = new mLJ(client, style))
            {
                return dialog.Bh5c();
            }
        }

        protected override Quaratia.Types.Repositorydef.StyleReposity<Rxx1.cxx5> qCsu()
        {
            return Client.rCA5().PageStyleSheet;
        }

        /// <summary>
        /// The style to select when the dialog opens: the base style of the open page, or null
        /// (the default style row) when no page is open or it has no base style.
        /// </summary>
        protected override Rxx1.cxx5 lCsI()
        {
            yFn.SFf page = Client.cCAx() as yFn.SFf;
            if (page == null)
            {
                return null;
            }
            return page.x0aA();
        }

        /// <summary>Nothing to prepare before the list selection is made.</summary>
        protected override void uCs9()
        {
        }

        /// <summary>The edited style needs no extra set-up in this kind.</summary>
        protected override void jCsf()
        {
        }

        /// <summary>Value edits go to the styles directly (PLY.OnStyleValueChanged).</summary>
        protected override void vCsK()
        {
        }

        /// <summary>The lists are refreshed by PLY itself.</summary>
        protected override void LCsL()
        {
        }

        /// <summary>
        /// The action works only while a page is open (build B's twin hT9.STR: sFET).
        /// </summary>
        protected override bool QCsj()
        {
            return Client.cCAx() is yFn.SFf;
        }

        /// <summary>
        /// Takes the open page's formatting into the edited style, as build B's twin does (hT9.STR:
        /// iFEn): the page's style stack is copied into the style. PLY also runs this right after it
        /// adds a new style, so a style made from the page panel starts with the page's settings.
        /// </summary>
        protected override void VCsp()
        {
            yFn.SFf page = Client.cCAx() as yFn.SFf;
            if (page == null)
            {
                return;
            }
            Style.TmWA<Rxx1.cxx5>(page.f0aU(), true);
        }
    }
}
