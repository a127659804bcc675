using System;

namespace k4n
{
    /// <summary>
    /// Marks a property of a dialog content as one of the dialog's inputs (the readable twin's
    /// DialogInput).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class n4f : Attribute
    {
    }
}
