/*
 * Evaluates arithmetic text to a number by recursive splitting. ParseSum splits on Plus then
 * Minus, ParseProduct on Multiply then Divide, ParsePower on Power, and ParseOperand reads a plain
 * number or a bracketed sub-expression, which starts again at ParseSum. TrySplit searches for each
 * operator from the right and evaluates the two sides at the levels that give the usual
 * precedence. Each successful split is stored in a static dictionary shared by all calls and keyed
 * by the expression text.
 */
using System;
using System.Collections.Generic;
using BGc;
using FHt;
using hUM;
using Kdn;
using MathUtilities;

namespace mFi
{
  public abstract class Formatting
  {
    private static readonly IGt<char> startCharSet;

    /// <summary>
    /// A hit in TrySplit returns the stored value whichever operator is being tried, since the
    /// value depends only on the text.
    /// </summary>
    private static readonly Dictionary<string, double> valuesMapping = new Dictionary<string, double>();

    public static readonly IGt<char> EndCharSet;

    /// <summary>
    /// TrySplit casts each value to char and searches the expression for that symbol.
    /// </summary>
    private enum ArithmeticOperator
    {
      Plus = 43,
      Minus = 45,
      Multiply = 42,
      Divide = 47,
      Power = 94
    }

    public static double? ParseFloat(object value, bool round)
    {
      // Because operatorsOnly is true here, the top level only succeeds through a split: a bare
      // "5" or "(5)" gives null, while "5+0" gives 5.
      double? parsed = Formatting.ParseSum(aUs.q2q9(value), true);
      bool flag = parsed.HasValue && round;
      double? result;
      if (flag)
      {
        double? num = new double?(MathExtensions.Round(parsed.Value, 0, MidpointRounding.AwayFromZero));
        result = num;
      }
      else
      {
        result = parsed;
      }
      return result;
    }

    private static double? ParseSum(object expression, bool operatorsOnly = false)
    {
      double? num;
      // Plus is tried before Minus, but the left side goes back through ParseSum, so "1-2+3"
      // splits into "1-2" and "3" and gives -1+3 = 2.
      bool flag = Formatting.TrySplit(expression, Formatting.ArithmeticOperator.Plus, out num);
      double? result;
      if (flag)
      {
        result = num;
      }
      else
      {
        bool flag2 = Formatting.TrySplit(expression, Formatting.ArithmeticOperator.Minus, out num);
        if (flag2)
        {
          result = num;
        }
        else
        {
          result = Formatting.ParseProduct(expression, operatorsOnly);
        }
      }
      return result;
    }

    private static double? ParseProduct(object expression, bool operatorsOnly = false)
    {
      double? num;
      // For "8/2*2" the Multiply split gives "8/2" on the left, which ParseProduct evaluates to 4,
      // so the result is 8.
      bool flag = Formatting.TrySplit(expression, Formatting.ArithmeticOperator.Multiply, out num);
      double? result;
      if (flag)
      {
        result = num;
      }
      else
      {
        bool flag2 = Formatting.TrySplit(expression, Formatting.ArithmeticOperator.Divide, out num);
        if (flag2)
        {
          result = num;
        }
        else
        {
          result = Formatting.ParsePower(expression, operatorsOnly);
        }
      }
      return result;
    }

    private static double? ParsePower(object expression, bool operatorsOnly = false)
    {
      double? num;
      bool flag = Formatting.TrySplit(expression, Formatting.ArithmeticOperator.Power, out num);
      double? result;
      if (flag)
      {
        result = num;
      }
      else
      {
        result = Formatting.ParseOperand(expression, operatorsOnly);
      }
      return result;
    }

    private static double? ParseOperand(object expression, bool operatorsOnly = false)
    {
      // Only ParseFloat's chain passes true, and every call made from TrySplit or for bracket
      // contents passes false.
      bool flag = jHD.IsEmpty(expression) || operatorsOnly;
      double? result;
      if (flag)
      {
        result = null;
      }
      else
      {
        double num;
        // double.TryParse without a format provider reads the number using the current culture.
        bool flag2 = double.TryParse((string)expression, out num);
        if (flag2)
        {
          result = new double?(num);
        }
        else
        {
          // Brackets are stripped only when they enclose the whole string, so "(1)*(2)" is split
          // at the Multiply first and each side is unwrapped here.
          bool flag3 = jHD.First<char>((IEnumerable<char>)expression) != '(' || jHD.Last<char>((IEnumerable<char>)expression) != ')';
          if (flag3)
          {
            result = null;
          }
          else
          {
            result = Formatting.ParseSum(((string)expression).Substring(1, ((string)expression).Length - 2), false);
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Tries each occurrence of the symbol as the split point, from right to left, until both sides
    /// evaluate. For "(1+2)*3" the '+' inside the brackets fails first because "(1" is not valid,
    /// and then the '*' split succeeds.
    /// </summary>
    private static bool TrySplit(object expression, Formatting.ArithmeticOperator op, out double? value)
    {
      double cached;
      if (Formatting.valuesMapping.TryGetValue((string)expression, out cached))
      {
        value = new double?(cached);
        return true;
      }
      // The search starts at the last character, and each retry looks strictly to the left of the
      // previous hit.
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
        ValueTypes.ValuePair<string, string> parts = default(ValueTypes.ValuePair<string, string>);
        parts.First = ((string)expression).Substring(0, index);
        parts.Second = ((string)expression).Substring(index + 1);
        switch (op)
        {
          case Formatting.ArithmeticOperator.Plus:
          case Formatting.ArithmeticOperator.Minus:
            // The left side is parsed at the same level, so "8-2-1" splits as (8-2)-1=5.
            value = Formatting.Apply(Formatting.ParseSum(parts.First, false), op, Formatting.ParseProduct(parts.Second, false));
            break;
          case Formatting.ArithmeticOperator.Multiply:
          case Formatting.ArithmeticOperator.Divide:
            value = Formatting.Apply(Formatting.ParseProduct(parts.First, false), op, Formatting.ParsePower(parts.Second, false));
            break;
          case Formatting.ArithmeticOperator.Power:
            // Power groups from the right: for "2^3^2" the last symbol leaves "2^3" on the left,
            // which ParseOperand rejects, so the retry at the first symbol computes 2^9 = 512.
            value = Formatting.Apply(Formatting.ParseOperand(parts.First, false), op, Formatting.ParsePower(parts.Second, false));
            break;
        }
        // A result rejected by IsNaNOrInfinity is not cached, and the loop moves on to the next occurrence of
        // the symbol.
        if (value.HasValue && !MathExtensions.IsNaNOrInfinity(value.Value))
        {
          Formatting.valuesMapping[(string)expression] = value.Value;
          return true;
        }
      }
    }

    private static double? Apply(double? left, Formatting.ArithmeticOperator op, double? right)
    {
      // A side that did not parse yields null, and TrySplit then moves on to the next position.
      bool flag = !left.HasValue || !right.HasValue;
      double? result;
      if (flag)
      {
        result = null;
      }
      else
      {
        switch (op)
        {
          case Formatting.ArithmeticOperator.Plus:
            result = new double?(left.GetValueOrDefault() + right.GetValueOrDefault());
            return result;
          case Formatting.ArithmeticOperator.Minus:
            result = new double?(left.GetValueOrDefault() - right.GetValueOrDefault());
            return result;
          case Formatting.ArithmeticOperator.Multiply:
            result = new double?(left.GetValueOrDefault() * right.GetValueOrDefault());
            return result;
          case Formatting.ArithmeticOperator.Divide:
            // Dividing by zero gives Infinity rather than an exception, and TrySplit rejects that,
            // so "1/0" ends as null.
            result = new double?(left.GetValueOrDefault() / right.GetValueOrDefault());
            return result;
        }
        bool flag2 = op == Formatting.ArithmeticOperator.Power;
        if (flag2)
        {
          result = new double?(Math.Pow(left.Value, right.Value));
        }
        else
        {
          result = null;
        }
      }
      return result;
    }
  }
}
