/*
 * Non-canvas counterpart of EditorObjectView that holds a TreeNodeObject and an EditorView. It
 * reaches the editor, selection and pixel tolerance through that view. Refresh work is funnelled
 * into the virtual RenderUpdate, which does nothing by default.
 */
using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Editor.Interface;

namespace LinkView.OldLineSystem
{
    public abstract class EditorObjectViewTable : IRefreshable
    {
        internal readonly TreeNodeObject Object;
        private EditorView _viewView;

        public EditorView EditorView
        {
            get { return _viewView; }
            // ReSharper disable once ConvertToAutoProperty
            internal set { _viewView = value; }
        }

        protected IEditor Editor
        {
            get
            {
                return EditorView.Editor;
            }
        }

        protected IReadOnlySelection Selection
        {
            get
            {
                return Editor.Selection;
            }
        }

        protected double Tolerance
        {
            get
            {
                return Editor.ToleranceInPixels();
            }
        }

        protected EditorObjectViewTable(TreeNodeObject fiObject, EditorView viewTableView)
        {
            Object = fiObject;
            // Set in the constructor because Editor, Selection and Tolerance all dereference
            // EditorView.
            EditorView = viewTableView;
        }

        public virtual void Clear()
        {
            Editor.RemoveObject(this);
        }

        internal void Update()
        {
            // Unlike EditorObjectView.Update there is no visibility step: outside rendering,
            // RenderUpdate runs directly, and during rendering the object is only marked dirty.
            if (!EditorView.ShouldRender())
            {
                RenderUpdate();
            }
            else
            {
                Editor.SetDirty(this);
            }
        }

        public virtual void RenderUpdate()
        { }

        public void Unbind()
        {
            Editor.RemoveGenerated(Object, null);
        }

        public bool IsCurrentMasterContext
        {
            get { return EditorView.IsCurrentMasterContext; }
        }

        public void Refresh()
        {
            RenderUpdate();
        }
    }
}
