/*
 * Generic base for wrappers around data-set actions that work on a selected set of rows. The type
 * constraints tie the action type lgGE to its info type egGw, so any action wrapped here has the
 * row-selection members used below. Each method gets the action via Ggca(), casts it to
 * DataSetActionWithRowSelection<egGw> and passes OcJ9() as the first argument. The selection mode
 * is read through U1qP and written through F1qp, with one predicate and one setter for each
 * ItemSelectionType value used. The remaining methods read strings and a value, or write a column
 * name with or without a value.
 */
namespace lgGt
{
    public abstract class UgGG<lgGE, egGw>
          : Rgcl.lgcu<lgGE>
        where lgGE : Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>
        where egGw : Quaratia.DocumentModel.Interaction.DataSetInfoWithRowSelection
    {
        protected UgGG()
        {
            dLvA.DLvO.MTTr();
        }
        /// <summary>
        /// The five predicates below all compare the same U1qP result against a different
        /// ItemSelectionType, so at most one of them is true. A mode outside these five makes every
        /// one of them false.
        /// </summary>
        public bool CgGn()
        {
            // The cast targets the constrained base type, so the row-selection methods are reached
            // through it.
            return ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .U1qP(OcJ9())
                == Quaratia.DocumentModel.Interaction.ItemSelectionType.This;
        }
        public bool AgG0()
        {
            return ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .U1qP(OcJ9())
                == Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule;
        }
        public bool DgGX()
        {
            return ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .U1qP(OcJ9())
                == Quaratia.DocumentModel.Interaction.ItemSelectionType.Marked;
        }
        public bool kgGS()
        {
            return ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .U1qP(OcJ9())
                == Quaratia.DocumentModel.Interaction.ItemSelectionType.RowIndex;
        }
        public bool ggGK()
        {
            return ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .U1qP(OcJ9())
                == Quaratia.DocumentModel.Interaction.ItemSelectionType.All;
        }
        public string wgGa()
        {
            return ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .Y1q6(OcJ9());
        }
        public string cgG7()
        {
            return ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .w1q2(OcJ9());
        }
        public lyIT.IyIH MgGC()
        {
            return ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .r1q8(OcJ9());
        }
        /// <summary>
        /// Each of the five setters passes one fixed ItemSelectionType to F1qp and matches the
        /// predicate above that tests the same value: ngGd pairs with CgGn, NgGm with AgG0, fgGh
        /// with DgGX, WgGo with kgGS, and LgGQ with ggGK.
        /// </summary>
        public void ngGd()
        {
            ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .F1qp(
                    OcJ9(),
                    Quaratia.DocumentModel.Interaction.ItemSelectionType.This
                );
        }
        public void NgGm()
        {
            ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .F1qp(
                    OcJ9(),
                    Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule
                );
        }
        public void fgGh()
        {
            ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .F1qp(
                    OcJ9(),
                    Quaratia.DocumentModel.Interaction.ItemSelectionType.Marked
                );
        }
        public void WgGo()
        {
            ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .F1qp(
                    OcJ9(),
                    Quaratia.DocumentModel.Interaction.ItemSelectionType.RowIndex
                );
        }
        public void LgGQ()
        {
            ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .F1qp(
                    OcJ9(),
                    Quaratia.DocumentModel.Interaction.ItemSelectionType.All
                );
        }
        public void QgGf(string column)
        {
            ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .e1qJ(OcJ9(), column);
        }
        /// <summary>
        /// Unlike QgGf, which gives e1qJ only the column name, this also hands p1qz a value for
        /// that column.
        /// </summary>
        public void EgGv(string column, lyIT.IyIH value)
        {
            ((Quaratia.DocumentModel.Interaction.DataSetActionWithRowSelection<egGw>)Ggca())
                .p1qz(OcJ9(), column, value);
        }
    }
}
