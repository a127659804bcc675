/*
 * Property-only marker attribute with no members or stored data.
 */
using System;

namespace dEl;

[AttributeUsage(AttributeTargets.Property)]
public class tEj : Attribute
{
}
