/*
 * A text literal whose raw value may hold variable references, found in the model's global
 * variable set and in optional repeater scopes. The constructor and the LiteralValue setter store
 * the text and then rebuild the reference list. Reading the value passes RawValue through ABdP
 * with the scoped names of those references and stores the result back into RawValue. After
 * loading, duplicate references are dropped, the text is rewritten in legacy or converted form
 * depending on LmsG(), and the references are found again.
 */
namespace Quaratia.DocumentModel.Expressions;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class StringLiteral : LiteralExpr
{
    private readonly List<VarIdentifier> variables = new List<VarIdentifier>();

    private string _rawValue;

    public StringLiteral(gzw.qzn model, Guid page) : base(model, page)
    {
    }

    public StringLiteral(gzw.qzn model, string neutralValue, lFX.aFp scope = null, UJo.BJY repeaterScope = null, UJo.BJY targetRepeaterScope = null) : base(model)
    {
        RawValue = neutralValue;
        Scope = scope;
        RepeaterScope = repeaterScope;
        TargetRepeaterScope = targetRepeaterScope;
        CalculateVariableReferences();
    }

    public string RawValue
    {
        get => _rawValue;
        private set => _rawValue = value;
    }


    /// <summary>
    /// Each read goes through GetValue, which overwrites RawValue, so a later read converts the
    /// previous output again.
    /// </summary>
    public override string LiteralTextValue => GetValue();

    public override object LiteralValue
    {
        get => GetValue();
        set
        {
            RawValue = value.ToString();
            // Finding the references again keeps Dynamic and the scoped names used by GetValue
            // matched to the new text.
            CalculateVariableReferences();
        }
    }

    public override string TypeName => ExpressionType.String;

    public bool Dynamic => variables.Any();

    private string GetValue()
    {
        RawValue = global::StringFunctions.ExpressionConverter.ABdP(RawValue, uCEn().GlobalVariableSet,
            TextVariableFunctions.GetScopedVariableNames(variables));
        return RawValue;
    }

    private string LegacyString()
    {
        var result = RawValue;
        foreach (var varRef in Enumerable.Reverse(variables))
        {
            // Only references whose Id resolves through SsjK are replaced; any others stay as raw
            // text.
            var gv = uCEn().GlobalVariableSet.SsjK(varRef.Id);
            if (gv != null)
            {
                result = result.Substring(0, varRef.LegacyStartPosition) + result.Substring(varRef.LegacyStartPosition +
                                                                                        varRef.LegacyLength,
                    result.Length - varRef.LegacyStartPosition - varRef.LegacyLength);
                // Example: "ab XYZ cd" with start 3, length 3 and name Total becomes "ab [[Total]]
                // cd". Going from the last reference back leaves the positions before each
                // replaced span unchanged.
                result = result.Insert(varRef.LegacyStartPosition, $"[[{gv.Name}]]");
            }
        }

        return result;
    }

    private void CalculateVariableReferences()
    {
        var allVariableReferences = VariableParser.FindVariables(RawValue, uCEn().GlobalVariableSet);
        if (RepeaterScope != null)
        {
            // Repeater-scope matches are cast so they can join the global list.
            allVariableReferences.AddRange(VariableParser.FindVariables(RawValue, RepeaterScope).Cast<GlobalVariableReference>());
        }

        var vars = allVariableReferences
            .VarIdentifiers(this).ToList();

        if (TargetRepeaterScope != null)
        {
            var targetVars = VariableParser.FindVariables(RawValue, TargetRepeaterScope).Cast<GlobalVariableReference>()
                .VarIdentifiers(this).ToList();
            foreach (var varIdentifier in targetVars)
            {
                // Matches from the target repeater scope are flagged so they can be told apart
                // from the other references.
                varIdentifier.TargetOverride = true;
            }

            vars.AddRange(targetVars);
        }

        TextVariableFunctions.UpdateVariables(variables, vars);
    }

    public static IEnumerable<string> GetNeutralTokens(object text, object varSet)
    {
        foreach (var varRef in VariableParser.FindVariables((string) text, varSet))
        {
            yield return varRef.Name;
        }
    }

    protected override void OnLoadComplete()
    {
        base.OnLoadComplete();
        // A later entry is removed when the current entry's Reference call returns true for it. j
        // is not advanced after a removal, so the entry that shifts into slot j is checked too.
        // Example: [A, B, A2], where A references A2, becomes [A, B].
        for (var i = 0; i < variables.Count; i++)
        {
            var varRef = variables[i];
            for (var j = i + 1; j < variables.Count;)
            {
                if (varRef.Reference(variables[j]))
                {
                    variables.RemoveAt(j);
                }
                else
                {
                    j++;
                }
            }
        }

        if (LmsG() < iNq.lN7.LTbc)
        {
            RawValue = LegacyString();
        }
        else
        {
            RawValue = GetValue();
        }

        CalculateVariableReferences();
    }
}
