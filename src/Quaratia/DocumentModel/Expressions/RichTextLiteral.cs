/*
 * Holds a rich-text literal and keeps a list of the variables its text names. Assigning
 * LiteralValue stores the value and rebuilds that list by parsing the text against the global
 * variable set and, when set, the repeater and target repeater scopes. Reading LiteralValue or
 * LiteralTextValue passes RawValue and the scoped variable names to hv4C, so reads change RawValue
 * in place. After loading, OnLoadComplete removes duplicate identifiers, rebuilds RawValue by one
 * of two routes chosen by LmsG(), then collects identifiers again.
 */
namespace Quaratia.DocumentModel.Expressions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RichTextValue = global::Y2a.I2u;

    public class RichTextLiteral : LiteralExpr
    {
        /// <summary>
        /// Identifiers found in the text; CollectVarIdentifiers updates it in place through
        /// TextVariableFunctions.UpdateVariables, and both value getters read it.
        /// </summary>
        private readonly List<VarIdentifier> VarIdentifiers;
        private RichTextValue rawValue;

        public RichTextLiteral(gzw.qzn start, Guid id) : base(start, id)
        {
            this.VarIdentifiers = new List<VarIdentifier>();
        }

        /// <summary>
        /// Copies the three scopes into the base so CollectVarIdentifiers can search the repeater
        /// and target repeater scopes; either may be null, and a null scope is skipped.
        /// </summary>
        public RichTextLiteral(gzw.qzn start, lFX.aFp scope, UJo.BJY repeaterScope, UJo.BJY targetRepeaterScope) : base(start)
        {
            this.VarIdentifiers = new List<VarIdentifier>();
            base.Scope = scope;
            base.RepeaterScope = repeaterScope;
            base.TargetRepeaterScope = targetRepeaterScope;
        }

        public RichTextValue RawValue
        {
            get => 
                this.rawValue;
            private set
            {
                this.rawValue = value;
            }
        }

        public override string LiteralTextValue =>
            this.GetTextValue();

        public override object LiteralValue
        {
            get => 
                this.GetRichTextValue();
            set
            {
                // The cast throws for a value that is not a RichTextValue, and the identifier list
                // is rebuilt after each assignment so it follows the new text.
                this.RawValue = (RichTextValue) value;
                this.CollectVarIdentifiers();
            }
        }

        public override string TypeName =>
            "string";

        private string GetTextValue() => 
            this.GetRichTextValue().Text;

        /// <summary>
        /// Returns the same object as RawValue after Ov4Z and hv4C run on it, so the caller and
        /// later reads share those changes.
        /// </summary>
        private RichTextValue GetRichTextValue()
        {
            this.RawValue.Ov4Z();
            this.RawValue.hv4C(this.uCEn().GlobalVariableSet, TextVariableFunctions.GetScopedVariableNames(this.VarIdentifiers));
            return this.RawValue;
        }

        /// <summary>
        /// Starts from Ov43() of RawValue and, for each identifier whose id is in the global set,
        /// calls Iv4l with the identifier's legacy span and the variable's current name in double
        /// brackets; a variable named Total gives "[[Total]]". Identifiers found only in a repeater
        /// scope are left as written.
        /// </summary>
        private RichTextValue GetRichTextValueNoSideAffect()
        {
            RichTextValue rawValue = this.RawValue.Ov43();
            foreach (VarIdentifier identifier in this.VarIdentifiers)
            {
                XmI.zm1 global = this.uCEn().GlobalVariableSet.SsjK(identifier.Id);
                if (global != null)
                {
                    rawValue.Iv4l(identifier.LegacyStartPosition, identifier.LegacyLength, "[[" + global.Name + "]]");
                }
            }
            return rawValue;
        }

        private void CollectVarIdentifiers()
        {
            this.RawValue.Ov4Z();
            var variables = VariableParser.FindVariables(this.RawValue.Text, this.uCEn().GlobalVariableSet);
            if (this.RepeaterScope != null)
            {
                // Repeater-scope matches are cast to GlobalVariableReference so they join one list
                // with the global matches.
                variables.AddRange(VariableParser.FindVariables(this.RawValue.Text, this.RepeaterScope).Cast<GlobalVariableReference>());
            }
            List<VarIdentifier> collection = TextVariableFunctions.VarIdentifiers(variables, this).ToList<VarIdentifier>();
            // Matches in the target repeater scope get TargetOverride, which adds the "%%" prefix
            // and keeps them apart from plain matches when Reference compares them.
            if (this.TargetRepeaterScope != null)
            {
                List<VarIdentifier> list = TextVariableFunctions.VarIdentifiers(VariableParser.FindVariables(this.RawValue.Text, this.TargetRepeaterScope).Cast<GlobalVariableReference>(), this).ToList<VarIdentifier>();
                foreach (VarIdentifier identifier in list)
                {
                    identifier.TargetOverride = true;
                }
                collection.AddRange(list);
            }
            TextVariableFunctions.UpdateVariables(this.VarIdentifiers, collection);
        }

        /// <summary>
        /// Reads only the given text: returns the names VariableParser finds in it against v and
        /// leaves every literal and its identifiers untouched.
        /// </summary>
        public static IEnumerable<string> FormatTextNoSideAffect(object rawValue, object v) => 
            from variable in VariableParser.FindVariables(((RichTextValue) rawValue).Text, v) select variable.Name;

        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            VarIdentifier identifier4 = null;
            // Keeps the first of each group that Reference treats as equal; j is not advanced
            // after a removal because the next item shifts into slot j. Example: [a(id 1), b(id
            // 2), c(id 1, same name)] becomes [a, b].
            for (int i = 0; i < this.VarIdentifiers.Count; i++)
            {
                identifier4 = this.VarIdentifiers[i];
                for (int j = i + 1; j < this.VarIdentifiers.Count;)
                {
                    if (identifier4.Reference(this.VarIdentifiers[j]))
                    {
                        this.VarIdentifiers.RemoveAt(j);
                    }
                    else
                    {
                        j++;
                    }
                }
            }
            // At or above LTbc the getter with side effects runs and returns RawValue itself;
            // below it the value is rebuilt from Ov43() with global names written into the legacy
            // spans. Identifiers are then collected again from the resulting text.
            this.RawValue = (this.LmsG() >= iNq.lN7.LTbc) ? this.GetRichTextValue() : this.GetRichTextValueNoSideAffect();
            this.CollectVarIdentifiers();
        }
    }
}
