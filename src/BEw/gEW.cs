/*
 * Property-only marker attribute with no members or stored data.
 */
using System;

namespace BEw;

[AttributeUsage(AttributeTargets.Property)]
public class gEW : Attribute
{
}
