/*
 * Serializes expression nodes through writer, with one GMu3 extension overload per node type. Each
 * overload first writes key 288910 paired with a string naming its node type, then writes the
 * node's own fields. Overloads for nodes with child expressions take hrc and pass each child, with
 * the same writer and hrc, to w2B0, so nested expressions are written recursively. Leaf literals
 * need no hrc.
 */
using System.Linq;
using Quaratia.DocumentModel.Expressions;


namespace yRh {
		public static partial class DRk {
			public static void GMu3(this Quaratia.DocumentModel.Expressions.ArrayExpr expr, ufv.Qfh writer, NtI.rt9 hrc) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361042));
			writer.OF6y(fraD.xraI.qESJ(355676));
			// Null items are dropped before the sequence reaches A2im, so they leave nothing in
			// the output.
			writer.A2im(expr.Items.Where<Expr>((Expr y) => y != null), delegate(Expr x)
			{
				w2B0(x, writer, hrc);
			});
		}
		
		public static void GMu3(this Quaratia.DocumentModel.Expressions.BinaryExpr expr, ufv.Qfh writer, NtI.rt9 hrc) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361056));
			// n2BN turns the operation into the string stored under the second key.
			writer.f2iK(fraD.xraI.qESJ(287958), n2BN(expr.Operation));
			writer.OF6y(fraD.xraI.qESJ(361076));
			// The left operand is written before the right, each after its own OF6y key.
			w2B0(expr.LeftExpr, writer, hrc);
			writer.OF6y(fraD.xraI.qESJ(361096));
			w2B0(expr.RightExpr, writer, hrc);
		}
		
		public static void GMu3(this Quaratia.DocumentModel.Expressions.Block expr, ufv.Qfh writer, NtI.rt9 hrc) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361118));
			writer.OF6y(fraD.xraI.qESJ(361132));
			writer.A2im(expr.SubExpressions.Where((Expr y) => y != null), delegate(Expr x)
			{
				w2B0(x, writer, hrc);
			});
		}
		
		public static void GMu3(this Quaratia.DocumentModel.Expressions.BooleanLiteral expr, ufv.Qfh writer) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361152));
			writer.OF6y(fraD.xraI.qESJ(89364));
			// The unboxing cast throws if LiteralValue is null or is not a bool.
			writer.eF6a((bool)expr.LiteralValue);
		}
		
		public static void GMu3(this Quaratia.DocumentModel.Expressions.BreakLiteral expr, ufv.Qfh writer) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361184));
		}
		
		public static void GMu3(this Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral expr, ufv.Qfh writer) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361210));
			J9E.k9T k9T = (J9E.k9T)expr.LiteralValue;
			bool first = k9T.IgIu();
			writer.w2iP(fraD.xraI.qESJ(361236), first, false);
			bool second = k9T.fgI3();
			writer.w2iP(fraD.xraI.qESJ(361252), second, false);
			bool third = k9T.VgIR();
			writer.w2iP(fraD.xraI.qESJ(289230), third, false);
			// The path from sgIc is written only when all three flags are false; if any flag is
			// true, only the flags appear.
			if (!first && !second && !third) {
				writer.OF6y(fraD.xraI.qESJ(89364));
				writer.w2ih(k9T.sgIc());
			}
		}
		
		public static void GMu3(this Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral expr, ufv.Qfh writer) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361274));
			J9E.k9T k9T = expr.DynamicPanelPath;
			writer.OF6y(fraD.xraI.qESJ(286074));
			writer.w2ih(k9T.sgIc());
			writer.o2if(fraD.xraI.qESJ(283370), expr.PanelIndex);
		}
		
		public static void GMu3(this Quaratia.DocumentModel.Expressions.FCall expr, ufv.Qfh writer, NtI.rt9 hrc) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361316));
			writer.f2iK(fraD.xraI.qESJ(361330), expr.FunctionName);
			writer.OF6y(fraD.xraI.qESJ(289356));
			// Unlike array items and block subexpressions, arguments are not filtered for null.
			writer.A2im(expr.Args, delegate(Expr x)
			{
				w2B0(x, writer, hrc);
			});
		}
		
		public static void GMu3(this Quaratia.DocumentModel.Expressions.GlobalVariableLiteral expr, ufv.Qfh writer) {
			writer.f2iK(fraD.xraI.qESJ(288910), fraD.xraI.qESJ(361358));
			writer.OF6y(fraD.xraI.qESJ(361404));
			writer.eF6a(expr.LiteralTextValue, false);
		}
	}
}
