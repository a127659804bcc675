namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The groups the event list shows event types under (IxEvent.GroupEventType): mouse,
    /// keyboard, gesture and the events of the object itself.
    /// </summary>
    public enum IxEventDisplayCategory
    {
        Mouse,
        Keyboard,
        Gesture,
        Object
    }
}
