/*
 * Runs a step-by-step wizard that imports pages, masters, styles, variables, annotation fields,
 * page fragments and adaptive views from one project document into a target document. A stack of
 * steps tracks the current step. Step pages set NextStep, GoNext pushes it, GoBack pops, and
 * GoNext runs Finish when the next step is Finish. Assigning ImportDocument builds the selectable
 * item lists. Assigning SelectedPageIds or SelectedMasterIds rebuilds the package entries, each
 * matched against the target by unique name or package id, so TargetDocument must already be set.
 * Finish imports each category in a fixed order, then runs ImportPackagesTask under a progress
 * dialog to remap ids, copy packages and place tree nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.Client.Import;
using Quaratia.Platform;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;
using AdaptiveView = global::dln.ulx;

namespace MelsaVan
{
    public class ImportTransaction : IDisposable
    {
        /// <summary>
        /// Holds boxed ImportSteps values and its top is the current step. The constructor seeds
        /// SelectPages, so the stack starts with one step and CanGoBack is true only once more
        /// steps have been pushed.
        /// </summary>
        private Stack steps;
        /// <summary>
        /// The step GoNext will push next; CanGoNext compares it with the top of the stack.
        /// </summary>
        private ImportSteps nextStep;
        private ProjectDocument importDocument;
        private List<Guid> selectedPackageIds;
        private List<Guid> selectedPageIds;
        private List<Guid> selectedMasterIds;
        private bool overwritePageFragments;
        /// <summary>
        /// Ids in the import document that CopyPackagesAsNew copies under fresh ids. They are
        /// handled apart from the selected and referenced entries.
        /// </summary>
        private List<Guid> packageIdsToCopy;
        private IEnumerable<Guid> selectedSitemapPageIds;
        private List<Guid> selectedAdaptiveViewIds;
        private bool importPublishNotes;
        private bool allowPublishUpdates;
        /// <summary>
        /// Backing stores for the three public events. Subscriptions go through Add and Remove, and
        /// Raise passes this transaction as the sender.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent nextStepChangedHandlers;
        private readonly global::pIyO.SimpleWeakEvent currentStepChangedHandlers;
        private readonly global::pIyO.SimpleWeakEvent finishedHandlers;
        private IClient client;
        private ProjectDocument targetDocument;
        private bool overwriteAnnotationFields;
        /// <summary>
        /// Entries for packages the user picked directly, keyed by their id in the import document.
        /// referencedEntries holds packages reached through references from them. Keeping the two
        /// apart lets IsSelectedEntry tell them apart, and GetImportEntries merges them.
        /// </summary>
        private readonly Dictionary<Guid, PackageImportEntry> selectedEntries;
        private readonly Dictionary<Guid, PackageImportEntry> referencedEntries;

        #region Properties

        /// <summary>
        /// This list and the other item lists below stay null until ImportDocument is assigned,
        /// which replaces all of them. The Selected* properties read these lists, so they need that
        /// assignment first.
        /// </summary>
        public List<ImportItem> ObjectAnnotationViewItems { get; private set; }

        public List<ImportItem> ObjectAnnotationFieldItems { get; private set; }

        public List<ImportItem> PageFragmentItems { get; private set; }

        public bool OverwritePageFragments
        {
            get { return this.overwritePageFragments; }
            set { this.overwritePageFragments = value; }
        }

        public List<ImportItem> DefaultStyleItems { get; private set; }

        public List<ImportItem> CustomStyleItems { get; private set; }

        public List<ImportItem> DefaultPageStyleItems { get; private set; }

        public List<ImportItem> CustomPageStyleItems { get; private set; }

        public List<ImportItem> VariableItems { get; private set; }

        public IEnumerable<Guid> SelectedSitemapPageIds
        {
            get { return this.selectedSitemapPageIds; }
            set { this.selectedSitemapPageIds = value; }
        }

        /// <summary>
        /// The setter copies the given sequence into a new list, so later changes to the caller's
        /// collection do not reach this transaction.
        /// </summary>
        public IEnumerable<Guid> SelectedAdaptiveViewIds
        {
            get { return this.selectedAdaptiveViewIds; }
            set { this.selectedAdaptiveViewIds = new List<Guid>(value); }
        }

        public bool ImportPublishNotes
        {
            get { return this.importPublishNotes; }
            set { this.importPublishNotes = value; }
        }

        public bool AllowPublishUpdates
        {
            get { return this.allowPublishUpdates; }
            set { this.allowPublishUpdates = value; }
        }

        #endregion

        #region Constructors

        public ImportTransaction()
        {
            this.steps = new Stack();
            this.selectedPackageIds = new List<Guid>();
            this.selectedPageIds = new List<Guid>();
            this.selectedMasterIds = new List<Guid>();
            this.packageIdsToCopy = new List<Guid>();
            this.selectedAdaptiveViewIds = new List<Guid>();

            this.nextStepChangedHandlers = new global::pIyO.SimpleWeakEvent();
            this.currentStepChangedHandlers = new global::pIyO.SimpleWeakEvent();
            this.finishedHandlers = new global::pIyO.SimpleWeakEvent();

            this.selectedEntries = new Dictionary<Guid, PackageImportEntry>();
            this.referencedEntries = new Dictionary<Guid, PackageImportEntry>();

            // The wizard always starts on page selection; nextStep keeps its default value until a
            // step page assigns it.
            this.steps.Push(ImportSteps.SelectPages);
            this.SelectedSitemapPageIds = new List<Guid>();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Drops the document and step references and empties two selection lists. After this,
        /// CurrentStep, CanGoNext and CanGoBack cannot be used, because steps is null.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.steps = null;
            this.importDocument = null;
            this.TargetDocument = null;
            this.selectedPackageIds.Clear();
            this.ObjectAnnotationViewItems.Clear();
            this.ObjectAnnotationFieldItems.Clear();
        }

        #endregion

        #region Events

        public event EventHandler NextStepChanged
        {
            add { this.nextStepChangedHandlers.Add(value, true); }
            remove { this.nextStepChangedHandlers.Remove(value); }
        }

        private void OnNextStepChanged(EventArgs e)
        {
            this.nextStepChangedHandlers.Raise(this, e);
        }

        public event EventHandler CurrentStepChanged
        {
            add { this.currentStepChangedHandlers.Add(value, true); }
            remove { this.currentStepChangedHandlers.Remove(value); }
        }

        private void OnCurrentStepChanged(EventArgs e)
        {
            this.currentStepChangedHandlers.Raise(this, e);
        }

        public event EventHandler Finished
        {
            add { this.finishedHandlers.Add(value, true); }
            remove { this.finishedHandlers.Remove(value); }
        }

        private void OnFinished(EventArgs e)
        {
            this.finishedHandlers.Raise(this, e);
        }

        #endregion

        #region Other Properties

        public IClient Client
        {
            private get { return this.client; }
            set { this.client = value; }
        }

        /// <summary>
        /// The setter needs a non-null document, because it reads its Project at once. Each
        /// assignment rebuilds every item list from that project and discards any earlier selection
        /// state held in the items.
        /// </summary>
        public ProjectDocument ImportDocument
        {
            get
            {
                return this.importDocument;
            }
            set
            {
                this.importDocument = value;

                Project project = this.importDocument.Project;
                var objectAnnotationFieldSet = project.DiagramObjectAnnotationFieldSet;

                this.ObjectAnnotationViewItems = Sequence.ToList(Sequence.Select(objectAnnotationFieldSet.GetViews().GetNames(),
                    name => new ImportItem(null, name, false)));
                this.ObjectAnnotationFieldItems = Sequence.ToList(Sequence.Select(objectAnnotationFieldSet.GetFields(),
                    field => new ImportItem(null, field.Name, false)));
                this.PageFragmentItems = Sequence.ToList(Sequence.Select(project.PageFragmentAnnotationFieldSet.GetViews().GetNames(),
                    name => new ImportItem(null, name, false)));

                // The default-style lists always hold exactly one item, wrapping the project's
                // single default style; the custom lists hold one item per custom style.
                this.DefaultStyleItems = Sequence.ListOf(new ImportItem(null, project.StyleSheet.DefaultStyle, false));
                this.CustomStyleItems = Sequence.ToList(Sequence.Select(project.StyleSheet.CustomStyles,
                    style => new ImportItem(null, style, false)));

                this.DefaultPageStyleItems = Sequence.ListOf(new ImportItem(null, project.PageStyleSheet.DefaultStyle, false));
                this.CustomPageStyleItems = Sequence.ToList(Sequence.Select(project.PageStyleSheet.CustomStyles,
                    style => new ImportItem(null, style, false)));

                this.VariableItems = Sequence.ToList(Sequence.Select(project.GlobalVariableSet.GetVariables(),
                    variable => new ImportItem(null, variable.Name, false)));
            }
        }

        public ProjectDocument TargetDocument
        {
            get { return this.targetDocument; }
            set { this.targetDocument = value; }
        }

        public Project TargetProject
        {
            get { return this.TargetDocument.Project; }
        }

        public Project ImportProject
        {
            get { return this.ImportDocument.Project; }
        }

        /// <summary>
        /// The setter raises NextStepChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public ImportSteps NextStep
        {
            get
            {
                return this.nextStep;
            }
            set
            {
                this.nextStep = value;
                this.OnNextStepChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unboxes the top of the stack without removing it.
        /// </summary>
        private ImportSteps CurrentStep
        {
            get { return (ImportSteps)this.steps.Peek(); }
        }

        public bool CanGoNext
        {
            get { return this.nextStep != this.CurrentStep; }
        }

        public bool CanGoBack
        {
            get { return this.steps.Count > 1; }
        }

        /// <summary>
        /// Write-only and private: it stores a copy of the combined ids, then rebuilds
        /// selectedEntries and referencedEntries from it.
        /// </summary>
        private IEnumerable<Guid> SelectedPackageIds
        {
            set
            {
                this.selectedPackageIds = new List<Guid>(value);
                this.UpdateSelectedEntries();
                this.UpdateReferencedEntries();
            }
        }

        /// <summary>
        /// The setter stores the pages, then publishes pages followed by the current masters as the
        /// package selection. For example, with masters {M}, setting pages {A, B} makes the package
        /// ids {A, B, M}. An id should not appear in both lists, because GetSelectedIdSet adds each
        /// id once.
        /// </summary>
        public IEnumerable<Guid> SelectedPageIds
        {
            get
            {
                return this.selectedPageIds;
            }
            set
            {
                this.selectedPageIds = new List<Guid>(value);
                List<Guid> packageIds = new List<Guid>(this.selectedPageIds);
                packageIds.AddRange(this.selectedMasterIds);
                this.SelectedPackageIds = packageIds;
            }
        }

        /// <summary>
        /// Mirrors SelectedPageIds: the package selection is always the latest pages plus the
        /// latest masters.
        /// </summary>
        public IEnumerable<Guid> SelectedMasterIds
        {
            get
            {
                return this.selectedMasterIds;
            }
            set
            {
                this.selectedMasterIds = new List<Guid>(value);
                List<Guid> packageIds = new List<Guid>(this.selectedPageIds);
                packageIds.AddRange(this.selectedMasterIds);
                this.SelectedPackageIds = packageIds;
            }
        }

        /// <summary>
        /// The setter copies the sequence into a new list.
        /// </summary>
        public IEnumerable<Guid> PackageIdsToCopy
        {
            get { return this.packageIdsToCopy; }
            set { this.packageIdsToCopy = new List<Guid>(value); }
        }

        public IEnumerable<string> SelectedVariableNames
        {
            get { return ImportSelection.SelectedValues<string>(this.VariableItems); }
        }

        /// <summary>
        /// An iterator that yields the Text of each selected item. Each enumeration rescans the
        /// list, so callers see the selection as it is at that moment, not when the property was
        /// read.
        /// </summary>
        public IEnumerable<string> SelectedObjectAnnotationViewNames
        {
            get
            {
                foreach (ImportItem item in this.ObjectAnnotationViewItems)
                {
                    if (item.Selected)
                    {
                        yield return item.Text;
                    }
                }
            }
        }

        public IEnumerable<string> SelectedPageFragmentNames
        {
            get
            {
                foreach (ImportItem item in this.PageFragmentItems)
                {
                    if (item.Selected)
                    {
                        yield return item.Text;
                    }
                }
            }
        }

        public IEnumerable<string> SelectedObjectAnnotationFieldNames
        {
            get
            {
                foreach (ImportItem item in this.ObjectAnnotationFieldItems)
                {
                    if (item.Selected)
                    {
                        yield return item.Text;
                    }
                }
            }
        }

        public bool OverwriteAnnotationFields
        {
            get { return this.overwriteAnnotationFields; }
            set { this.overwriteAnnotationFields = value; }
        }

        /// <summary>
        /// Delegates to ImportSelection.SelectedValues to pull the chosen values out of the item
        /// list; the other style and variable properties work the same way.
        /// </summary>
        public IEnumerable<Style> SelectedDefaultStyles
        {
            get { return ImportSelection.SelectedValues<Style>(this.DefaultStyleItems); }
        }

        public IEnumerable<Style> CustomStyles
        {
            get { return ImportSelection.SelectedValues<Style>(this.CustomStyleItems); }
        }

        public IEnumerable<PageStyle> SelectedDefaultPageStyles
        {
            get { return ImportSelection.SelectedValues<PageStyle>(this.DefaultPageStyleItems); }
        }

        public IEnumerable<PageStyle> SelectedCustomPageStyles
        {
            get { return ImportSelection.SelectedValues<PageStyle>(this.CustomPageStyleItems); }
        }

        /// <summary>
        /// False on the two selection steps and on the summary itself, and true on any other
        /// current step. For example, on ImportStyles it is true, and after GoToSummary it becomes
        /// false.
        /// </summary>
        public bool CanGoToSummary
        {
            get
            {
                ImportSteps step = this.CurrentStep;
                if (step == ImportSteps.SelectPages || step == ImportSteps.SelectMasters)
                {
                    return false;
                }

                return step != ImportSteps.ImportSummary;
            }
        }
        #endregion

        #region Step Pushers

        /// <summary>
        /// Pushes the summary whatever nextStep holds, so GoBack from the summary returns to the
        /// step that was showing before.
        /// </summary>
        public void GoToSummary()
        {
            this.steps.Push(ImportSteps.ImportSummary);
            this.OnCurrentStepChanged(EventArgs.Empty);
        }

        /// <summary>
        /// When the next step is Finish, this runs Finish and pushes nothing, so Finish never
        /// becomes the current step through this method.
        /// </summary>
        public void GoNext()
        {
            if (this.nextStep == ImportSteps.Finish)
            {
                this.Finish();
                return;
            }

            this.steps.Push(this.nextStep);
            this.OnCurrentStepChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Records the step being left as nextStep, so a following GoNext re-enters it. The field
        /// is written directly, so NextStepChanged is not raised here; only CurrentStepChanged is.
        /// </summary>
        public void GoBack()
        {
            this.nextStep = this.CurrentStep;
            this.steps.Pop();
            this.OnCurrentStepChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Runs the category imports in this order, then the package import, then refreshes and
        /// notifies the target's sitemap and master trees. Finished is raised even when
        /// RunPackageImport returned early because a checkout was declined.
        /// </summary>
        public void Finish()
        {
            this.ImportPageFragments();
            this.ImportAnnotationFields();
            this.ImportPageStyles();
            this.ImportStyles();
            this.ImportVariables();
            this.CopyPackagesAsNew();
            this.ImportAdaptiveViews();
            this.RunPackageImport();
            this.TargetDocument.NotifyModified();
            this.TargetDocument.MarkDirty();
            this.TargetDocument.Project.Sitemap.Refresh();
            this.TargetDocument.Project.Sitemap.NotifyChanged();
            this.TargetDocument.Project.Masters.Refresh();
            this.TargetDocument.Project.Masters.NotifyChanged();

            this.OnFinished(EventArgs.Empty);
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Creates a new page for the current step on every call. The Finish step, or any step not
        /// listed, yields null.
        /// </summary>
        public GenericWizardPageUI GetCurrentStepUI()
        {
            GenericWizardPageUI page = null;
            switch (this.CurrentStep)
            {
                case ImportSteps.SelectPages:
                    page = new ImportPagesUI(this);
                    break;
                case ImportSteps.SelectMasters:
                    page = new ImportMastersUI(this);
                    break;
                case ImportSteps.ReviewPackagesToImport:
                    page = new ReviewPackagesToImportUI(this);
                    break;
                case ImportSteps.ImportGeneratorConfig:
                    page = new ImportGeneratorConfigUI(this);
                    break;
                case ImportSteps.ImportNotes:
                    page = new ImportNotesUI(this);
                    break;
                case ImportSteps.ImportFieldSet:
                    page = new ImportFieldSetUI(this);
                    break;
                case ImportSteps.ImportPageStyles:
                    page = new ImportPageStylesUI(this);
                    break;
                case ImportSteps.ImportStyles:
                    page = new ImportStylesUI(this);
                    break;
                case ImportSteps.ImportVariables:
                    page = new ImportVariablesUI(this);
                    break;
                case ImportSteps.ImportGuides:
                    page = new ImportGuidesUI(this);
                    break;
                case ImportSteps.ImportSummary:
                    page = new ImportSummaryUI(this);
                    break;
                case ImportSteps.Finish:
                    break;
                case ImportSteps.ImportAdaptiveViewSets:
                    page = new ImportAdaptiveViewSetUI(this);
                    break;
            }
            return page;
        }

        /// <summary>
        /// Referenced entries are written after selected ones, so an id present in both ends up
        /// with its referenced entry. The capacity is the sum of both counts, because the two may
        /// be fully disjoint.
        /// </summary>
        public IDictionary<Guid, PackageImportEntry> GetImportEntries()
        {
            var mergedEntries = new Dictionary<Guid, PackageImportEntry>(
                this.selectedEntries.Count + this.referencedEntries.Count);
            foreach (var entry in this.selectedEntries)
            {
                mergedEntries[entry.Key] = entry.Value;
            }
            foreach (var entry in this.referencedEntries)
            {
                mergedEntries[entry.Key] = entry.Value;
            }
            return mergedEntries;
        }

        /// <summary>
        /// Builds a lookup set of the selected ids, storing a dummy value for each. Hashtable.Add
        /// requires each id to appear only once in selectedPackageIds.
        /// </summary>
        private Hashtable GetSelectedIdSet()
        {
            Hashtable ids = new Hashtable();
            foreach (Guid id in this.selectedPackageIds)
            {
                ids.Add(id, new object());
            }
            return ids;
        }

        public bool IsSelectedEntry(PackageImportEntry entry)
        {
            return this.selectedEntries.ContainsKey(entry.Source.PackageId);
        }

        /// <summary>
        /// Keeps any entry that already exists, so an action the user changed survives a
        /// reselection. It creates entries only for newly selected ids and then removes entries
        /// whose id is no longer selected. Target matches are limited to packages of the two type
        /// names read from the string table.
        /// </summary>
        private void UpdateSelectedEntries()
        {
            object[] typeNames = new object[] { StringTable.Get(13500), StringTable.Get(2338) };
            Hashtable targetPackagesByName = this.GetPackagesByUniqueName(this.TargetDocument, typeNames);

            foreach (Guid packageId in this.selectedPackageIds)
            {
                if (this.selectedEntries.ContainsKey(packageId))
                {
                    continue;
                }

                PackageImportEntry entry = this.CreateImportEntry(packageId, targetPackagesByName);
                this.selectedEntries.Add(packageId, entry);
            }

            Hashtable selectedIds = this.GetSelectedIdSet();
            // Iterates over a copy, because removing keys from a Dictionary while enumerating it
            // throws.
            foreach (var entry in new Dictionary<Guid, PackageImportEntry>(this.selectedEntries))
            {
                if (!selectedIds.ContainsKey(entry.Key))
                {
                    this.selectedEntries.Remove(entry.Key);
                }
            }
        }

        /// <summary>
        /// Follows references out of every selected package, keeping only packages of one type
        /// name, and matches them against target packages of that same type. Like
        /// UpdateSelectedEntries, it keeps existing entries, adds new ones and drops those no
        /// longer reached.
        /// </summary>
        private void UpdateReferencedEntries()
        {
            var referencedPackages = new Dictionary<Guid, Package>();
            this.CollectReferencedPackages(this.importDocument, this.selectedPackageIds, referencedPackages, StringTable.Get(2338));
            Hashtable targetPackagesByName = this.GetPackagesByUniqueName(this.TargetDocument, new object[] { StringTable.Get(2338) });

            foreach (var referenced in referencedPackages)
            {
                if (this.referencedEntries.ContainsKey(referenced.Key))
                {
                    continue;
                }

                Guid packageId = referenced.Key;
                PackageImportEntry entry = this.CreateImportEntry(packageId, targetPackagesByName);
                this.referencedEntries.Add(packageId, entry);
            }

            foreach (var entry in new Dictionary<Guid, PackageImportEntry>(this.referencedEntries))
            {
                if (!referencedPackages.ContainsKey(entry.Key))
                {
                    this.referencedEntries.Remove(entry.Key);
                }
            }
        }

        /// <summary>
        /// A unique-name match takes precedence. If the name is in the target table but the package
        /// type differs, the entry gets no match and there is no fallback to an id match, because
        /// that branch is an else-if. For example, if a source page named Home meets a target
        /// package named Home of another type, the entry becomes Add. Names that occur twice in the
        /// target are absent from the table, so only those packages, or unmatched names, are tried
        /// by package id.
        /// </summary>
        private PackageImportEntry CreateImportEntry(Guid packageId, Hashtable targetPackagesByName)
        {
            PackageImportEntry entry = new PackageImportEntry();
            entry.Source = this.importDocument.Project.FindPackage(packageId);

            if (targetPackagesByName.ContainsKey(entry.Source.UniqueName))
            {
                Package match = (Package)targetPackagesByName[entry.Source.UniqueName];
                if (match != null && match.TypeName == entry.Source.TypeName)
                {
                    entry.Match = match;
                    entry.MatchType = MatchType.ByUniqueName;
                    entry.Action = ImportPackageAction.Overwrite;
                }
            }
            else if (this.TargetDocument.Project.FindPackage(packageId) != null)
            {
                Package match = this.TargetDocument.Project.FindPackage(packageId);
                if (match != null && match.TypeName == entry.Source.TypeName)
                {
                    entry.Match = match;
                    entry.MatchType = MatchType.ByPackageId;
                    entry.Action = ImportPackageAction.Overwrite;
                }
            }

            // Any entry that found no match of the same type ends as Add.
            if (entry.Action != ImportPackageAction.Overwrite)
            {
                entry.Action = ImportPackageAction.Add;
            }

            return entry;
        }

        /// <summary>
        /// One visited set is shared by all starting ids, so each package is expanded at most once,
        /// even when several selected packages reference it. A starting package is added to the
        /// result only if another collected package references it.
        /// </summary>
        private void CollectReferencedPackages(ProjectDocument document, ICollection packageIds, Dictionary<Guid, Package> packages, params string[] typeNameFilters)
        {
            Hashtable visited = new Hashtable();
            foreach (Guid packageId in packageIds)
            {
                this.CollectReferencedPackagesOf(document, packageId, packages, visited, typeNameFilters);
            }
        }

        /// <summary>
        /// Recursion goes only through packages whose type name passes the filter, so references
        /// inside a filtered-out package are never followed. The visited check comes first, which
        /// stops reference cycles.
        /// </summary>
        private void CollectReferencedPackagesOf(ProjectDocument document, Guid packageId, Dictionary<Guid, Package> packages, Hashtable visited, params string[] typeNameFilters)
        {
            if (visited.ContainsKey(packageId))
            {
                return;
            }

            visited.Add(packageId, new object());
            foreach (Guid referencedId in document.Project.FindPackage(packageId).GetReferencedIds(true, false))
            {
                Package referenced = document.Project.FindPackage(referencedId);
                if (Array.IndexOf(typeNameFilters, referenced.TypeName) >= 0)
                {
                    packages[referencedId] = referenced;
                    this.CollectReferencedPackagesOf(document, referencedId, packages, visited, typeNameFilters);
                }
            }
        }

        /// <summary>
        /// Maps unique name to package for packages of the given types. Any name that occurs more
        /// than once is dropped entirely. For example, with three packages named A, the first is
        /// added, the second removes it and marks A as a duplicate, and the third is skipped by the
        /// duplicate check.
        /// </summary>
        private Hashtable GetPackagesByUniqueName(ProjectDocument document, params object[] typeNames)
        {
            Hashtable duplicateNames = new Hashtable();
            Hashtable packages = new Hashtable();

            foreach (Package package in document.Project.GetAllPackages())
            {
                if (Array.IndexOf(typeNames, package.TypeName) < 0)
                {
                    continue;
                }

                if (packages.ContainsKey(package.UniqueName))
                {
                    packages.Remove(package.UniqueName);
                    duplicateNames.Add(package.UniqueName, new object());
                }
                else if (!duplicateNames.ContainsKey(package.UniqueName))
                {
                    packages.Add(package.UniqueName, package);
                }
            }

            return packages;
        }

        /// <summary>
        /// Nothing runs when no package is selected, since referenced entries only come from
        /// selected ones.
        /// </summary>
        private void RunPackageImport()
        {
            if (Sequence.IsNullOrEmpty(this.selectedPackageIds))
            {
                return;
            }

            // In team mode every Overwrite target, identified by the matched package's id in the
            // target, that is not already checked out must be checked out first. If the dialog
            // does not return OK, the whole package import is skipped.
            if (this.TargetDocument.Team.IsConnected)
            {
                IDictionary<Guid, PackageImportEntry> entries = this.GetImportEntries();
                var idsToCheckout = new List<Guid>();

                foreach (var entry in entries)
                {
                    PackageImportEntry packageImportEntry = entry.Value;
                    if (packageImportEntry.Action != ImportPackageAction.Overwrite)
                    {
                        continue;
                    }

                    TeamPackage teamPackage = this.TargetDocument.Team.GetPackage(packageImportEntry.Match.PackageId);
                    if (teamPackage.IsCheckedOut)
                    {
                        continue;
                    }
                    idsToCheckout.Add(teamPackage.PackageId);
                }

                IEnumerable<Guid> lockedIds;
                if (CheckOutDialog.CheckOut(this.Client, idsToCheckout, false, out lockedIds) != AxDialogResult.OK)
                {
                    return;
                }
            }

            var task = new ImportPackagesTask(this);
            var progressDialog = new ProgressDialog(null, false);
            progressDialog.AddTask(task);
            progressDialog.Run();
        }

        /// <summary>
        /// Selects in the target the id under which each added or overwritten package now lives,
        /// using its id from packageIdChanges when it has one.
        /// </summary>
        private void SelectImportedPackages(IEnumerable<KeyValuePair<Guid, PackageImportEntry>> entries, IDictionary<Guid, Guid> packageIdChanges)
        {
            List<object> ids = new List<object>();

            foreach (KeyValuePair<Guid, PackageImportEntry> kv in entries)
            {
                Guid key = kv.Key;
                PackageImportEntry value = kv.Value;

                if (value.Action == ImportPackageAction.Add
                    || value.Action == ImportPackageAction.Overwrite)
                {
                    Guid id = key;
                    if (packageIdChanges.ContainsKey(key))
                    {
                        id = packageIdChanges[key];
                    }

                    ids.Add(id);
                }
            }

            this.TargetDocument.SelectPackages(ids);
        }

        /// <summary>
        /// Walks up past folder nodes to the nearest ancestor that holds a package id, then finds
        /// that parent in the target. A parent that is also imported is looked up by its possibly
        /// remapped id, otherwise by a unique-name match, otherwise by the same id. With no parent
        /// found, the node goes under the target tree's root. The source folder path is recreated
        /// under that parent before the new child is added with the remapped package id.
        /// </summary>
        private void PlaceTreeNode(SitemapNode node, Guid packageId, FolderTree source, FolderTree target,
            IDictionary<Guid, Guid> packageIdChanges, Hashtable targetPackagesByName,
            IDictionary<Guid, PackageImportEntry> entries)
        {
            SitemapNode parentNode = node.ParentNode;
            object parentElement = source.GetElement(parentNode);
            while (parentElement is Folder)
            {
                parentNode = parentNode.ParentNode;
                parentElement = source.GetElement(parentNode);
            }

            SitemapNode targetParent = null;
            if (parentElement is Guid)
            {
                Guid parentId = (Guid)parentElement;
                Package parentPackage = this.ImportDocument.Project.FindPackage(parentId);
                if (entries.ContainsKey(parentId))
                {
                    Guid mappedParentId = packageIdChanges.ContainsKey(parentId) ? packageIdChanges[parentId] : parentId;
                    targetParent = target.FindNode(mappedParentId);
                }
                else if (targetPackagesByName.ContainsKey(parentPackage.UniqueName))
                {
                    Package match = (Package)targetPackagesByName[parentPackage.UniqueName];
                    targetParent = target.FindNode(match.PackageId);
                }
                else
                {
                    targetParent = target.FindNode(parentId);
                }
            }

            if (targetParent == null)
            {
                targetParent = target.Tree;
            }

            string folderPath = source.GetFolderPath(node);
            targetParent = target.EnsureFolderPath(folderPath, true, targetParent);
            SitemapNode newNode = targetParent.AddChild();
            Guid newId = packageIdChanges.ContainsKey(packageId) ? packageIdChanges[packageId] : packageId;
            target.SetElement(newNode, newId);
        }

        /// <summary>
        /// Only entries whose action is Add get new tree nodes; overwritten packages keep the node
        /// they already have in the target. Only PageSitemap and MasterTree sources are handled,
        /// because PlaceTreeNode needs FolderTree members.
        /// </summary>
        private void PlaceTreeNodes(ISitemapTree source, ISitemapTree target,
            IDictionary<Guid, PackageImportEntry> entries, ArrayList packages,
            IDictionary<Guid, Guid> packageIdChanges, Dictionary<Guid, Guid> packageIdMap, Hashtable targetPackagesByName)
        {
            foreach (SitemapNode node in source.Tree.GetDescendants())
            {
                object element = source.GetElement(node);
                if (element is Guid)
                {
                    Guid packageId = (Guid)element;
                    if (entries.ContainsKey(packageId)
                        && entries[packageId].Action == ImportPackageAction.Add)
                    {
                        if (source is PageSitemap
                            || source is MasterTree)
                        {
                            this.PlaceTreeNode(node, packageId, (FolderTree)source, (FolderTree)target, packageIdChanges, targetPackagesByName, entries);
                        }
                    }
                }
            }
        }

        private void PlaceSitemapNodes(IDictionary<Guid, PackageImportEntry> entries, ArrayList packages,
            IDictionary<Guid, Guid> packageIdChanges, Dictionary<Guid, Guid> packageIdMap, Hashtable targetPackagesByName)
        {
            var sourceSitemap = this.ImportDocument.Project.Sitemap;
            var targetSitemap = this.TargetDocument.Project.Sitemap;

            this.PlaceTreeNodes(sourceSitemap, targetSitemap, entries, packages, packageIdChanges, packageIdMap, targetPackagesByName);
        }

        private void PlaceMasterNodes(IDictionary<Guid, PackageImportEntry> entries, ArrayList packages,
            IDictionary<Guid, Guid> packageIdChanges, Dictionary<Guid, Guid> packageIdMap, Hashtable targetPackagesByName)
        {
            MasterTree sourceMasters = this.ImportDocument.Project.Masters;
            MasterTree targetMasters = this.TargetDocument.Project.Masters;

            this.PlaceTreeNodes(sourceMasters, targetMasters, entries, packages, packageIdChanges, packageIdMap, targetPackagesByName);
        }

        /// <summary>
        /// Each copy is made against the target project, its references are rewritten through
        /// packageIdMap, and its own id is replaced when packageIdChanges lists it. An overwrite
        /// also takes the matched target package's unique name. Every package here came from
        /// entries, so the entries lookup always finds it.
        /// </summary>
        private void CopyPackagesToTarget(IDictionary<Guid, PackageImportEntry> entries, ArrayList packages,
            IDictionary<Guid, Guid> packageIdChanges, Dictionary<Guid, Guid> packageIdMap)
        {
            foreach (Package package in packages)
            {
                Package copy = (Package)package.Copy(this.TargetDocument.Project);
                copy.RemapIds(packageIdMap);
                if (packageIdChanges.ContainsKey(copy.PackageId))
                {
                    copy.PackageId = packageIdChanges[copy.PackageId];
                }

                PackageImportEntry entry = entries[package.PackageId];
                if (entry.Action == ImportPackageAction.Overwrite)
                {
                    copy.UniqueName = entry.Match.UniqueName;
                }

                this.TargetDocument.Project.AddPackage(copy);
            }
        }

        /// <summary>
        /// Fills four outputs that the later stages share. packageIdChanges sends a unique-name
        /// overwrite onto the matched target id, so the copy replaces that package. It gives an Add
        /// whose id already exists in the target a new id. For example, a source page 1 matched by
        /// name to target page 7 maps 1 to 7.
        /// </summary>
        private void PrepareImport(out IDictionary<Guid, PackageImportEntry> entries, out ArrayList packages,
            out IDictionary<Guid, Guid> packageIdChanges, out Dictionary<Guid, Guid> packageIdMap)
        {
            entries = this.GetImportEntries();

            packageIdChanges = new Dictionary<Guid, Guid>();
            foreach (var kv in entries)
            {
                PackageImportEntry packageImportEntry = kv.Value;
                if (packageImportEntry.Action == ImportPackageAction.Overwrite
                    && packageImportEntry.MatchType == MatchType.ByUniqueName
                    && packageImportEntry.Source.PackageId != packageImportEntry.Match.PackageId)
                {
                    packageIdChanges[packageImportEntry.Source.PackageId] = packageImportEntry.Match.PackageId;
                    continue;
                }

                if (packageImportEntry.Action == ImportPackageAction.Add
                    && this.TargetDocument.Project.FindPackage(packageImportEntry.Source.PackageId) != null)
                {
                    packageIdChanges.Add(packageImportEntry.Source.PackageId, Guid.NewGuid());
                }
            }

            // packageIdMap first maps Ignore entries onto their target match, which requires those
            // entries to have a Match, then adds every id change. The two sources never share a
            // key, because packageIdChanges only holds Overwrite and Add entries.
            packageIdMap = new Dictionary<Guid, Guid>();
            foreach (var kv in entries)
            {
                PackageImportEntry packageImportEntry = kv.Value;
                if (packageImportEntry.Action == ImportPackageAction.Ignore)
                {
                    packageIdMap.Add(packageImportEntry.Source.PackageId, packageImportEntry.Match.PackageId);
                }
            }

            foreach (var kv in packageIdChanges)
            {
                packageIdMap.Add(kv.Key, kv.Value);
            }

            // Only Add and Overwrite sources are copied; Ignore entries contribute only to the id
            // map.
            packages = new ArrayList();
            foreach (var kv in entries)
            {
                PackageImportEntry packageImportEntry = kv.Value;
                if (packageImportEntry.Action == ImportPackageAction.Add
                    || packageImportEntry.Action == ImportPackageAction.Overwrite)
                {
                    packages.Add(packageImportEntry.Source);
                }
            }

            this.TargetDocument.ImportPackages(this.ImportDocument, packages, packageIdChanges, packageIdMap);
        }

        /// <summary>
        /// Field names are passed as null, so only the selected page-fragment view names take part.
        /// </summary>
        private void ImportPageFragments()
        {
            if (Sequence.Any(this.SelectedPageFragmentNames))
            {
                this.TargetDocument.Project.PageFragmentAnnotationFieldSet.ImportFields(this.SelectedPageFragmentNames,
                    null,
                    this.ImportDocument.Project.PageFragmentAnnotationFieldSet,
                    this.OverwritePageFragments);
            }
        }

        /// <summary>
        /// Runs when either views or fields are selected, and passes both name sets along with the
        /// overwrite flag.
        /// </summary>
        private void ImportAnnotationFields()
        {
            if (Sequence.Any(this.SelectedObjectAnnotationViewNames)
                || Sequence.Any(this.SelectedObjectAnnotationFieldNames))
            {
                this.TargetDocument.Project.DiagramObjectAnnotationFieldSet.ImportFields(this.SelectedObjectAnnotationViewNames,
                    this.SelectedObjectAnnotationFieldNames,
                    this.ImportDocument.Project.DiagramObjectAnnotationFieldSet,
                    this.OverwriteAnnotationFields);
            }
        }

        /// <summary>
        /// A declined team checkout aborts all copies. Each copy keeps the source's unique name but
        /// gets a new id, which is registered with the target project before the package is added.
        /// ImportPackages then runs with a single mapping from the source id to that new id. The
        /// copy itself is made against the client's active project.
        /// </summary>
        private void CopyPackagesAsNew()
        {
            if (Sequence.IsEmpty(this.PackageIdsToCopy))
            {
                return;
            }

            if (this.TargetDocument.Team.IsConnected)
            {
                var idsToCheckout = new List<Guid>();
                idsToCheckout.AddRange(this.PackageIdsToCopy);

                IEnumerable<Guid> lockedIds;
                if (CheckOutDialog.CheckOut(this.Client, idsToCheckout, false, out lockedIds) != AxDialogResult.OK)
                {
                    return;
                }
            }

            foreach (Guid packageId in this.PackageIdsToCopy)
            {
                Package source = this.ImportDocument.Project.FindPackage(packageId);
                Package copy = (Package)source.Copy(this.Client.ActiveProject);
                copy.UniqueName = source.UniqueName;
                copy.PackageId = Guid.NewGuid();
                this.TargetDocument.Project.RegisterPackageId(copy.PackageId);
                this.TargetDocument.Project.AddPackage(copy);

                var packageIdChanges = new Dictionary<Guid, Guid>();
                packageIdChanges.Add(source.PackageId, copy.PackageId);

                var packages = new List<Package>();
                packages.Add(source);
                this.TargetDocument.ImportPackages(this.ImportDocument, packages, packageIdChanges, new Dictionary<Guid, Guid>());
            }

            this.Client.ActiveDocument.NotifyModified();
        }

        private void ImportStyles()
        {
            // Default styles go in as an array and custom styles as the lazy selection; the third
            // argument is null.
            this.TargetDocument.Project.StyleSheet.ImportStyles(Sequence.ToArray(this.SelectedDefaultStyles), this.CustomStyles, null);
        }

        private void ImportPageStyles()
        {
            this.TargetDocument.Project.PageStyleSheet.ImportStyles(Sequence.ToArray(this.SelectedDefaultPageStyles), this.SelectedCustomPageStyles);
        }

        private void ImportVariables()
        {
            this.TargetDocument.Project.GlobalVariableSet.ImportVariables(this.SelectedVariableNames, this.ImportDocument.Project.GlobalVariableSet);
        }

        /// <summary>
        /// Each selected view id must exist in the import project. A copy whose id already exists
        /// in the target gets a new id before being added.
        /// </summary>
        private void ImportAdaptiveViews()
        {
            if (Sequence.IsEmpty(this.SelectedAdaptiveViewIds))
            {
                return;
            }

            foreach (Guid viewId in this.SelectedAdaptiveViewIds)
            {
                AdaptiveView view = (AdaptiveView)this.ImportDocument.Project.FindAdaptiveView(viewId).Copy(this.Client.ActiveProject);
                if (this.TargetProject.FindAdaptiveView(view.Id) != null)
                {
                    view.Id = Guid.NewGuid();
                }

                this.TargetDocument.Project.AddAdaptiveView(view);
            }
        }

        #endregion

        /// <summary>
        /// Nested, so it can call the transaction's private import stages. Execute runs them in a
        /// fixed order: prepare, copy, place sitemap nodes, place master nodes, select. It reports
        /// progress at 5, 25, 35, 45, 70 and 100 percent, and checks for cancellation before each
        /// stage, so a cancel takes effect only between stages.
        /// </summary>
        public class ImportPackagesTask : ProgressTask
        {
            private readonly ImportTransaction transaction;

            public ImportPackagesTask(ImportTransaction transaction)
            {
                this.transaction = transaction;
            }

            protected override void Execute()
            {
                IDictionary<Guid, PackageImportEntry> entries;
                ArrayList packages;
                IDictionary<Guid, Guid> packageIdChanges;
                Dictionary<Guid, Guid> packageIdMap;

                this.SetStatus(Localizer.Get(StringTable.Get(207132)));
                this.SetProgress(5d);
                TaskMonitor.Current.CheckCancelled();
                this.transaction.PrepareImport(out entries, out packages, out packageIdChanges, out packageIdMap);

                this.SetStatus(Localizer.Get(StringTable.Get(207202)));
                this.SetProgress(25d);
                TaskMonitor.Current.CheckCancelled();
                this.transaction.CopyPackagesToTarget(entries, packages, packageIdChanges, packageIdMap);

                this.SetStatus(Localizer.Get(StringTable.Get(207278)));
                this.SetProgress(35d);
                TaskMonitor.Current.CheckCancelled();
                // Built after the copy stage, so it reflects the target with the new copies, and
                // any unique name that now appears twice is left out. It is limited to one type
                // name and shared by both placement stages.
                Hashtable targetPackagesByName = this.transaction.GetPackagesByUniqueName(this.transaction.TargetDocument, new object[] { StringTable.Get(13500) });
                this.transaction.PlaceSitemapNodes(entries, packages, packageIdChanges, packageIdMap, targetPackagesByName);

                this.SetStatus(Localizer.Get(StringTable.Get(207318)));
                this.SetProgress(45d);
                TaskMonitor.Current.CheckCancelled();
                this.transaction.PlaceMasterNodes(entries, packages, packageIdChanges, packageIdMap, targetPackagesByName);

                this.SetStatus(Localizer.Get(StringTable.Get(207364)));
                this.SetProgress(70d);
                TaskMonitor.Current.CheckCancelled();
                this.transaction.SelectImportedPackages(entries, packageIdChanges);

                this.SetStatus(Localizer.Get(StringTable.Get(207406)));
                this.SetProgress(100d);
                TaskMonitor.Current.CheckCancelled();
                this.transaction.TargetDocument.NotifyModified();
            }
        }
    }
}
