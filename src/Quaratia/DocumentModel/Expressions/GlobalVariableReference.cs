using System;

namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// A variable named inside a text's [[...]] expressions, as VariableParser.FindVariables finds
    /// it: the name as written, the id of the variable it names and the variable itself (a global
    /// variable XmI.zm1 of the document, or a column fJ1.EJ5 of a repeater's data set).
    /// StringLiteral and RichTextLiteral turn these into VarIdentifier nodes.
    /// </summary>
    public class GlobalVariableReference
    {
        private readonly string name;
        private readonly Guid id;
        private readonly VxbZ.vxb4 variable;

        public GlobalVariableReference(string name, Guid id, VxbZ.vxb4 variable)
        {
            this.name = name;
            this.id = id;
            this.variable = variable;
        }

        /// <summary>The name as the text writes it.</summary>
        public string Name => name;

        /// <summary>The id of the variable the name resolved to.</summary>
        public Guid Id => id;

        public VxbZ.vxb4 Variable => variable;
    }
}
