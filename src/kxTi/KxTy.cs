namespace kxTi
{
    /// <summary>
    /// The client's style controller (Xdn.Controller): the merged style of the selected objects,
    /// read and written by property name, with the text alignment and format commands. Declared
    /// here under the name its callers use; its members are still to be written (see the style
    /// panel Jqt.Jqv for the uses).
    /// </summary>
    public class KxTy
    {
    }
}
