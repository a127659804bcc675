/*
 * Fills a grid page with a list view for importing either pages or masters, picked by the virtual
 * ImportType, and hands the view's selection back to the import state. The constructor builds the
 * view and assigns ImportState. The ImportState setter calls FillInView to load the view from that
 * state, and the constructor then calls InitPage. Later, CFwU reads the view's selection and
 * passes it to a different import-state method for each import type.
 */
using Ahc;
using Quaratia.Client.Import;
using DfF;
using fraD;
using GridSizing;
using ihC;
using NrVy;
using uVy;
using GridDefinitions;
using ySr;

namespace Ehz
{
    /// <summary>
    /// Shared page for importing pages or masters. ImportType picks the view, the lists shown and
    /// where CFwU sends the selection.
    /// </summary>
    public class Ihl : GridDefinitions.GridDefinition, IhL
    {
        #region Backing fields

        private readonly oSy View;
        private rhO m_ImportState;

        #endregion Backing fields

        #region Constructors / Destructors

        protected Ihl(rhO imc)
        {
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            // ImportType is virtual and is read here inside the base constructor, so a subclass
            // override decides which view class is created. That override cannot rely on the
            // subclass's own fields, which are not yet assigned at this point.
            if (ImportType == ImportType.Masters)
                View = new Vnj.unw();
            else 
                View = new GSV.ESK();
            View.uTC(true);
            View.DTb(false);
            kWb.uWV group1 = new kWb.uWV();
            group1.YY3C(false);
            group1.Content = View;
            group1.PYL2(new prKz(1d, 0d, 0d, 0d));
            lYUx(new DKz(View, 10d, 5d), true);
            lYUx(group1, true);
            // View must already be assigned here, because the ImportState setter calls FillInView,
            // which reads View. InitPage comes after this line because it uses ImportState.
            ImportState = imc;
            InitPage();
        }

        #endregion Constructors / Destructors

        #region Accessors / Mutators

        /// <summary>
        /// Import specific state
        /// </summary>
        public rhO ImportState
        {
            get { return m_ImportState; }
            set
            {
                // Every assignment, including the one in the constructor, reloads the view from
                // the new state.
                m_ImportState = value;
                FillInView();
            }
        }

        public string Title
        {
            get
            {
                return nf1.K2JI(xraI.qESJ(95936), new object[] { ImportType == ImportType.Masters ? nf1.i2JE(xraI.qESJ(33620)) : nf1.i2JE(xraI.qESJ(37546)) });
            }
        }
        
        protected virtual ImportType ImportType { get { return ImportType.Pages; } }
        public string Description
        {
            get { return ImportType == ImportType.Masters ? nf1.i2JE(xraI.qESJ(96062)) : nf1.i2JE(xraI.qESJ(95960)); }
        }
        #endregion Accessors / Mutators

        #region Methods

        public void CFwU()
        {
            if (ImportType == ImportType.Pages)
            {
                ImportState.X7FK(View.RjQT());
            }
            else
            {
                ImportState.E7FZ(View.RjQT());
            }
        }
        private void FillInView()
        {
            View.Jjhv(ImportState.W7FR().agK7());
            if (ImportType == ImportType.Masters)
            {
                View.dFIp(ImportState.W7FR().agK7().Region);
                View.jjQZ(ImportState.X7FT());
            }
            else
            {
                View.dFIp(ImportState.W7FR().agK7().Sitemap);
                View.jjQZ(ImportState.H7Fo());
            }
        }
        protected virtual void InitPage()
        {
            ImportState.V7FA(ImportSteps.SelectMasters);
        }
        #endregion Methods
    }
}
