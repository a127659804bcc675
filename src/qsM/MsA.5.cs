namespace qsM
{
    public abstract partial class MsA : rVnT.aVnH
    {
        /// <summary>The project the client works on.</summary>
        public Jymw.IymE QLna()
        {
            return environment;
        }

        /// <summary>The client's commands.</summary>
        public OMn7.VMnk qLnu()
        {
            return messenger;
        }

        /// <summary>The views open in the client.</summary>
        public SVWj.yVWH<aVnB.TVni> XLn4()
        {
            return viewCollection;
        }

        public TextFormatting.TextFormatController Controller
        {
            get { return commandManager; }
        }

        /// <summary>The project's design document, or null without a project.</summary>
        public dIDy.DesignDocument hLn7()
        {
            return QLna()?.gyor();
        }

        public cywb.aywj DocumentSettings
        {
            get { return QLna()?.DocumentSettings; }
        }

        /// <summary>The active annotation view.</summary>
        public tA9I.jA9V MLn6()
        {
            return layoutState;
        }

        /// <summary>The current page.</summary>
        public oVno.pVnh OLnh()
        {
            return currentPage;
        }

        /// <summary>The current state (editor) of the page, or null.</summary>
        public wORE.RORG fLer()
        {
            return primaryRegion;
        }

        /// <summary>The window that hosts the client.</summary>
        public yVnf.pVnQ KLnS()
        {
            return pageService;
        }

        /// <summary>Whether the document may be edited.</summary>
        public bool DLeb()
        {
            return !isReadOnly;
        }
    }
}
