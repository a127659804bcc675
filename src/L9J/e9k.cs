using System;
using System.Collections.Generic;
using Shared.Numerics;

namespace L9J
{
    /// <summary>
    /// Build C's evaluator for number text such as "2*(3+4)^2" (build B's twin is mFi.Formatting).
    /// Each level tries its lowest-precedence operator first and falls through to the next level
    /// when the text holds none of it.
    /// </summary>
    public abstract class e9k
    {
        /// <summary>
        /// Shared cache from expression text to its result, filled by TrySplit. It is static and
        /// never cleared.
        /// </summary>
        private static readonly Dictionary<string, double> valuesMapping = new Dictionary<string, double>();

        /// <summary>
        /// The characters a number field takes besides digits: the operators, the brackets and the
        /// decimal point the evaluator reads. B's twin leaves its set unfilled, so the set is
        /// picked here from what the evaluator accepts.
        /// </summary>
        public static readonly HashSet<char> gvuo = new HashSet<char> { '+', '-', '*', '/', '^', '(', ')', '.' };

        /// <summary>
        /// Values are the character codes of the operator symbols.
        /// </summary>
        private enum ArithmeticOperator
        {
            Plus = 43,
            Minus = 45,
            Multiply = 42,
            Divide = 47,
            Power = 94
        }

        /// <summary>
        /// Only text holding an operator (or a cached result) is evaluated: "2+3" gives 5, "5"
        /// alone gives null. With round set, the result is rounded to a whole number, midpoints
        /// away from zero.
        /// </summary>
        public static double? LvuG(object value, bool round)
        {
            double? parsed = ParseSum(global::MelsaVan.StringExtensions.RemovePattern(value), true);
            if (parsed.HasValue && round)
            {
                return parsed.Value.Round(0, MidpointRounding.AwayFromZero);
            }
            return parsed;
        }

        private static double? ParseSum(object expression, bool operatorsOnly = false)
        {
            double? num;
            if (TrySplit(expression, ArithmeticOperator.Plus, out num))
            {
                return num;
            }
            if (TrySplit(expression, ArithmeticOperator.Minus, out num))
            {
                return num;
            }
            return ParseProduct(expression, operatorsOnly);
        }

        private static double? ParseProduct(object expression, bool operatorsOnly = false)
        {
            double? num;
            if (TrySplit(expression, ArithmeticOperator.Multiply, out num))
            {
                return num;
            }
            if (TrySplit(expression, ArithmeticOperator.Divide, out num))
            {
                return num;
            }
            return ParsePower(expression, operatorsOnly);
        }

        private static double? ParsePower(object expression, bool operatorsOnly = false)
        {
            double? num;
            if (TrySplit(expression, ArithmeticOperator.Power, out num))
            {
                return num;
            }
            return ParseOperand(expression, operatorsOnly);
        }

        private static double? ParseOperand(object expression, bool operatorsOnly = false)
        {
            if (Wgh.zgc.IsEmpty(expression) || operatorsOnly)
            {
                return null;
            }
            double num;
            if (double.TryParse((string)expression, out num))
            {
                return num;
            }
            // Parentheses are accepted only when they wrap the whole text; the inside is then
            // evaluated with operatorsOnly off, so "(5)" gives 5.
            if (Wgh.zgc.First<char>((IEnumerable<char>)expression) != '(' || Wgh.zgc.Last<char>((IEnumerable<char>)expression) != ')')
            {
                return null;
            }
            return ParseSum(((string)expression).Substring(1, ((string)expression).Length - 2), false);
        }

        /// <summary>
        /// Tries each occurrence of the symbol as the split point, from right to left, until both
        /// sides evaluate. For "(1+2)*3" the '+' fails first because "(1" is not valid, and then
        /// the '*' split succeeds.
        /// </summary>
        private static bool TrySplit(object expression, ArithmeticOperator op, out double? value)
        {
            double cached;
            // A cached entry returns true for any operator, so a bare number stored earlier passes
            // the operatorsOnly check.
            if (valuesMapping.TryGetValue((string)expression, out cached))
            {
                value = cached;
                return true;
            }
            int index = ((string)expression).Length;
            char symbol = (char)op;
            value = null;
            while (true)
            {
                index = index > 0 ? ((string)expression).LastIndexOf(symbol, index - 1) : -1;
                if (index == -1)
                {
                    return false;
                }
                string left = ((string)expression).Substring(0, index);
                string right = ((string)expression).Substring(index + 1);
                switch (op)
                {
                    case ArithmeticOperator.Plus:
                    case ArithmeticOperator.Minus:
                        // The left side is parsed at the same level, so "8-2-1" splits as
                        // (8-2)-1=5.
                        value = Apply(ParseSum(left, false), op, ParseProduct(right, false));
                        break;
                    case ArithmeticOperator.Multiply:
                    case ArithmeticOperator.Divide:
                        value = Apply(ParseProduct(left, false), op, ParsePower(right, false));
                        break;
                    case ArithmeticOperator.Power:
                        // Power takes a single operand on the left, so "2^3^2" is 2^(3^2)=512.
                        value = Apply(ParseOperand(left, false), op, ParsePower(right, false));
                        break;
                }
                // A NaN or infinite result is not cached, and the loop moves on to the next
                // occurrence of the symbol.
                if (value.HasValue && !value.Value.IsNaNOrInfinity())
                {
                    valuesMapping[(string)expression] = value.Value;
                    return true;
                }
            }
        }

        /// <summary>
        /// Null on either side spreads to the result. Division by zero follows IEEE rules.
        /// </summary>
        private static double? Apply(double? left, ArithmeticOperator op, double? right)
        {
            if (!left.HasValue || !right.HasValue)
            {
                return null;
            }
            switch (op)
            {
                case ArithmeticOperator.Plus:
                    return left.Value + right.Value;
                case ArithmeticOperator.Minus:
                    return left.Value - right.Value;
                case ArithmeticOperator.Multiply:
                    return left.Value * right.Value;
                case ArithmeticOperator.Divide:
                    return left.Value / right.Value;
                case ArithmeticOperator.Power:
                    return Math.Pow(left.Value, right.Value);
            }
            return null;
        }
    }
}
