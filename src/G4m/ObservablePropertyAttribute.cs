/*
 * Marker attribute with no members that can be applied only to properties.
 */
using System;

namespace G4m
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ObservablePropertyAttribute : Attribute
    {
    }
}
