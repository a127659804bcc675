// Stand-in for the outside library Reinforced.Typings (no package registry here serves it),
// written from its callers in this project: classes marked for export to TypeScript, as an
// interface (TaggedTextRange) or as a class (FadeWidgetInfo). The marks are read by reflection.
using System;

namespace Reinforced.Typings.Attributes
{
    /// <summary>Marks a class or interface to be exported as a TypeScript interface.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct, Inherited = false)]
    public class TsInterfaceAttribute : Attribute
    {
    }

    /// <summary>Marks a class to be exported as a TypeScript class.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TsClassAttribute : Attribute
    {
    }
}
