/*
 * Property-only marker attribute with no members or stored data.
 */
using System;

namespace vEO;

[AttributeUsage(AttributeTargets.Property)]
public class CE7 : Attribute
{
}
