/*
 * Marker attribute with no members that can be applied only to properties.
 */
using System;

namespace KZs
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistentPropertyAttribute : Attribute
    {
    }
}
