/*
 * Marker attribute with no members, usable only on classes.
 */
using System;

namespace SNMT
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TypeMarkerAttribute : Attribute
    {
    }
}
