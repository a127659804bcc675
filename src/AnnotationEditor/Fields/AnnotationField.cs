/*
 * Builds the shared layout for annotation fields: a header row with a label and an action area, a
 * details panel, and an editor that each subclass creates. Value converts between the editor's
 * attributed string and two fixed text styles, and it recalculates the header label's visibility
 * on every write. Subclasses wire their editor's change event to OnEditorChanged, which re-raises
 * it to handlers registered with AddChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace AnnotationEditor.Fields
{
    [DebuggerDisplay("{Name} {GetType().Name} {Location}, {Size}")]
    public abstract class AnnotationField : WUWq.GridDefinition
    {
        /// <summary>
        /// EditorFont is applied when text goes into the editor and ValueFont when it is read back
        /// out; both use the same style name and differ only in FontSize.
        /// </summary>
        public static readonly iO8F.FilledTextStyle EditorFont = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(57094), false)
        {
            FontSize = gUig.yUir.Current.DUYg()
        };
        
        public static readonly iO8F.FilledTextStyle ValueFont = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(57094), false)
        {
            FontSize = mIKp.QIK2.gIlv.FontSize
        };

        /// <summary>
        /// Follows vO9I() from element to element until one is an AnnotationField. An element that
        /// is not a YOFg throws InvalidCastException, and reaching null throws
        /// NullReferenceException.
        /// </summary>
        public static AnnotationField FromElement(object element)
        {
            return element as AnnotationField ?? AnnotationField.FromElement(((XOFN.YOFg) element).vO9I());
        }

        protected abstract XOFN.YOFg CreateEditor();

        protected AnnotationField(string head)
        {
            // Three sizes, one for each child added at the end: header row, details panel and
            // editor.
            this.bUWD(new iU02.GridSize[3]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            });
            this.iUWR(new iU02.GridSize[1]
            {
                iU02.GridSize.PUWI
            });
            this.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 8.0));
            // Name must be set before CreateEditor runs, because the overrides pass this.Name to
            // their editors. CreateEditor is called from this base constructor, so an override
            // sees its class's own fields only as set by field initializers, not by its
            // constructor body.
            this.Name = head;
            this.editor = this.CreateEditor();
            // The editor must implement EUQn.kUQv or this cast throws; Value, Select, Replace and
            // ReadOnly all go through it.
            this.textEditor = (EUQn.kUQv) this.GetEditor();
            this.headerActions = new WUWq.GridDefinition();
            this.headerActions.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            });
            this.headerActions.iUWR(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            });
            this.detailsPanel = new WUWq.GridDefinition();
            this.detailsPanel.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            });
            this.detailsPanel.iUWR(new iU02.GridSize[1]
            {
                iU02.GridSize.PUWI
            });
            WUWq.GridDefinition headerRow = new WUWq.GridDefinition();
            headerRow.iUWR(new iU02.GridSize[2]
            {
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy
            });
            headerRow.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.Fixed(26.0, double.MinValue)
            });
            headerRow.pUWp(10.0);
            headerRow.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, gUig.yUir.Current.mUY0()));
            this.headerLabel = new nUd5.yUdP(head, gUig.yUir.Current.HUYG(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            this.headerLabel.KO99(new BAW8.BoundingBox(14.0, 0.0, 0.0, 0.0));
            this.headerLabel.jLZp(lLQ0.ELQe.ULf1(57042));
            // Two children, for the two sizes given to headerRow through iUWR.
            headerRow.WOFX(new XOFN.YOFg[2]
            {
                this.GetHeaderLabel(),
                this.GetHeaderActions()
            });
            this.WOFX(new XOFN.YOFg[3]
            {
                headerRow,
                this.GetDetailsPanel(),
                this.GetEditor()
            });
        }
        private readonly nUd5.yUdP headerLabel;

        public nUd5.yUdP GetHeaderLabel()
        {
            return this.headerLabel;
        }

        public XOFN.YOFg GetEditor()
        {
            return this.editor;
        }

        public override XOFN.YOFg cLen()
        {
            return this.GetEditor().cLen();
        }

        private readonly XOFN.YOFg editor;

        protected EUQn.kUQv GetTextEditor()
        {
            return this.textEditor;
        }

        public virtual void UpdateHeaderVisibility(bool forceShow = false)
        {
            // Example: with forceShow false, a TextAnnotationField shows its label only when t1aE
            // returns false for Value, while a ReadOnlyAnnotationField always shows it.
            this.GetHeaderLabel().Visible = forceShow || this is ReadOnlyFields.ReadOnlyAnnotationField || !X1aG.H1a3.t1aE(this.Value);
        }

        public virtual bool GetEditorOption()
        {
            return false;
        }

        public virtual void SetEditorOption(bool value)
        {
        }

        public c17M.P17A Value
        {
            get
            {
                // Returns null both when there is no text editor and when the editor holds no
                // attributed string, so callers cannot tell the two cases apart.
                if (this.GetTextEditor() == null)
                    return null;
                if (this.GetTextEditor().AttributedString == null)
                    return null;
                c17M.P17A attributedString = this.GetTextEditor().AttributedString.t170();
                attributedString.w17H(AnnotationField.ValueFont);
                return attributedString;
            }
            set
            {
                // Null is replaced with mIKp.QIK2.sIlQ before styling, so this setter never hands
                // null to the editor. Header visibility is then refreshed for the new text.
                c17M.P17A attributedString = (value != null ? value : mIKp.QIK2.sIlQ).t170();
                attributedString.w17H(AnnotationField.EditorFont);
                this.GetTextEditor().AttributedString = attributedString;
                this.UpdateHeaderVisibility(false);
            }
        }

        public void Select(int start, int end)
        {
            this.GetTextEditor().Select(start, end);
        }

        public void Replace(int start, int end, string text)
        {
            this.GetTextEditor().Replace(start, end, text);
        }

        private readonly EUQn.kUQv textEditor;

        public override bool ReadOnly
        {
            get
            {
                return this.GetTextEditor().ReadOnly;
            }
            set
            {
                this.GetTextEditor().ReadOnly = value;
            }
        }

        private readonly WUWq.GridDefinition headerActions;

        public WUWq.GridDefinition GetHeaderActions()
        {
            return this.headerActions;
        }

        private readonly WUWq.GridDefinition detailsPanel;
        
        public WUWq.GridDefinition GetDetailsPanel()
        {
            return this.detailsPanel;
        }

        private readonly pIyO.SimpleWeakEvent changedHandlers = new pIyO.SimpleWeakEvent();

        public void AddChanged(EventHandler handler)
        {
            this.changedHandlers.Add(handler, true);
        }

        public void RemoveChanged(EventHandler handler)
        {
            this.changedHandlers.Remove(handler);
        }
        
        /// <summary>
        /// Raises with this field as sender, so listeners see the field rather than the editor
        /// control.
        /// </summary>
        protected void OnEditorChanged(object sender, EventArgs e)
        {
            this.changedHandlers.Raise(this, e);
        }
    }
}
