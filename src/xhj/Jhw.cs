/*
 * Settable holder for an import package choice: two xzO values, an ImportPackageAction, a
 * MatchType and a flag for adding to the overwritten items to import. It has no logic of its own,
 * so any field that is never set keeps its default, with the enum fields at their zero value and
 * the flag at false.
 */
using MzC;

namespace xhj
{
    public class Jhw
    {
        #region Backing fields

        private xzO m_OnAction;
        private xzO m_OnCanceled;
        private Quaratia.Client.Import.ImportPackageAction m_Action;
        private Quaratia.Client.Import.MatchType m_MatchType;
        private bool m_AddToOverwrittenItemsToImport;

        #endregion Backing fields

        #region Accessors / Mutators

        /// <summary>
        /// Backed by m_OnAction, and ImportPackageCanceled by m_OnCanceled, so the field names do
        /// not match the property names.
        /// </summary>
        public xzO ImportPackageAction
        {
            get { return m_OnAction; }
            set { m_OnAction = value; }
        }

        public xzO ImportPackageCanceled
        {
            get { return m_OnCanceled; }
            set { m_OnCanceled = value; }
        }

        public Quaratia.Client.Import.ImportPackageAction Action
        {
            get { return m_Action; }
            set { m_Action = value; }
        }

        public Quaratia.Client.Import.MatchType MatchType
        {
            get { return m_MatchType; }
            set { m_MatchType = value; }
        }

        public bool AddToOverwrittenItemsToImport
        {
            get { return m_AddToOverwrittenItemsToImport; }
            set { m_AddToOverwrittenItemsToImport = value; }
        }

        #endregion Accessors / Mutators
    }
}
