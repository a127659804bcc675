/*
 * Records snapshots of each page and of page styles so that an edit spanning several pages can be
 * undone and redone. Each page added through the constructor or AddPage gets a snapshot from
 * GetEdit in OuterEdit, and RestoreAll applies these snapshots. CaptureAll takes fresh snapshots
 * into the redo dictionaries. For an outer edit this happens on the first undo; otherwise it
 * happens at commit. ApplyAll replays those redo snapshots. Pause and Continue use the same pair
 * to show the earlier state for a while and then return to the later one.
 */
using System.Collections.Generic;
using System.Linq;
using eApp.Functions.ExtensionMethods;
using eApp.Globals;
using eApp.SchemaModels;

namespace eApp.Diagrams.DiagramModels.Edit.Base
{
    public abstract class CompoundEdit : Edit
    {
        /// <summary>
        /// Holds each page at most once, because AddPage returns early for an id already present.
        /// </summary>
        public readonly ListWithLazyRemove<PageId> ContainingPages;

        /// <summary>
        /// Holds the snapshots taken when pages were added; applying them restores that earlier
        /// state.
        /// </summary>
        protected readonly Dictionary<PageId, OuterEditType> OuterEdit;
        /// <summary>
        /// Filled by CaptureAll and replayed by ApplyAll on redo or Continue.
        /// </summary>
        private readonly Dictionary<PageId, OuterEditType> redoOuterEdit;
        private readonly Dictionary<PageId, StyleEditType> StyleEdit;
        private readonly Dictionary<PageId, StyleEditType> redoStyleEdit;
        /// <summary>
        /// When true, the redo state is captured lazily on the first undo; when false, it is
        /// captured at commit.
        /// </summary>
        public bool IsOuterEdit;
        private readonly bool commitImportantItems;
        private bool paused;

        public abstract OuterEditType GetEdit(PageId id);

        protected CompoundEdit(IEnumerable<PageId> containingPages, bool commitImportantItems = false) : base(true)
        {
            ContainingPages = new ListWithLazyRemove<PageId>();
            OuterEdit = new Dictionary<PageId, OuterEditType>();
            redoOuterEdit = new Dictionary<PageId, OuterEditType>();
            StyleEdit = new Dictionary<PageId, StyleEditType>();
            redoStyleEdit = new Dictionary<PageId, StyleEditType>();
            IsOuterEdit = true;
            if(containingPages != null)
            {
                foreach(var page in containingPages)
                    AddPage(page);
            }
            this.commitImportantItems = commitImportantItems;
        }

        public void AddPage(PageId id)
        {
            if(ContainingPages.Contains(id))
                return;
            ContainingPages.Add(id);
            // GetEdit is called from the base constructor, so an override must not rely on fields
            // that a derived constructor sets.
            OuterEdit[id] = GetEdit(id);
        }

        public void AddToAllOuterEdit(CompoundEdit other)
        {
            // Takes only pages that have no snapshot here yet, so this edit's own snapshots win;
            // ContainingPages itself is not extended.
            foreach(var page in other.ContainingPages.ExceptKeysOf(OuterEdit))
                OuterEdit[page] = other.OuterEdit[page];
        }

        public void SetStyleEdit(PageId id, StyleEditType edit)
        {
            // Overwrites any earlier style snapshot for the page, and is independent of
            // ContainingPages.
            StyleEdit[id] = edit;
        }

        /// <summary>
        /// Counts only page snapshots, so an edit with style snapshots alone still reports empty.
        /// </summary>
        public override bool IsEmpty => OuterEdit.IsEmpty();

        public override void Commit()
        {
            if(IsRedo())
                ApplyAll();
            else if(!IsOuterEdit)
                CaptureAll();
            base.Commit();
        }

        private void ApplyAll()
        {
            foreach(var item in redoOuterEdit)
                item.Value.Apply();
            foreach(var item in redoStyleEdit)
                item.Value.Apply();
        }

        public override void UndoInPage()
        {
            // WasUndone limits capture to the first undo, so later undo and redo cycles reuse the
            // same later state.
            if(IsOuterEdit && !WasUndone())
                CaptureAll();
            RestoreAll();
            base.UndoInPage();
        }

        public void RestoreAll()
        {
            foreach(var item in OuterEdit)
                item.Value.Apply();
            foreach(var item in StyleEdit)
                item.Value.Apply();
        }

        private void CaptureAll()
        {
            foreach(var page in ContainingPages)
                redoOuterEdit[page] = GetEdit(page);
            foreach(var item in StyleEdit)
                redoStyleEdit[item.Key] = item.Value.Capture();
        }

        public void Pause()
        {
            // A second Pause would otherwise capture the already restored state and lose the later
            // one.
            if(paused)
                return;
            // Capture must come before restore, or the current state would be gone before it is
            // saved.
            CaptureAll();
            RestoreAll();
            paused = true;
        }

        public void Continue()
        {
            if(!paused)
                return;
            ApplyAll();
            paused = false;
        }

        public override IEnumerable<PageId> GetContainingPages(bool forInnerEditInstanceOnly = false)
        {
            // A selection-only edit reports no pages unless it was built with
            // commitImportantItems.
            return !IsSelectionOnly || commitImportantItems ? ContainingPages : null;
        }

        public override IEnumerable<SchemaModels.Page> EditedOuterObjects => DiagramRegistry.GetDiagrams(ContainingPages).Select(diagram => diagram.GetOuterObject());
    }
}
