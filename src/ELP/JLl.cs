using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace ELP
{
    /// <summary>
    /// Base of the style panels that edit one interaction state of the target widgets (build B's
    /// FTd.pT3, build A's jg2L.Gg2q). The constructor is in JLl.2.cs.
    /// </summary>
    public abstract partial class JLl : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        protected readonly PM6.RMZ mh5W;
        private z4y.G4b styleEditor;
        protected readonly nxde.UxdK Gh5J;
        private IEnumerable<YJv.oJ2> targetObjects;
        private IEnumerable<YJv.oJ2> previewObjects;
        private readonly IEnumerable<YJv.oJ2> relatedObjects;
        protected readonly jqe.zqK Oh5O;
        private bool previewEnabled = true;
        private bool showPreview;
        private JLl.StyleMode styleMode;
        public static readonly global::TwoWayCollections.TwoWayDictionary<IxStyleState, string> Ah5i;
        protected readonly Dictionary<IxStyleState, HxxX.lxxp> Sh5g = new Dictionary<IxStyleState, HxxX.lxxp>();
        private IxStyleState styleState;

        public abstract void GCsJ();
        protected abstract void eCsN(object sender, uv8.Tvu<PName> e);
        protected abstract void qC4z(object sender, EventArgs e);

        public z4y.G4b dhfS()
        {
            return this.styleEditor;
        }

        protected void phfn(z4y.G4b editor)
        {
            this.styleEditor = editor;
        }

        protected IEnumerable<YJv.oJ2> lhfY()
        {
            return this.targetObjects;
        }

        public IEnumerable<YJv.oJ2> Ehfp()
        {
            return this.previewObjects;
        }

        protected void AhfX(IEnumerable<YJv.oJ2> objects)
        {
            this.previewObjects = objects;
        }

        protected IEnumerable<YJv.oJ2> jhfj()
        {
            return this.relatedObjects;
        }

        public bool ihfz()
        {
            return this.previewEnabled;
        }

        public void Ah5w(bool value)
        {
            // Setting the same value again does nothing, so enabling twice never re-applies the
            // preview.
            if (this.previewEnabled == value)
            {
                return;
            }
            this.previewEnabled = value;
            if (this.previewEnabled)
            {
                this.KhfF();
                if (this.showPreview)
                {
                    this.TrapPreviews(Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.IntersectObjects(this.Ehfp(), this.jhfj())));
                }
            }
            else
            {
                // On disabling, the preview is cleared first, then FhfV puts the objects back in the
                // Normal state.
                this.Oh5O.Ht4x();
                this.FhfV();
            }
        }

        /// <summary>
        /// Shows every preview object in the edited state with the edited style laid over it; while
        /// previews are switched off nothing is shown (the readable twin's UpdatePreview; no build
        /// holds the body).
        /// </summary>
        protected void KhfF()
        {
            if (!this.ihfz())
            {
                return;
            }
            foreach (YJv.oJ2 item in this.Ehfp())
            {
                item.SetState(this.styleState, this.Style, null);
            }
        }

        protected JLl.StyleMode Ch5h()
        {
            return this.styleMode;
        }

        private void SetStyleMode(JLl.StyleMode mode)
        {
            this.styleMode = mode;
        }

        protected IxStyleState ih5T()
        {
            return this.styleState;
        }

        private void TrapPreviews(List<YJv.oJ2> objects)
        {
            // Previews are only started for fewer than 25 objects; larger sets get no live preview.
            if (objects.Count < 25)
            {
                this.Oh5O.lt4R(objects);
            }
        }

        public HxxX.lxxp Style
        {
            get
            {
                return (HxxX.lxxp)this.dhfS().Style;
            }
            protected set
            {
                // Handlers are removed from the old style before the swap and added to the new one
                // after it, so a replaced style raises nothing here.
                if (this.Style != null)
                {
                    this.Style.ImBa(this.eCsN);
                    this.Style.QmBP(this.OnStylePreview);
                }
                this.dhfS().Style = value;
                if (this.Style != null)
                {
                    this.Style.smBx(this.eCsN);
                    this.Style.BmBg(this.OnStylePreview);
                }
                // GCsJ runs on every assignment, including assignment of null.
                this.GCsJ();
            }
        }

        private void OnStylePreview(object sender, S2p.ValueEventArgs<dxd7.PropertyValue> e)
        {
            this.Oh5O.Preview(e.Value.Name, e.Value.xCyo(), this.Gh5J, true);
        }

        public void ahff(object sender, S2p.ValueEventArgs<bool> e)
        {
            // Preview runs only when it is enabled and the event value is true; in every other case
            // the existing preview is cleared. The value is stored either way.
            if (this.ihfz() && e.Value)
            {
                this.TrapPreviews(Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.IntersectObjects(this.Ehfp(), this.jhfj())));
            }
            else
            {
                this.Oh5O.Ht4x();
            }
            this.showPreview = e.Value;
        }

        /// <summary>
        /// Sets the mode from the first target only, so a mixed set takes the first object's kind;
        /// types not listed keep the earlier mode.
        /// </summary>
        protected void bhf5()
        {
            YJv.oJ2 first = Wgh.zgc.First(this.lhfY());
            if (first is VectorShape || first is SelectionButton)
            {
                this.SetStyleMode(JLl.StyleMode.Shape);
            }
            else if (first is InlineLink)
            {
                this.SetStyleMode(JLl.StyleMode.Link);
            }
            else if (first is TableCell)
            {
                // A cell inside a menu is styled as a menu item, not as a table cell.
                this.SetStyleMode(first.R0Tc() is MenuObject ? JLl.StyleMode.Menu : JLl.StyleMode.Table);
            }
            else if (first is MenuObject)
            {
                this.SetStyleMode(JLl.StyleMode.Menu);
                // A menu is replaced by its item cells, so later work styles the items rather than
                // the menu itself.
                this.targetObjects = Wgh.zgc.ATqM<YJv.oJ2, TableCell>(this.lhfY(), menu => ((MenuObject)menu).Items, false);
            }
            else if (first is ImageBox)
            {
                this.SetStyleMode(JLl.StyleMode.Image);
            }
            else if (first is TreeNodeObject)
            {
                this.SetStyleMode(JLl.StyleMode.Tree);
            }
            else if (first is TextBox || first is TextArea || first is ComboBox || first is ListBox)
            {
                this.SetStyleMode(JLl.StyleMode.Text);
            }
        }

        /// <summary>
        /// Binds the editor to the document style sheet, puts it in title-only mode and hooks qC4z
        /// to its title.
        /// </summary>
        protected void ehfe(z4y.G4b editor)
        {
            editor.SetBaseStyles<HxxX.lxxp>(this.Gh5J);
            editor.TitleOnly = true;
            editor.TitleClicked += this.qC4z;
        }

        /// <summary>
        /// The editable states other than Normal, each paired with its localized name.
        /// </summary>
        static JLl()
        {
            VxDz.txDm.oWct5B();
            global::TwoWayCollections.TwoWayDictionary<IxStyleState, string> states = new global::TwoWayCollections.TwoWayDictionary<IxStyleState, string>
            {
                { IxStyleState.MouseOver, kmJ.Amk.LocalizedName(IxStyleState.MouseOver) },
                { IxStyleState.MouseDown, kmJ.Amk.LocalizedName(IxStyleState.MouseDown) },
                { IxStyleState.Selected, kmJ.Amk.LocalizedName(IxStyleState.Selected) },
                { IxStyleState.Disabled, kmJ.Amk.LocalizedName(IxStyleState.Disabled) },
                { IxStyleState.Hint, kmJ.Amk.LocalizedName(IxStyleState.Hint) },
                { IxStyleState.Focused, kmJ.Amk.LocalizedName(IxStyleState.Focused) },
                { IxStyleState.Error, kmJ.Amk.LocalizedName(IxStyleState.Error) }
            };
            JLl.Ah5i = states;
        }

        protected enum StyleMode
        {
            Shape,
            Link,
            Table,
            Menu,
            Image,
            Tree,
            Text
        }
    }
}
