/*
 * Binds a drag-or-rotate interaction to a widget state. The emitter is a DragOrRotateEditor set to
 * the resolved target widget state. Setting EventType stores the event type both locally and on
 * that editor. After the bound action runs, and only when logging is requested, the stored event
 * type picks which move behavior is applied to the resolved widget state.
 */
using Quaratia.Constants;
using Quaratia.Conversion;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Logic.Emits;
using Quaratia.Logic.Expressions;
using Quaratia.Logic.Variables;
using Quaratia.Utility;
using DocumentModel;

namespace Quaratia.Logic.Interactions.EventActions
{
  internal class DragOrRotateAction : InteractionAction<WidgetState>
  {
    private readonly IxInstanceRef _instance;
    /// <summary>
    /// Written only through the EventType setter and read only in ExecuteBoundAction to choose the
    /// move behavior.
    /// </summary>
    private IxEventType _eventType;

    public DragOrRotateEditor DragEditor
    {
      get { return (DragOrRotateEditor)Editor; }
    }

    public DragOrRotateAction(IxInstanceRef instance, IxAction action, IxEventType eventType, IContext context) : base(instance, action, context)
    {
      this._instance = instance;

      SetName(Strings.ActionDragOrRotate);

      // Goes through the setter so the editor receives the same event type as the field.
      this.EventType = eventType;
    }

    protected override IEmitAction<WidgetState> CreateEmitter(IContext context)
    {
      // Checks that the context is an HTML widget state context before building the editor.
      AssertContext(WidgetStateContext.InHtmlWidgetState);

      var emitter = new DragOrRotateEditor(context, SafeEmitAction());
      emitter.Set((WidgetState)GetTarget().Resolve());
      return emitter;
    }

    public IxEventType EventType
    {
      set
      {
        _eventType = value;

        DragEditor.EventType = value;
      }
    }

    /// <summary>
    /// The base behavior runs first. The follow-up call is skipped when there is no editor, when
    /// addLogs is false, or when the target resolves to null.
    /// </summary>
    protected override void ExecuteBoundAction(IExecutingAction context, bool addLogs)
    {
      base.ExecuteBoundAction(context, addLogs);

      if (Editor == null)
      {
        return;
      }

      if (!addLogs)
      {
        return;
      }

      var state = (WidgetState)GetTarget().Resolve();
      if (state == null)
      {
        return;
      }

      // Event types other than these three get no follow-up call. For example, DragMove maps to
      // MoveBehavior.LocationBeforeDrag.
      switch (_eventType)
      {
        case IxEventType.DragTreeNode:
          state.DragOrRotateAlwaysAction(MoveBehavior.Drag);
          break;
        case IxEventType.DragMove:
          state.DragOrRotateAlwaysAction(MoveBehavior.LocationBeforeDrag);
          break;
        case IxEventType.WithMove:
          state.DragOrRotateAlwaysAction(MoveBehavior.WithThis);
          break;
      }
    }
  }
}
