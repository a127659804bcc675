using System.Linq;

namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// The members of FCall that wait on pieces the tree lacks: the function and widget type names
    /// (Common.Glyph, Common.WidgetType), ExprFunctions.ExprToString, the normalizing of Expr
    /// (NormalizeArgs, Expr.Normalize) and the file-version constants DocumentVersions. The
    /// enable/disable widget list is that action's WidgetFilter.
    /// </summary>
    public partial class FCall
    {
        /// <summary>
        /// Defaults to the second argument; throws when the call has fewer than two. Equals calls
        /// get their own string form.
        /// </summary>
        public string ArgToString(int index = 1, bool paren = false, bool fixedString = false)
        {
            return ExprFunctions.ExprToString(args[index], paren, fixedString,
                FunctionName == Common.Glyph.Equals);
        }

        public override void Normalize(NormalizeArgs normalizeArgs)
        {
            // Only a leading object-path argument is checked; if it resolves to a Repeater,
            // arguments are normalized against that repeater's data.
            var firstPathArg = args.FirstOrDefault() as DiagramObjectPathLiteral;

            var repeater = firstPathArg == null ? null : ((CF6.oFZ)firstPathArg.LiteralValue).j0JW(null) as Quaratia.DocumentModel.Objects.Repeater;

            if (repeater != null)
                Normalize(normalizeArgs, repeater.Data);
            else
                base.Normalize(normalizeArgs);
        }

        public override void Normalize(NormalizeArgs normalizeArgs, NormalizeArgs normalizeCurrentArgs)
        {
            // Base first, then every argument, so nested expressions see the same context.
            base.Normalize(normalizeArgs, normalizeCurrentArgs);

            foreach (Expr arg in Args)
                arg.Normalize(normalizeArgs, normalizeCurrentArgs);
        }

        //Force correct types for known FCalls
        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();

            // Files up to ItemTextArgument stored item.text calls with one argument; a blank
            // string second argument brings them to the two-argument form.
            if (LmsG() <= DocumentVersions.ItemTextArgument)
            {
                if (FunctionName.Contains("item.text") && args.Count == 1 && !(this is DummyFCall))
                    AddArg(new StringLiteral(Vmsi(), "", Scope, RepeaterScope, TargetRepeaterScope));
            }

            //Keep the option list up to date
            if (LmsG() < DocumentVersions.SelectedOptionLiteral && FunctionName.Contains("SelectedOption") && args[1] is StringLiteral)
            {
                // Assumes the first argument is an object path to a list object.
                var listObject = (Quaratia.DocumentModel.Objects.ListObject)((CF6.oFZ)((DiagramObjectPathLiteral)args[0]).LiteralValue).j0JW(null);

                if (listObject != null)
                {
                    var argText = ((StringLiteral)args[1]).LiteralTextValue;
                    var matchedOption = listObject.Options.FirstOrDefault(option => option.lmmb() == argText);

                    if (matchedOption != null)
                        args[1] = new OptionLiteral(Vmsi(), matchedOption);
                }
            }
        }

        public bool ApplyToWidgetType(string widgetType)
        {
            var widgetTypes = GetWidgetTypes(FunctionName);

            // Functions with no widget-type list apply to every widget.
            if (!widgetTypes.Any())
                return true;

            // An empty target id marks a path to the local widget; only such calls are checked or
            // rewritten for the widget type.
            var hasLocalPath = Args.OfType<DiagramObjectPathLiteral>()
                .Any(path => path.LiteralValue != null && ((CF6.oFZ)path.LiteralValue).d0J3() == System.Guid.Empty);

            if (!hasLocalPath)
                return true;

            // Plain-text widgets can't take rich text: the three-argument rich form becomes
            // SetText(target, text), flattening to a string when the flag is false.
            if (FunctionName == Common.Glyph.SetTextRich && plainTextWidgetTypes.Contains(widgetType) && args.Count == 3)
            {
                FunctionName = Common.Glyph.SetText;

                if (!(bool)((BooleanLiteral)args[2]).LiteralValue)
                {
                    var richText = (RichTextLiteral)args[1];
                    args[1] = new StringLiteral(richText.Vmsi(), richText.LiteralTextValue, richText.Scope, richText.RepeaterScope, richText.TargetRepeaterScope);
                }

                args.RemoveAt(2);
            }
            else if (FunctionName == Common.Glyph.SetText && !plainTextWidgetTypes.Contains(widgetType))
            {
                if (!textWidgetTypes.Contains(widgetType))
                    return false;

                // The name is changed in place, so the call stays rewritten for later checks.
                FunctionName = Common.Glyph.SetTextRich;

                // Adds the true flag so the call matches the three-argument rich form.
                if (args.Count == 2)
                    args.Add(new BooleanLiteral(Vmsi(), true));
            }

            // Reached after any rewrite; the final answer still depends on the name's widget list.
            return widgetTypes.Contains(widgetType);
        }

        #region Static
        private static readonly string[] textWidgetTypes = { Common.WidgetType.Type1, Common.WidgetType.Type2, Common.WidgetType.Type3, Common.WidgetType.Type4, Common.WidgetType.Type5,
            Common.WidgetType.Type6, Common.WidgetType.Type7, Common.WidgetType.Type8, Common.WidgetType.Type9 };
        private static readonly string[] plainTextWidgetTypes = { Common.WidgetType.Type6, Common.WidgetType.Type7 };
        private static readonly string[] optionWidgetTypes = { Common.WidgetType.Type10, Common.WidgetType.Type11 };
        private static readonly string[] equalsWidgetTypes = { Common.WidgetType.Type4, Common.WidgetType.Type5, Common.WidgetType.Type2, Common.WidgetType.Type3, Common.WidgetType.Type8,
            Common.WidgetType.Type9, Common.WidgetType.Type12, Common.WidgetType.Type13, Common.WidgetType.Type14, Common.WidgetType.Type7, Common.WidgetType.Type6, Common.WidgetType.Type11,
            Common.WidgetType.Type10 };
        public static readonly string[] ValueWidgetTypes = { Common.WidgetType.Type10, Common.WidgetType.Type11, Common.WidgetType.Type6, Common.WidgetType.Type7, Common.WidgetType.Type4,
            Common.WidgetType.Type5, Common.WidgetType.Type2, Common.WidgetType.Type3 };
        public static readonly string[] ItemNumWidgetTypes = { Common.WidgetType.Type13 };
        public static readonly string[] PropertyWidgetTypes = { Common.WidgetType.Type13, Common.WidgetType.Type2, Common.WidgetType.Type3, Common.WidgetType.Type15, Common.WidgetType.Type4,
            Common.WidgetType.Type5, Common.WidgetType.Type16, Common.WidgetType.Type7, Common.WidgetType.Type6, Common.WidgetType.Type11, Common.WidgetType.Type10, Common.WidgetType.Type17,
            Common.WidgetType.Type14, Common.WidgetType.Type12, Common.WidgetType.Type18, Common.WidgetType.Type9, Common.WidgetType.Type19, Common.WidgetType.Type8, Common.WidgetType.Type20 };

        /// <summary>
        /// Takes object but casts to string, so a non-string argument throws. Unknown names give an
        /// empty array, meaning unrestricted.
        /// </summary>
        public static string[] GetWidgetTypes(object fCallFunctionName)
        {
            var name = (string)fCallFunctionName;

            if (name == Common.Glyph.Equals)
                return equalsWidgetTypes;
            if (name == "SelectedOption")
                return optionWidgetTypes;
            if (name == Common.Glyph.SetText || name == Common.Glyph.SetTextRich)
                return textWidgetTypes;
            if (name == Common.Glyph.EnableWidget || name == Common.Glyph.DisableWidget)
                return Quaratia.DocumentModel.Interaction.IxEnableDisableWidgetsAction.WidgetFilter;
            if (name == Common.Glyph.ValueOf)
                return ValueWidgetTypes;
            if (name == Common.Glyph.ItemNumOf)
                return ItemNumWidgetTypes;
            if (name == Common.Glyph.WidgetProperty)
                return PropertyWidgetTypes;

            return new string[0];
        }

        public static bool HasLocalValueIgnore(object fCallFunctionName)
        {
            // True when the function's widget list includes Type13.
            return GetWidgetTypes(fCallFunctionName).Contains(Common.WidgetType.Type13);
        }

        public static bool HasLocalValueWarnings(object fCallFunctionName)
        {
            // True when the function's widget list includes Type14.
            return GetWidgetTypes(fCallFunctionName).Contains(Common.WidgetType.Type14);
        }
        #endregion
    }
}
