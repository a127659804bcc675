/*
 * Snapshots an object's state at construction so that Apply can put it back later. Alongside a
 * general object state, it keeps the auto-fit style flag that the object's type has and, for
 * tables, menus holding a table, and table cells, the state of the table involved. Apply restores
 * these in a fixed order and then updates the object.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace OhJ
{
    /// <summary>
    /// State for the auto fit edit
    /// </summary>
    public class AutoFitState : MelsaVanLib.Edits.TargetState<YJv.oJ2>
    {
        /// <summary>
        /// General state captured for any object type and always applied, whatever the object's
        /// type.
        /// </summary>
        private readonly Phh.shc objectState;

        internal readonly gxqi.Qxqy originalRect;

        internal readonly double originalRotation;

        /// <summary>
        /// Holds whichever single fit flag the type has: AutoFitWidth, FitToImage or FitToContent.
        /// Only VectorShape also uses autoFitHeight; for types with no flag, both stay false.
        /// </summary>
        private readonly bool autoFitWidth;

        private readonly bool autoFitHeight;

        /// <summary>
        /// Null unless the object is a MenuObject, Table or TableCell; a cell or menu records the
        /// state of the table it contains or belongs to.
        /// </summary>
        private readonly Table.TableState tableState;

        /// <summary>
        /// Creates a new state for the specified object
        /// </summary>
        public AutoFitState(YJv.oJ2 obj)
            : base(obj)
        {
            VectorShape shape;
            SelectionButton selectionButton;
            ImageBox imageBox;
            DynamicPanel dynamicPanel;
            MenuObject menuObject;
            Table table;
            TableCell tableCell;
            objectState = new Phh.shc(obj);
            originalRect = obj.Rect;
            originalRotation = obj.Rotation;
            // The else-if chain means only the first matching type is used; Apply tests the types
            // in the same order, so each flag goes back to the property it came from.
            if (obj is VectorShape)
            {
                shape = (VectorShape)obj;
                autoFitWidth = shape.AutoFitWidth;
                autoFitHeight = shape.AutoFitHeight;
            }
            else if (obj is SelectionButton)
            {
                selectionButton = (SelectionButton)obj;
                autoFitWidth = selectionButton.AutoFitWidth;
            }
            else if (obj is ImageBox)
            {
                imageBox = (ImageBox)obj;
                autoFitWidth = imageBox.FitToImage;
            }
            else if (obj is DynamicPanel)
            {
                dynamicPanel = (DynamicPanel)obj;
                autoFitWidth = dynamicPanel.FitToContent;
            }
            else if (obj is MenuObject)
            {
                menuObject = (MenuObject)obj;
                tableState = new Table.TableState(menuObject.ContainedTable);
            }
            else if (obj is Table)
            {
                table = (Table)obj;
                tableState = new Table.TableState(table);
            }
            else if (obj is TableCell)
            {
                tableCell = (TableCell)obj;
                tableState = new Table.TableState(tableCell.ContainingTable);
            }
        }

        /// <summary>
        /// Applies the state to its object
        /// </summary>
        public override void Apply()
        {
            // Marks the area before any property changes, while the object still has its current
            // geometry.
            Target.InvalidateArea();
            if (Target is VectorShape)
            {
                ((VectorShape)Target).AutoFitWidth = autoFitWidth;
                ((VectorShape)Target).AutoFitHeight = autoFitHeight;
            }
            else if (Target is SelectionButton)
            {
                ((SelectionButton)Target).AutoFitWidth = autoFitWidth;
            }
            else if (Target is ImageBox)
            {
                ((ImageBox)Target).FitToImage = autoFitWidth;
            }
            else if (Target is DynamicPanel)
            {
                ((DynamicPanel)Target).FitToContent = autoFitWidth;
            }
            // Runs after the fit flags are restored, followed by the table state when one was
            // captured.
            objectState.Apply();
            if (tableState != null)
            {
                tableState.Apply();
            }
            // The final update runs after every flag and state is back in place.
            Target.Update(Qwt.awv.Csrd(Target.CurrentAdaptiveView));
        }
    }
}
