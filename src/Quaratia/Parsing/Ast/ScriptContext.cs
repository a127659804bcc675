namespace Quaratia.Parsing.Ast
{
    /// <summary>
    /// The context a script component is created with (JSTranslator.Scripts.ProtoScript keeps it and
    /// hands it out unchanged). No caller in the tree reads a member of it yet.
    /// </summary>
    public class ScriptContext
    {
    }
}
