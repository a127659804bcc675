/*
 * Base for small clickable panel buttons drawn on the canvas. It tracks hover through MouseEnter
 * and MouseLeave, combines hover with an enabled check into a ButtonRenderState flag set, and maps
 * that state to a toolbar background color. Subclasses call RenderState and then BackgroundColor
 * when drawing. The same enabled check decides whether the handle accepts mouse input.
 */
using AxCanvas.Controls;
using AxCanvas.UI.Canvas.States.Panel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace AxCanvas.UI.Canvas.Components.Panel
{
    public abstract class PanelComponentHandler : CanvasHandle
    {
        /// <summary>
        /// Casts the base Model, so the handle assumes it was built with a PanelComponentState,
        /// which is what the constructor takes.
        /// </summary>
        protected PanelComponentState State => (PanelComponentState)Model;

        protected DynamicPanel Panel => State.Panel;

        public PanelComponentHandler(PanelComponentState state)
            : base(state)
        {
        }

        protected bool IsMouseOver { get; set; }

        public virtual bool IsEnabled
        {
            get
            {
                // Enabled only when the state is editable and the editor is not read-only;
                // subclasses may override this rule.
                if (!State.IsEditable)
                {
                    return false;
                }
                return !Editor.IsReadOnly;
            }
        }

        public override bool MouseEnter()
        {
            IsMouseOver = true;
            return base.MouseEnter();
        }

        public override bool MouseLeave()
        {
            IsMouseOver = false;
            return base.MouseLeave();
        }

        public ButtonRenderState RenderState()
        {
            // Flags are OR-ed onto Normal, so a disabled button under the mouse yields Disabled |
            // MouseOver.
            ButtonRenderState renderState = ButtonRenderState.Normal;
            if (!IsEnabled)
            {
                renderState |= ButtonRenderState.Disabled;
            }
            if (IsMouseOver)
            {
                renderState |= ButtonRenderState.MouseOver;
            }
            return renderState;
        }

        protected static ColorF BackgroundColor(ButtonRenderState renderState)
        {
            // Disabled is checked first, so a disabled button keeps the faded background even
            // while hovered.
            if (RenderStateExtensions.Disabled(renderState))
            {
                return UIGenerator.Faded(UIGenerator.Theme.ToolbarBackgroundColor);
            }
            if (RenderStateExtensions.MouseOver(renderState))
            {
                return UIGenerator.Theme.ToolbarHoverColor();
            }
            return UIGenerator.Theme.ToolbarBackgroundColor;
        }

        public override bool AcceptsMouse()
        {
            // A disabled button falls back to the base rule instead of refusing mouse input
            // outright.
            if (IsEnabled)
            {
                return true;
            }
            return base.AcceptsMouse();
        }
    }
}
