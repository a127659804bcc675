using System.Collections.Generic;

namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// Variable name conversions, old name to new name, as
    /// TextVariableFunctions.RewriteVariableNamesAndGetConversion records them; adding a name twice
    /// throws.
    /// </summary>
    public class NameDic : Dictionary<string, string>
    {
    }
}
