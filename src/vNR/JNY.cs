namespace vNR
{
    /// <summary>
    /// Build B's property editor as the property rows see it: the edited value, loading a
    /// property value into the editor, and subscribing to value changes.
    /// </summary>
    public interface JNY
    {
        object Value { get; }

        void sFr9(qreK.PropertyValue a);

        void tFvq(System.EventHandler a);
    }
}
