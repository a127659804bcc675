/*
 * Holds the settings for an annotations report: which pages, page masters and widgets to include,
 * whether each part is generated, and the ordered field lists for the page-fragment and widget
 * annotation tables. Both constructors set the same defaults through InitializeDefaults, and most
 * members simply store a flag or string. Three getters do work before returning: SelectedPageIds
 * drops ids that PageSpec no longer lists as linkable, and the two field-list getters pass the
 * document's current field set and fixed default fields to rgpL. All three reach the document
 * through PageSpec, so they need pFVH to yield a DesignDocument.
 */
#nullable disable
namespace Quaratia.DocumentModel.Reports.AnnotationsReport
{
    using Quaratia.DocumentModel.SpecGen;
    using CRD;
    using DfF;
    using FHt;
    using fraD;
    using JLV;
    using jryD;
    using mryS;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using OldDocumentDatas;

    public partial class AnnotationsReportSpec : oLK
    {
        /// <summary>
        /// Starts empty. The setter replaces it with the result of jHD.c2ed, and the getter prunes
        /// it in place.
        /// </summary>
        private List<Guid> selectedPageIds = new List<Guid>();
        private List<SelectableObject> pageFragmentAnnotationFields = new List<SelectableObject>();
        private List<SelectableObject> widgetAnnotationOrder = new List<SelectableObject>();
        private bool addAllPages;
        private string addPageByName;
        private bool addCurrentPage;
        private bool generatePageMasterReport;
        /// <summary>
        /// Has no initializer; InitializeDefaults gives both constructors a fresh list, but the
        /// setter accepts any value, null included.
        /// </summary>
        private List<Guid> selectedMasterIds;
        private bool addAllPageMasters;
        private bool addCurrentPageMaster;
        private bool onlyWidgetsWithAnnotations;
        private string addMasterByName;
        private bool generateWidgetReport;
        private bool addAllPagesToWidgetReport;
        private bool addCurrentPageToWidgetReport;
        private string addPageToWidgetReportByName;

        public AnnotationsReportSpec(bryn model) : base(model) {
            this.InitializeDefaults();
        }

        public AnnotationsReportSpec(Guid id, Guid documentId) : base(id, documentId) {
            this.InitializeDefaults();
        }

        /// <summary>
        /// Turns the generate flags and the "current" flags on and clears the page-name fields.
        /// AddAllPageMasters, AddAllPagesToWidgetReport and OnlyWidgetsWithFootnotes are not set,
        /// so they stay false.
        /// </summary>
        private void InitializeDefaults() {
            this.GenerateWidgetReport = true;
            // Unlike the empty page names, the master name starts as a localized string looked up
            // by a fixed key.
            this.AddMasterByName = DfF.nf1.i2JE(fraD.xraI.qESJ(305810));
            this.OnlyWidgetsWithAnnotations = true;
            this.AddCurrentPageMaster = true;
            this.SelectedMasterIds = new List<Guid>();
            this.GeneratePageMasterReport = true;
            this.AddCurrentPage = true;
            this.AddPageByName = "";
            this.AddAllPages = true;
            this.AddPageToWidgetReportByName = "";
            this.AddCurrentPageToWidgetReport = true;
        }

        public bool AddAllPages {
            get {
                return this.addAllPages;
            }
            set {
                this.addAllPages = value;
            }
        }

        public string AddPageByName {
            get {
                return this.addPageByName;
            }
            set {
                this.addPageByName = value;
            }
        }

        public bool AddCurrentPage {
            get {
                return this.addCurrentPage;
            }
            set {
                this.addCurrentPage = value;
            }
        }

        /// <summary>
        /// Every read prunes first and then returns the stored list itself, so a caller sees the
        /// pruned state. Example: selected {A, B} with linkable {A, C} removes B and returns {A}.
        /// </summary>
        public IEnumerable<Guid> SelectedPageIds {
            get {
                this.RemoveMissingPages();
                return this.selectedPageIds;
            }
            set {
                this.selectedPageIds = jHD.c2ed<Guid>(value);
            }
        }

        public bool GeneratePageMasterReport {
            get {
                return this.generatePageMasterReport;
            }
            set {
                this.generatePageMasterReport = value;
            }
        }

        /// <summary>
        /// Returned and stored as is, with no pruning, unlike SelectedPageIds.
        /// </summary>
        public List<Guid> SelectedMasterIds {
            get {
                return this.selectedMasterIds;
            }
            set {
                this.selectedMasterIds = value;
            }
        }

        public bool AddAllPageMasters {
            get {
                return this.addAllPageMasters;
            }
            set {
                this.addAllPageMasters = value;
            }
        }

        public bool AddCurrentPageMaster {
            get {
                return this.addCurrentPageMaster;
            }
            set {
                this.addCurrentPageMaster = value;
            }
        }

        public bool OnlyWidgetsWithAnnotations {
            get {
                return this.onlyWidgetsWithAnnotations;
            }
            set {
                this.onlyWidgetsWithAnnotations = value;
            }
        }

        public string AddMasterByName {
            get {
                return this.addMasterByName;
            }
            set {
                this.addMasterByName = value;
            }
        }

        public bool GenerateWidgetReport {
            get {
                return this.generateWidgetReport;
            }
            set {
                this.generateWidgetReport = value;
            }
        }

        public bool AddAllPagesToWidgetReport {
            get {
                return this.addAllPagesToWidgetReport;
            }
            set {
                this.addAllPagesToWidgetReport = value;
            }
        }

        public bool AddCurrentPageToWidgetReport {
            get {
                return this.addCurrentPageToWidgetReport;
            }
            set {
                this.addCurrentPageToWidgetReport = value;
            }
        }

        public string AddPageToWidgetReportByName {
            get {
                return this.addPageToWidgetReportByName;
            }
            set {
                this.addPageToWidgetReportByName = value;
            }
        }

        public bool OnlyWidgetsWithFootnotes { get; set; }

        /// <summary>
        /// Every read calls UpdatePageFragmentAnnotationFields, so the list is checked against the
        /// document's current field set. A value passed to the setter is not synced until the next
        /// read.
        /// </summary>
        public List<SelectableObject> PageFragmentAnnotationFields {
            get {
                this.UpdatePageFragmentAnnotationFields();
                return this.pageFragmentAnnotationFields;
            }
            set {
                this.pageFragmentAnnotationFields = value;
            }
        }

        public List<SelectableObject> WidgetAnnotationOrder {
            get {
                this.UpdateWidgetAnnotationOrder();
                return this.widgetAnnotationOrder;
            }
            set {
                this.widgetAnnotationOrder = value;
            }
        }

        /// <summary>
        /// An explicit cast, so it throws InvalidCastException if pFVH returns some other non-null
        /// type. The page pruning and both field-list updates depend on it.
        /// </summary>
        public DesignDocument PageSpec {
            get {
                return (DesignDocument)this.pFVH();
            }
        }

        private void UpdatePageFragmentAnnotationFields() {
            DocumentDataList fieldSet = this.PageSpec.PageFragmentAnnotationFieldSet.Dn6r();
            // Page fragments pass an empty optional-field set, while widgets pass
            // WidgetOptionalFields.
            this.rgpL(this.pageFragmentAnnotationFields, fieldSet, PageFragmentDefaultFields, new AnnotationTableSpecialField[0]);
        }

        /// <summary>
        /// Builds a new six-element array on each read. Most entries are page-master fields, plus
        /// MasterBehavior and Interactions.
        /// </summary>
        private static IEnumerable<AnnotationTableSpecialField> PageFragmentDefaultFields {
            get {
                return new AnnotationTableSpecialField[6] { AnnotationTableSpecialField.PageMasterId, AnnotationTableSpecialField.PageMaster, AnnotationTableSpecialField.PageMasterName, AnnotationTableSpecialField.PageMasterNumber, AnnotationTableSpecialField.MasterBehavior, AnnotationTableSpecialField.Interactions };
            }
        }

        private static IEnumerable<AnnotationTableSpecialField> WidgetDefaultFields {
            get {
                // Shares PageMasterId, PageMasterName and Interactions with the page-fragment set,
                // and adds ObjectId, Footnote and Name.
                return new AnnotationTableSpecialField[6] { AnnotationTableSpecialField.ObjectId, AnnotationTableSpecialField.PageMasterId, AnnotationTableSpecialField.PageMasterName, AnnotationTableSpecialField.Footnote, AnnotationTableSpecialField.Name, AnnotationTableSpecialField.Interactions };
            }
        }

        /// <summary>
        /// Widget fields passed to rgpL apart from the defaults. Page-fragment
        /// fields have no such set.
        /// </summary>
        private static IEnumerable<AnnotationTableSpecialField> WidgetOptionalFields {
            get {
                return new AnnotationTableSpecialField[4] { AnnotationTableSpecialField.WidgetText, AnnotationTableSpecialField.WidgetTooltip, AnnotationTableSpecialField.ListOptions, AnnotationTableSpecialField.LocationAndSize };
            }
        }

        private void UpdateWidgetAnnotationOrder() {
            DocumentDataList fieldSet = this.PageSpec.DiagramObjectAnnotationFieldSet.Dn6r();
            this.rgpL(this.widgetAnnotationOrder, fieldSet, WidgetDefaultFields, WidgetOptionalFields);
        }

        private void RemoveMissingPages() {
            Guid[] pageIds = this.PageSpec.LinkablePageIds;
            // Collected first and removed in a second pass, because removing from a List while a
            // foreach walks it throws InvalidOperationException.
            ArrayList missingIds = new ArrayList();
            foreach (Guid pageId in this.selectedPageIds) {
                // A linear search per selected id. A missing id listed twice is collected twice,
                // and each Remove call takes out one occurrence, so both copies go.
                if (Array.IndexOf<Guid>(pageIds, pageId) < 0)
                    missingIds.Add(pageId);
            }
            foreach (Guid missingId in missingIds) {
                this.selectedPageIds.Remove(missingId);
            }
        }

        public override string TypeName {
            get {
                // Taken from the same localized lookup as the defaults, with a fixed key.
                return fraD.xraI.qESJ(29256);
            }
        }

        /// <summary>
        /// After loading, the widget and page-fragment field lists are synced before the base class
        /// finishes loading. Then any widget field whose name equals one localized string
        /// gets its value replaced with another.
        /// </summary>
        protected override void OnLoadComplete() {
            // Reads the fields directly, not through the properties, so no rgpL sync or page
            // pruning runs here.
            this.tgpT(this.widgetAnnotationOrder, this.pageFragmentAnnotationFields);
            foreach (SelectableObject field in this.widgetAnnotationOrder) {
                // Exact string comparison. Only fields whose name matches in full are renamed.
                if (field.GetName() == DfF.nf1.i2JE(fraD.xraI.qESJ(109462)))
                    field.SetName(DfF.nf1.i2JE(fraD.xraI.qESJ(36214)));
            }
            // Called last, after both lists are handled and the widget fields renamed.
            base.OnLoadComplete();
        }
    }
}
