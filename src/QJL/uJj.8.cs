/*
 * Serializes token expression trees and a tabular code model through a PrimitiveWriter, and holds
 * a fixed set of property names in hTpI. vTp3 writes a token's type fields and then a
 * kind-specific body, recursing into child tokens so each child gets its own nested scope. dTp1
 * lowercases the model's names, then for each row calls vTpK, which walks the columns and hands
 * each cell with its column name to gTpQ. gTpQ writes the cell's fields and passes expression
 * cells on to VTpi. jTpG and eTpE lowercase only the first character of a name.
 */
using System;

namespace QJL
{
   public static partial class uJj
   {
      /// <summary>
      /// Builds the 35 property names in a local collection and assigns it to hTpI only after the
      /// last Add, so hTpI is set once and never holds a partial list.
      /// </summary>
      static uJj()
      {
         var properties = new Jr9.brh<Quaratia.Constants.PName>();
         properties.Add(Quaratia.Constants.PName.FONT_NAME);
         properties.Add(Quaratia.Constants.PName.FONT_SIZE);
         properties.Add(Quaratia.Constants.PName.BOLD);
         properties.Add(Quaratia.Constants.PName.ITALIC);
         properties.Add(Quaratia.Constants.PName.UNDERLINE);
         properties.Add(Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT);
         properties.Add(Quaratia.Constants.PName.VERTICAL_ALIGNMENT);
         properties.Add(Quaratia.Constants.PName.FORE_GROUND_FILL);
         properties.Add(Quaratia.Constants.PName.BASE_STYLE);
         properties.Add(Quaratia.Constants.PName.LINE_SPACING);
         properties.Add(Quaratia.Constants.PName.CHARACTER_SPACING);
         properties.Add(Quaratia.Constants.PName.IX_STYLES);
         properties.Add(Quaratia.Constants.PName.OPACITY);
         properties.Add(Quaratia.Constants.PName.FILL);
         properties.Add(Quaratia.Constants.PName.TEXT_SHADOW);
         properties.Add(Quaratia.Constants.PName.STRIKETHROUGH);
         properties.Add(Quaratia.Constants.PName.LETTER_CASE);
         properties.Add(Quaratia.Constants.PName.PADDING_LEFT);
         properties.Add(Quaratia.Constants.PName.PADDING_TOP);
         properties.Add(Quaratia.Constants.PName.PADDING_RIGHT);
         properties.Add(Quaratia.Constants.PName.PADDING_BOTTOM);
         properties.Add(Quaratia.Constants.PName.LOCATION);
         properties.Add(Quaratia.Constants.PName.SIZE);
         properties.Add(Quaratia.Constants.PName.VISIBLE);
         properties.Add(Quaratia.Constants.PName.PLACED);
         properties.Add(Quaratia.Constants.PName.ROTATION);
         properties.Add(Quaratia.Constants.PName.BORDER_WIDTH);
         properties.Add(Quaratia.Constants.PName.BORDER_FILL);
         properties.Add(Quaratia.Constants.PName.LINE_PATTERN);
         properties.Add(Quaratia.Constants.PName.CORNER_RADIUS);
         properties.Add(Quaratia.Constants.PName.OUTER_SHADOW);
         properties.Add(Quaratia.Constants.PName.INNER_SHADOW);
         properties.Add(Quaratia.Constants.PName.IMAGE);
         properties.Add(Quaratia.Constants.PName.IMAGE_FILTER);
         properties.Add(Quaratia.Constants.PName.MASTER_VIEW);
         hTpI = properties;
      }

      public static void vTp3(this object a, object b, object c)
      {
         var expr = (YxyQ.Token) a;
         var writer = (global::Quaratia.Writer.PrimitiveWriter) b;
         var hrc = (cBB.QBo) c;
         // Every field below goes into this scope, which is closed on every return; a child token
         // written by a recursive call opens its own scope inside it.
         using (writer.zTa9())
         {
            // The two type fields are written before the kind check, so every recognised token
            // carries them, and each is left out when it equals its default.
            if (expr.Type != default)
               writer.NTac(wxDc.FxDB.bJku(289504), FTp0(expr.Type), false, false);
            if (expr.GetResolvedType() != default)
               writer.NTac(wxDc.FxDB.bJku(289532), FTp0(expr.GetResolvedType()), false, false);

            // The kind checks run in this order and the first match wins with a return, so if one
            // of these types derives from another, moving a check changes which body is written.
            var literalExpr = a as Exyq.fxy7;
            if (literalExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(287008), false, false);
               // A literal's value is written by one of three writer calls, chosen by mBXl, then
               // UBXC, and otherwise written as the JBXE result.
               if (literalExpr.mBXl())
                  writer.KTan(wxDc.FxDB.bJku(89752), literalExpr.oBX1(), false);
               else if (literalExpr.UBXC())
                  writer.LTaU(wxDc.FxDB.bJku(89752), literalExpr.cBXQ(), false);
               else
                  writer.NTac(wxDc.FxDB.bJku(89752), literalExpr.JBXE(), false, false);
               return;
            }

            var globalVarExpr = a as bxya.kxyu;
            if (globalVarExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(223216), false, false);
               // Names are lowercased here, just as dTp1 lowercases the column names.
               writer.NTac(wxDc.FxDB.bJku(53670), globalVarExpr.Name.ToLower(), false, false);
               return;
            }

            var funcExpr = a as YxyG.IdentifierToken;
            if (funcExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(289568), false, false);
               writer.NTac(wxDc.FxDB.bJku(53670), funcExpr.GetText().ToLower(), false, false);
               writer.LTaU(wxDc.FxDB.bJku(289580), funcExpr.GetFlag(), false);
               return;
            }

            var symbolExpr = a as oxyC.WrapperToken;
            if (symbolExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(289600), false, false);
               writer.oC5t(wxDc.FxDB.bJku(289614), false);
               // The wrapped token is written under the key opened just before, so the wrapper
               // adds one level of nesting.
               vTp3(symbolExpr.GetInner(), writer, hrc);
               return;
            }

            var setExpr = a as xxyL.TypedToken;
            if (setExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(289634), false, false);
               writer.NTac(wxDc.FxDB.bJku(53670), setExpr.Name, false, false);
               writer.NTac(wxDc.FxDB.bJku(289646), FTp0(setExpr.GetSecondaryType()), false, false);
               return;
            }

            var callExpr = a as LxyZ.cxy4;
            if (callExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(289674), false, false);
               writer.oC5t(wxDc.FxDB.bJku(289688), false);
               // The callee's target goes under its own key, then the member name, then the
               // arguments as a sequence, each written through vTp3 by the callback.
               vTp3(callExpr.xBXc(), writer, hrc);
               writer.NTac(wxDc.FxDB.bJku(289634), callExpr.fBXS().Name, false, false);
               writer.oC5t(wxDc.FxDB.bJku(289706), false);
               writer.UTaF<YxyQ.Token>(callExpr.LBXU(), new ugr.Callback<YxyQ.Token>(argument => vTp3(argument, writer, hrc)));
               return;
            }

            var memberExpr = a as pxyR.sxy6;
            if (memberExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(289728), false, false);
               writer.oC5t(wxDc.FxDB.bJku(289688), false);
               vTp3(memberExpr.kBXA(), writer, hrc);
               writer.NTac(wxDc.FxDB.bJku(289748), memberExpr.wBXL().Name, false, false);
               return;
            }

            var binaryOpExpr = a as yxyy.OperatorToken;
            if (binaryOpExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(289760), false, false);
               // The operator's data type is written in its ToString form, then left and right
               // operands each under their own key.
               writer.NTac(wxDc.FxDB.bJku(288308), binaryOpExpr.GetDataType().ToString(), false, false);
               writer.oC5t(wxDc.FxDB.bJku(289774), false);
               vTp3(binaryOpExpr.GetLeft(), writer, hrc);
               writer.oC5t(wxDc.FxDB.bJku(289792), false);
               vTp3(binaryOpExpr.GetRight(), writer, hrc);
               return;
            }

            var unaryOpExpr = a as vxyM.oxyi;
            if (unaryOpExpr != null)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(289812), false, false);
               writer.NTac(wxDc.FxDB.bJku(288308), unaryOpExpr.zBAB().ToString(), false, false);
               writer.oC5t(wxDc.FxDB.bJku(289824), false);
               vTp3(unaryOpExpr.WBAu(), writer, hrc);
               return;
            }

            // An unknown token writes only its kind marker and no body.
            if (a is sxyK.UnknownToken)
            {
               writer.NTac(wxDc.FxDB.bJku(289558), wxDc.FxDB.bJku(283824), false, false);
               return;
            }
         }

         // Reached only when no kind check matched; by then the using block has already closed the
         // scope.
         throw new Exception(wxDc.FxDB.bJku(289844));
      }

      public static void dTp1(this object a, object b, object c)
      {
         var codeModel = (UJo.BJY) a;
         var writer = (global::Quaratia.Writer.PrimitiveWriter) b;
         // Column names are lowercased once into a list; vTpK indexes it by column position.
         var varNames = Wgh.zgc.ITqD<string>(
            Wgh.zgc.Select<string, string>(
               codeModel.ITLI(),
               new YgM.igb<string, string>(name => name.ToLower())));
         using (writer.aTaH())
         {
            for (int i = 0; i < codeModel.lTjr(); i++)
            {
               // The writer and model are passed in swapped order because vTpK takes the writer
               // first.
               vTpK(b, a, c, i, varNames);
            }
         }
      }

      private static void vTpK(object a, object b, object c, int d, System.Collections.Generic.List<string> e)
      {
         var writer = (global::Quaratia.Writer.PrimitiveWriter) a;
         var codeModel = (UJo.BJY) b;

         using (writer.zTa9())
         {
            // Needs at least dTj8() names in e, or e[index] throws ArgumentOutOfRangeException.
            for (int index = 0; index < codeModel.dTj8(); index++)
            {
               var entry = codeModel.eTLs(d, index);
               gTpQ(a, c, e[index], entry);
            }
         }
      }

      private static void gTpQ(object a, object b, object c, NJk.BJN d)
      {
         var writer = (global::Quaratia.Writer.PrimitiveWriter) a;
         var hrc = (cBB.QBo) b;

         // A cell with no location text and an empty Guid is skipped, and no key is written for
         // it; a cell with only one of them is still written.
         if (string.IsNullOrEmpty(d.PTAL()) && d.cTAz() == Guid.Empty)
            return;

         // The column name becomes the cell's key, and the fields below are nested under it.
         writer.oC5t(((string) c).ToLower(), false);
         using (writer.zTa9())
         {
            // A null location is written as an empty string, which can happen when the cell is
            // kept only because its Guid is set.
            var location = d.PTAL() ?? string.Empty;
            writer.NTac(wxDc.FxDB.bJku(215044), d.jTjT(), false, false);
            writer.NTac(wxDc.FxDB.bJku(80906), location, false, false);

            switch (d.Type)
            {
               case Quaratia.DocumentModel.DataType.Widget:
               {
                  var id = d.cTAz();
                  // Nothing is written for a widget whose id is missing from K0eB(); otherwise the
                  // mapped value is cast to string and written with a fixed suffix appended.
                  if (hrc.K0eB().ContainsKey(id))
                     writer.NTac(wxDc.FxDB.bJku(152), string.Concat((string) hrc.K0eB()[id], wxDc.FxDB.bJku(72180)), false, false);
                  break;
               }

               case Quaratia.DocumentModel.DataType.Variables:
               {
                  writer.oC5t(wxDc.FxDB.bJku(289880), false);
                  using (writer.zTa9())
                  {
                     // Writes one field per unique name, valued by U058 with the hash of the
                     // cell's aTjw() page and that name.
                     foreach (var varName in hrc.UniqueNames)
                     {
                        var page = d.aTjw();
                        writer.NTac(varName, hrc.U058(page.GetHash(), varName), false, false);
                     }
                  }
                  break;
               }

               case Quaratia.DocumentModel.DataType.Expression:
               {
                  writer.oC5t(wxDc.FxDB.bJku(287008), false);
                  // The expression payload goes under the key opened just before it; any other
                  // data type gets only the two fields written above.
                  VTpi(d.gTjt(), a, b);
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Lowercases the first character and keeps the rest as it is.
      /// </summary>
      private static string jTpG(object name)
      {
         // Throws IndexOutOfRangeException on an empty string and InvalidCastException on a
         // non-string; for example "FontName" becomes "fontName".
         var firstChar = char.ToLower(((string) name)[0]);
         string trailingChars = ((string) name).Substring(1);
         return $"{firstChar}{trailingChars}";
      }

      /// <summary>
      /// Creates the lowercase first-char 
      /// </summary>
      public static string eTpE(this object a)
      {
         // As an extension on object it can be called on any value, but jTpG casts it to string.
         return jTpG(a);
      }
   }
}
