/*
 * Marker attribute with no members, usable only on classes.
 */
using System;

namespace TNMA
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ClassMarkerAttribute : Attribute
    {
    }
}
