/*
 * Lists every library of the design document as a row whose first cell holds one of two markers,
 * Kf5.w2Jm or Kf5.x2JU, and turns the rows marked w2Jm back into library ids for the settings.
 * Each row starts as w2Jm when its id is in the settings' f7FW set. A row event flips the marker,
 * and four toolbar buttons set it either on all rows or on the rows from vYOQ(). libraryIdsByRow
 * ties each row to its id, and CFwU filters the marked rows, maps them to ids and passes those ids
 * to S7Fw.
 */
using Ahc;
using DfF;
using FHt;
using GridSizing;
using ihC;
using kHp;
using llg;
using M52;
using MzC;
using NrVy;
using P57;
using System;
using System.Collections.Generic;
using GridDefinitions;
using Quaratia.Client.Import;
using AWp;
using CRD;
using eCr;
using Qw3;
using cwp;
using Sf7;
using rCi;

namespace jh7
{
    public class Sh5 : GridDefinitions.GridDefinition, IhL
    {
        private QCX libraryGrid;
        private readonly rhO settings;
        /// <summary>
        /// Filled once per row in InitializeControls and only read by GetLibraryId.
        /// </summary>
        private readonly Dictionary<AwM, Guid> libraryIdsByRow = new Dictionary<AwM, Guid>();

        public Sh5(rhO settings)
        {
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            eYjO(15.0);
            this.settings = settings;
            InitializeControls();
        }

        public rhO fFwi()
        {
            return this.settings;
        }

        public string Title
        {
            get
            {
                return nf1.i2JE("Library Components");
            }
        }

        public string Description
        {
            get
            {
                return nf1.i2JE("Additional component libraries are used in the import. Please consider importing these libraries into the project before importing the design. In this case, you will be able to make use of actions that can handle components from imported libraries (like Show or Hide).");
            }
        }

        public void CFwU()
        {
            // Example: with rows for libraries A, B and C where only A and C show w2Jm, the
            // sequence passed to S7Fw holds the ids of A and C. With no rows, the sequence is
            // empty.
            this.fFwi().S7Fw(jHD.Select(jHD.G2Em(this.libraryGrid.Items, new VHP<AwM, bool>(row => ((MCy)row.YYUQ(0)).Text == Kf5.w2Jm)), new VHP<AwM, Guid>(this.GetLibraryId)));
        }

        private void InitializeControls()
        {
            this.libraryGrid = new QCX
            {
                Header = new string[]
                {
                    nf1.i2JE("Current Quaratia Version"),
                    nf1.i2JE("Config"),
                    nf1.i2JE("ImportedQuaratia Version")
                }
            };

            this.libraryGrid.PYL2(new prKz(1.0, 0.0, 0.0, 0.0));

            this.libraryGrid.zY2u(new EventHandler<L5O<kwG>>(this.ToggleRowState));

            WWM wwm4 = new WWM(nf1.i2JE("Prompt on Import"));
            wwm4.eYmH(new EventHandler<H55>(this.IncludeSelectedLibraries));
            WWM wwm3 = new WWM(nf1.i2JE("Ignore Library"));
            wwm3.eYmH(new EventHandler<H55>(this.IncludeAllLibraries));
            WWM wwm = new WWM(nf1.i2JE("Create Dependency"));
            wwm.eYmH(new EventHandler<H55>(this.ExcludeAllLibraries));
            WWM wwm2 = new WWM(nf1.i2JE("Delete Dependency"));
            wwm2.eYmH(new EventHandler<H55>(this.ExcludeSelectedLibraries));

            // The buttons are passed to LYU6 in the order wwm4, wwm3, wwm2, wwm, which is not the
            // order they are created in.
            AwM libraryToolbar = new AwM(true, 0.0, true, null);
            libraryToolbar.eYL5(140.0);
            libraryToolbar.NYxC(15.0);
            libraryToolbar.LYU6(new kwG[]
            {
                wwm4,
                wwm3,
                wwm2,
                wwm
            });

            this.lYUx(this.libraryGrid, true);
            this.lYUx(libraryToolbar, true);

            // The id set is read once, before the loop, and each library is tested against it with
            // D21i.
            IEnumerable<Guid> libraryIds = this.fFwi().f7FW();
            DesignDocument libraries = this.fFwi().W7FR().agK7();

            // Rows are added in the order Libraries yields the ids. An empty library set leaves the
            // grid empty and makes CFwU pass an empty sequence.
            foreach (Guid libraryId in libraries.Libraries)
            {
                xzO library = libraries.UnOh(libraryId);
                this.libraryGrid.mYj0(new string[]
                {
                    jHD.D21i(libraryIds, libraryId) ? Kf5.w2Jm : Kf5.x2JU,
                    library.jnjj(),
                    GlS.RYNU(library.fnrt())
                });
                // GetLibraryId needs every row that CFwU visits to be registered here, because the
                // Dictionary indexer throws KeyNotFoundException for a missing row.
                libraryIdsByRow[this.libraryGrid.wY7M(this.libraryGrid.FY7w() - 1)] = libraryId;
            }

            // Called only after all rows are added and registered.
            this.fFwi().V7FA(ImportSteps.ImportNotes);
        }

        private void ToggleRowState(object sender, L5O<kwG> e)
        {
            // x2JU becomes w2Jm and any other text becomes x2JU. For example, a row showing w2Jm
            // turns to x2JU, then back to w2Jm on a second toggle.
            MCy cell = (MCy)e.GqF3().YYUQ(0);
            cell.Text = ((cell.Text == Kf5.x2JU) ? Kf5.w2Jm : Kf5.x2JU);
        }

        /// <summary>
        /// Sets w2Jm only on the rows from vYOQ(); the other rows keep their marker.
        /// </summary>
        private void IncludeSelectedLibraries(object sender, EventArgs e)
        {
            using (IEnumerator<AwM> enumerator = this.libraryGrid.vYOQ().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ((MCy)enumerator.Current.YYUQ(0)).Text = Kf5.w2Jm;
                }
            }
        }

        /// <summary>
        /// Marks every row in Items with w2Jm, whatever it showed before.
        /// </summary>
        private void IncludeAllLibraries(object sender, EventArgs e)
        {
            using (IEnumerator<AwM> enumerator = this.libraryGrid.Items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ((MCy)enumerator.Current.YYUQ(0)).Text = Kf5.w2Jm;
                }
            }
        }

        /// <summary>
        /// Works like IncludeSelectedLibraries but writes x2JU to the rows from vYOQ().
        /// </summary>
        private void ExcludeSelectedLibraries(object sender, EventArgs e)
        {
            using (IEnumerator<AwM> enumerator = this.libraryGrid.vYOQ().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ((MCy)enumerator.Current.YYUQ(0)).Text = Kf5.x2JU;
                }
            }
        }

        /// <summary>
        /// Writes x2JU to every row in Items, so CFwU will pass an empty sequence afterwards.
        /// </summary>
        private void ExcludeAllLibraries(object sender, EventArgs e)
        {
            using (IEnumerator<AwM> enumerator = this.libraryGrid.Items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ((MCy)enumerator.Current.YYUQ(0)).Text = Kf5.x2JU;
                }
            }
        }

        private Guid GetLibraryId(AwM row)
        {
            return this.libraryIdsByRow[row];
        }
    }
}
