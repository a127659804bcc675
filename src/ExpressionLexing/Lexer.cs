/*
 * Turns a character buffer into expression tokens using table-driven lexing. `token` asks the
 * `lexTables` interpreter for the index of the next matched rule and maps that index to a
 * `mqZo.TqZh.wqST` value. Literal rules also parse their lexeme. `trans`, `actions` and
 * `lexTables` expose tables held in `KqZE.JqZG`.
 */
namespace ExpressionLexing {
  using Microsoft.FSharp.Core;

[CompilationMapping(SourceConstructFlags.Module)]
public abstract class Lexer {
/// <summary>
/// Nothing shown assigns this field, so it stays null unless it is set elsewhere; `HasNoInstance`
/// and `GetInstance` only read it.
/// </summary>
internal static Lexer instance;

[CompilationMapping(SourceConstructFlags.Value)]
public static ushort[][] trans { get { return KqZE.JqZG.mqZw; } }

[CompilationMapping(SourceConstructFlags.Value)]
public static ushort[] actions { get { return KqZE.JqZG.vqZt; } }

[CompilationMapping(SourceConstructFlags.Value)]
public static FSharp.Text.Lexing.UnicodeTables lexTables { get { return KqZE.JqZG.JqZd; } }

public static T Spin<T>() {
  while (true) {
  }
}

  public static mqZo.TqZh.wqST token(FSharp.Text.Lexing.LexBuffer<char> lexbuf) {
    while (true) {
      int num;
      // Interpret advances `lexbuf` past the matched lexeme and returns the index of the rule that
      // matched.
      num = lexTables.Interpret(0, lexbuf);
      switch (num) {
        // Rules 0 and 1 produce no token, so the loop scans the next lexeme instead of returning.
        case 0: continue;
        case 1: continue;
        // The invariant culture makes a lexeme such as "1.5" parse the same under every locale;
        // int.Parse throws OverflowException for values beyond Int32, for example "3000000000".
        case 2: return mqZo.TqZh.wqST.fqux(int.Parse(FSharp.Text.Lexing.LexBuffer<char>.LexemeString(lexbuf), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
        case 3: return mqZo.TqZh.wqST.GqSp(double.Parse(FSharp.Text.Lexing.LexBuffer<char>.LexemeString(lexbuf), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
        // bool.Parse accepts "true" or "false" in any letter case and throws FormatException on
        // any other text.
        case 4: return mqZo.TqZh.wqST.MqSJ(bool.Parse(FSharp.Text.Lexing.LexBuffer<char>.LexemeString(lexbuf)));
        case 5: return mqZo.TqZh.wqST.Equ1(FSharp.Text.Lexing.LexBuffer<char>.LexemeString(lexbuf));
        case 6: return mqZo.TqZh.wqST.qquI(FSharp.Text.Lexing.LexBuffer<char>.LexemeString(lexbuf));
        case 7: return mqZo.TqZh.wqST.nquc(FSharp.Text.Lexing.LexBuffer<char>.LexemeString(lexbuf));
        case 8: return mqZo.TqZh.wqST.Aqug(FSharp.Text.Lexing.LexBuffer<char>.LexemeString(lexbuf));
        case 9: return mqZo.TqZh.wqST.PLUS;
        case 10: return mqZo.TqZh.wqST.MINUS;
        case 11: return mqZo.TqZh.wqST.TIMES;
        case 12: return mqZo.TqZh.wqST.DIVIDE;
        case 13: return mqZo.TqZh.wqST.MODULO;
        case 14: return mqZo.TqZh.wqST.EQ;
        case 15: return mqZo.TqZh.wqST.NEQ;
        case 16: return mqZo.TqZh.wqST.LTE;
        case 17: return mqZo.TqZh.wqST.LT;
        case 18: return mqZo.TqZh.wqST.GTE;
        case 19: return mqZo.TqZh.wqST.GT;
        case 20: return mqZo.TqZh.wqST.AND;
        case 21: return mqZo.TqZh.wqST.OR;
        case 22: return mqZo.TqZh.wqST.NOT;
        case 23: return mqZo.TqZh.wqST.LPAREN;
        case 24: return mqZo.TqZh.wqST.RPAREN;
        case 25: return mqZo.TqZh.wqST.DOT;
        case 26: return mqZo.TqZh.wqST.COMMA;
        case 27: return mqZo.TqZh.wqST.EOF;
        // Rule indexes outside 0 to 27 end the scan with an exception.
        default: throw new System.Exception(lLQ0.ELQe.ULf1(50256));
      }
    }
  }

static Lexer() {
  // The static constructor calls `MTTr` before it resets `KqZM` to zero.
  dLvA.DLvO.MTTr();
  KqZE.JqZG.KqZm = 0;
  _ = KqZE.JqZG.KqZm;
}

internal static bool HasNoInstance() {
  return Lexer.instance == null;
}

internal static Lexer GetInstance() {
  return Lexer.instance;
}
}}
