/*
 * Draws the expand/collapse icon of a non-root tree node and flips the node's expanded state when
 * the icon is double-clicked or executed. The change goes through a TreeNodeObjectEdit, as it does
 * for the arrow keys in the outer class.
 */
using MelsaVan.Editor;
using Quaratia.DocumentModel.Objects;
using Quaratia.Constants;
using Quaratia.Platform;

namespace MelsaVan
{
    public partial class TreeNodeObjectPlusMinusDiagramObject
    {
        internal partial class PlusMinusToggleDynamicPanel : DynamicPanel
        {
            internal readonly TreeNodeObjectPlusMinusDiagramObject PlusMinusDiagramObject;
            internal readonly TreeNodeObject TreeNodeObject;

            public override bool CanShow
            {
                get
                {
                    // Leaf nodes never show the toggle, whatever RootShowPlusMinus says.
                    if (!TreeNodeObject.HasChildNodes)
                    {
                        return false;
                    }
                    return TreeNodeObject.RootShowPlusMinus;
                }
            }

            protected override void UpdateBounds()
            {
                var plusMinusBounds = TreeNodeObject.BoundingRectangle_ExpandIcon();
                // The icon rectangle is mapped through the panel's transform, so the panel's
                // bounds follow the drawn icon.
                SetDynamicBounds(plusMinusBounds.Transform(GetTransform()));
            }

            public override ZIndexCategory ZIndex
            {
                get
                {
                    // A visible toggle is raised to the overlay layer, so it stays above the node;
                    // the setter stores its value only in the base, and that value applies only
                    // while hidden.
                    if (Visible)
                    {
                        return ZIndexCategory.Overlay();
                    }
                    return base.ZIndex;
                }
                set
                {
                    base.ZIndex = value;
                }
            }

            public override bool MouseDoubleClick(AxMouseButtons buttons = AxMouseButtons.Left)
            {
                return TreeNodeObjectEditLeftButtonClick();
            }

            public override bool Execute()
            {
                return TreeNodeObjectEditLeftButtonClick();
            }

            private bool TreeNodeObjectEditLeftButtonClick()
            {
                // A hidden toggle reports the click as unhandled and makes no change.
                if (!Visible)
                {
                    return false;
                }
                else
                {
                    var edit = new TreeNodeObjectEdit(CollectionHelper.Singleton<TreeNodeObject>(TreeNodeObject), TreeNodeObjectEditType.Expanded) { NewExpanded = !TreeNodeObject.IsExpanded };
                    ApplyEdit(edit);
                    return true;
                }
            }

            public override void GetFromModel(ShapeProperty a)
            {
            }
        } 
    }
}
