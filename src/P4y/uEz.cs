/*
 * Property-only marker attribute with no members or stored data.
 */
using System;

namespace P4y;

[AttributeUsage(AttributeTargets.Property)]
public class uEz : Attribute
{
}
