/*
 * Turns interaction expression trees into strings. Evaluate picks a per-kind method from each
 * node's TypeName, and those methods call back into Evaluate for their children. Comparisons
 * produce the "True" or "False" text of bool.ToString, which bool.TryParse reads back, so nested
 * comparisons compose. Besides returning text, several methods write to evaluator fields. Global
 * variable and dynamic panel evaluation set a shared flag, and object path evaluation records a
 * widget lookup, so evaluation order affects that state.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Expressions;
using System.Linq.Expressions;
using Quaratia.Expressions;
using System;
using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;
using System.Xml.Serialization;
using Quaratia.Utils;
using Wintellect.PowerCollections;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction {
    public partial class IxEvaluator {
        /// <summary>
        /// A null expression yields an empty string rather than an error. Any TypeName not listed
        /// falls to Error.
        /// </summary>
        private string Evaluate (Expr expr) {
            if (expr == null)
                return "";

            switch (expr.TypeName) {
                // The cast for each case must match the node type named by its TypeName string.
                // Boundary directions and plain strings share EvaluateString.
                case "AdaptiveViewLit":
                    return EvaluateAdaptive ((AdaptiveViewLiteral) expr);
                case "BinaryExpr":
                    return EvaluateBinary ((BinaryExpr) expr);
                case "Block":
                    return EvaluateBlock ((Block) expr);
                case "BooleanLiteral":
                    return EvaluateBooleanLiteral ((BooleanLiteral) expr);
                case "BoundaryDirectionLit":
                    return EvaluateString ((BoundaryDirectionLiteral) expr);
                case "DiagramObjectPathLit":
                    return EvaluateDiagramObjectPath ((DiagramObjectPathLiteral) expr);
                case "DynamicPanelDiagramLit":
                    return EvaluateDynPanelDiagram ((DynamicPanelDiagramLiteral) expr);
                case "FCall":
                    return EvaluateFunction ((FCall) expr);
                case "GlobalVarLit":
                    return EvaluateGlobalVar ((GlobalVariableLiteral) expr);
                case "OptionLit":
                    return EvaluateOption ((OptionLiteral) expr);
                case "RichTextLiteral":
                    return EvaluateRichText ((RichTextLiteral) expr);
                case "StringLit":
                    return EvaluateString ((StringLiteral) expr);
                default:
                    return Error ();
            }
        }

        /// <summary>
        /// Select is deferred, so items are evaluated again on each enumeration, repeating any
        /// field changes they make.
        /// </summary>
        private IEnumerable<string> EvaluateArray (ArrayExpr expr) {
            return expr.Items.Select (Evaluate);
        }

        private string EvaluateBinary (BinaryExpr expr) {
            String evalLeft = Evaluate (expr.LeftExpr);
            String evalRight = Evaluate (expr.RightExpr);

            // The non-short-circuit & runs both TryParse calls, so both out variables are always
            // assigned. The flag is true only when both sides parse.
            bool isBool = bool.TryParse (evalLeft, out bool leftBool) & bool.TryParse (evalRight, out bool rightBool);
            bool isDouble = double.TryParse (evalLeft, out double leftDouble) & double.TryParse (evalRight, out double rightDouble);

            // Lower-casing only when both sides are booleans makes Equals and NotEquals
            // case-insensitive for them. For example, "True" and "true" become equal. Other
            // strings compare ordinally and case-sensitively, so "1" and "1.0" differ.
            if (isBool) {
                evalLeft = evalLeft.ToLower ();
                evalRight = evalRight.ToLower ();
            }

            LogicalComparison comparison = expr.Operation;

            switch (comparison) {
                // If either side is not a boolean, And yields False. For example, "true" and "yes"
                // gives False.
                case LogicalComparison.And:
                    if (isBool) {
                        bool boolVal = leftBool & rightBool;
                        return boolVal.ToString ();
                    } else {
                        return bool.FalseString;
                    }
                case LogicalComparison.Equals:
                    bool equalVal = (evalLeft == evalRight);
                    return equalVal.ToString ();
                // The ordered comparisons need both sides to parse as doubles, using the current
                // culture. Otherwise they yield False, so "abc" > "1" is False.
                case LogicalComparison.GreaterThan:
                    if (isDouble) {
                        bool doubleVal = leftDouble > rightDouble;
                        return doubleVal.ToString ();
                    } else {
                        return bool.FalseString;
                    }
                case LogicalComparison.GreaterThanEqualTo:
                    if (isDouble) {
                        bool doubleVal = leftDouble >= rightDouble;
                        return doubleVal.ToString ();
                    } else {
                        return bool.FalseString;
                    }
                case LogicalComparison.LessThan:
                    if (isDouble) {
                        bool doubleVal = leftDouble < rightDouble;
                        return doubleVal.ToString ();
                    } else {
                        return bool.FalseString;
                    }
                case LogicalComparison.LessThanEqualTo:
                    if (isDouble) {
                        bool doubleVal = leftDouble <= rightDouble;
                        return doubleVal.ToString ();
                    } else {
                        return bool.FalseString;
                    }
                case LogicalComparison.NotEquals:
                    bool notEqualVal = (evalLeft != evalRight);
                    return notEqualVal.ToString ();
                // Or also yields False unless both sides parse as booleans. For example, "true"
                // and "x" gives False, not True.
                case LogicalComparison.Or:
                    bool isSet = false;
                    if (isBool) {
                        isSet = leftBool || rightBool;
                    }
                    return isSet.ToString ();
                default:
                    return Error ();
            }
        }

        /// <summary>
        /// Sub-expressions run in order only for their effects on the evaluator's fields. Their
        /// results are dropped, and the block itself yields an empty string.
        /// </summary>
        private string EvaluateBlock (Block expr) {
            foreach (Expr singleExpr in expr.SubExpressions) {
                Evaluate (singleExpr);
            }

            return "";
        }

        private string EvaluateBooleanLiteral (BooleanLiteral expr) {
            return expr.LiteralTextValue;
        }

        private string EvaluateDiagramObjectPath (DiagramObjectPathLiteral expr) {
            DiagramObjectPath path = (DiagramObjectPath) expr.LiteralValue;
            // The widget found at the path is stored in a field. The second field is only written
            // when a widget exists. If no widget exists, that field keeps its earlier value and
            // the result is Error.
            A1VK = GetWidgetAtPath (path);

            if (A1VK != null) {
                W1Vl = ExtendTrap (path);
            } else {
                return Error ();
            }

            // On success the result is this fixed text, not the path itself.
            return "page.specificWidgetPath";
        }

        private string EvaluateDynPanelDiagram (DynamicPanelDiagramLiteral expr) {
            // The literal value holds an object path and a Guid. The Guid becomes the result.
            ValueTypes.ValuePair<DiagramObjectPath, Guid> value = (ValueTypes.ValuePair<DiagramObjectPath, Guid>) expr.LiteralValue;

            // The check runs only while the flag is still unset, so once set it stays set here. If
            // the path gives no dynamic panel, the repeater stays null. The flag is then set only
            // when the compared field is non-null.
            if (!t1Vk) {
                DynamicPanel panel = value.First.j0JW (null) as DynamicPanel;
                Repeater repeater = null;

                if (panel != null) {
                    repeater = panel.v0TC ()?.Repeater;
                }

                if (repeater != i1V0) {
                    t1Vk = true;
                }
            }

            Guid guid = value.Second;

            // The Guid text is returned whether or not the flag changed.
            return guid.ToString ();
        }

        private string EvaluateAdaptive (AdaptiveViewLiteral expr) {
            return expr.LiteralTextValue;
        }

        /// <summary>
        /// The variable's current value (build A's twin in IxEvaluator.6.cs, on C's variables:
        /// f1Ve holds XmI.zm1 by lower-cased name, asjO the value). An unknown name is an error.
        /// </summary>
        private string EvaluateGlobalVar (GlobalVariableLiteral expr) {
            string name = expr.LiteralTextValue.ToLower ();
            // The flag is set before the lookup, so even an unknown name sets it.
            t1Vk = true;
            if (f1Ve.ContainsKey (name))
                return f1Ve[name].asjO ();
            return Error ();
        }

        private string EvaluateOption (OptionLiteral expr) {
            return expr.TextValue;
        }
    }
}
