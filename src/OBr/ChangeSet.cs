/*
 * Records which parts of a document changed as a set of independent boolean flags plus lists of
 * changed Guids and wzO items, and folds them into one answer in HasChanges. Most flags are
 * auto-properties; the rest are private fields reached through paired one-line getter and setter
 * methods. HasChanges reads every flag and both list counts each time it is evaluated, so it
 * always reflects the current state.
 */
namespace OBr
{
    using System;
    using System.Collections.Generic;
    using vzf;

    public class ChangeSet
    {
        private List<Guid> changedIds;
        private List<wzO> changedItems;

        /// <summary>
        /// Both lists start empty and every flag starts false, so a new instance reports no changes
        /// until a flag is set or ids or items are assigned.
        /// </summary>
        public ChangeSet()
        {
            VxDz.txDm.oWct5B();
            changedIds = new List<Guid>();
            changedItems = new List<wzO>();
        }

        /// <summary>
        /// True when any flag is set or either list holds at least one entry. A fresh instance
        /// gives false; assigning ChangedIds a sequence with one Guid makes it true even with every
        /// flag false. The || chain stops at the first true term, so the order of terms affects
        /// only cost.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return ContentChanged
                    || StructureChanged
                    || InteractionsChanged
                    || NotesChanged
                    || changedIds.Count > 0
                    || changedItems.Count > 0
                    || PropertiesChanged
                    || LayoutChanged
                    || StyleChanged
                    || TextChanged
                    || VisibilityChanged
                    || OrderChanged
                    || SelectionChanged
                    || pageStyleChanged
                    || objectAnnotationFieldsChanged
                    || fragmentAnnotationFieldsChanged
                    || globalVariablesChanged
                    || sitemapChanged
                    || mastersChanged
                    || documentFoldersChanged
                    || rulerGuidesChanged
                    || adaptiveViewSetsChanged
                    || modifiedPackagesCopied;
            }
        }

        /// <summary>
        /// Flags without auto-properties; each is read and written through its own pair of methods
        /// below, while HasChanges reads the fields directly.
        /// </summary>
        private bool pageStyleChanged;

        private bool objectAnnotationFieldsChanged;

        private bool fragmentAnnotationFieldsChanged;

        private bool globalVariablesChanged;

        /// <summary>The page style sheet's styles differ (set while merging documents).</summary>
        public bool N0Ff() => pageStyleChanged;

        /// <summary>
        /// Setters store the value as given, so passing false clears a flag that was set earlier.
        /// </summary>
        public void k0F5(bool value) => pageStyleChanged = value;

        /// <summary>The annotation field set of diagram objects differs.</summary>
        public bool q0Fc() => objectAnnotationFieldsChanged;

        public void W0FN(bool value) => objectAnnotationFieldsChanged = value;

        /// <summary>The annotation field set of page fragments differs.</summary>
        public bool L0Fn() => fragmentAnnotationFieldsChanged;

        public void n0FU(bool value) => fragmentAnnotationFieldsChanged = value;

        /// <summary>The global variable set differs.</summary>
        public bool A0Fd() => globalVariablesChanged;

        public void H0F9(bool value) => globalVariablesChanged = value;

        private bool sitemapChanged;

        private bool mastersChanged;

        private bool documentFoldersChanged;

        private bool rulerGuidesChanged;

        private bool adaptiveViewSetsChanged;

        /// <summary>
        /// Has a setter (q0Vh) but no getter in this class, so from outside it can only influence
        /// HasChanges.
        /// </summary>
        private bool modifiedPackagesCopied;

        /// <summary>Sitemap pages were added, moved, removed or renamed.</summary>
        public bool c0F6() => sitemapChanged;

        public void M0Fr(bool value) => sitemapChanged = value;

        /// <summary>Masters were added, moved, removed or renamed.</summary>
        public bool F0FX() => mastersChanged;

        public void N0FA(bool value) => mastersChanged = value;

        /// <summary>Document folders were copied, renamed or removed, or a default folder changed.</summary>
        public bool Y0FL() => documentFoldersChanged;

        public void n0Fz(bool value) => documentFoldersChanged = value;

        /// <summary>Ruler guides were changed, added or removed.</summary>
        public bool Q0FC() => rulerGuidesChanged;

        public void a0Fb(bool value) => rulerGuidesChanged = value;

        /// <summary>The adaptive view sets differ.</summary>
        public bool X0F7() => adaptiveViewSetsChanged;

        public void K0Fo(bool value) => adaptiveViewSetsChanged = value;

        /// <summary>Modified packages were copied into the target document.</summary>
        public void q0Vh(bool value) => modifiedPackagesCopied = value;

        public bool PropertiesChanged { get; set; }

        public bool LayoutChanged { get; set; }

        public bool StyleChanged { get; set; }

        public bool TextChanged { get; set; }

        public bool VisibilityChanged { get; set; }

        public bool OrderChanged { get; set; }

        public bool SelectionChanged { get; set; }

        public bool ContentChanged { get; set; }

        public bool StructureChanged { get; set; }

        public bool InteractionsChanged { get; set; }

        public bool NotesChanged { get; set; }

        /// <summary>
        /// The setter copies the sequence into a new list, so later changes to the caller's
        /// collection do not reach this instance; a null sequence makes the List constructor throw
        /// ArgumentNullException. The getter hands out the internal list itself, typed as
        /// IEnumerable.
        /// </summary>
        public IEnumerable<Guid> ChangedIds
        {
            get { return changedIds; }
            set { changedIds = new List<Guid>(value); }
        }

        /// <summary>
        /// Same copy-on-set rule as ChangedIds; a non-empty list here is enough on its own to make
        /// HasChanges true.
        /// </summary>
        public IEnumerable<wzO> ChangedItems
        {
            get { return changedItems; }
            set { changedItems = new List<wzO>(value); }
        }
    }
}
