/*
 * Parses delimited text into a grid of strings and converts between that grid and arrays of typed
 * cells. q2Xu stores the field and row delimiter patterns in static fields, falling back to g2Xx
 * and v2X9 when either is null. It then splits the text into field, field-delimiter and
 * row-delimiter tokens, sizes the table from that token list, and fills the table. E2X5 runs that
 * parse with a fixed field pattern and turns each string into a cell, either as plain text or by
 * reading a type prefix and taking image bytes from a list in order. O2XJ goes the other way,
 * writing rows of cells out as plain text, typed text and image bytes. The delimiter patterns live
 * in static fields, so each call to q2Xu replaces the patterns used by the next tokenize.
 */
using fraD;
using System;
using System.IO;
using System.Text.RegularExpressions;
using Quaratia.DocumentModel;
using Yl3;
using WRu;
using System.Collections.Generic;
using HfI;
using dRx;
using VfK;
using Gfg;
namespace hRA
{
	public abstract class CRg
	{
		/// <summary>
		/// Field-delimiter pattern used when q2Xu is passed null.
		/// </summary>
		public static readonly Regex g2Xx;

		/// <summary>
		/// Row-delimiter pattern used when q2Xu is passed null.
		/// </summary>
		public static readonly Regex v2X9;

		/// <summary>
		/// Set by q2Xu before tokenizing, and read by NextToken and ReadUnquotedField; the same
		/// value is shared by every caller.
		/// </summary>
		private static Regex fieldDelimiterPattern;

		private static Regex rowDelimiterPattern;

		private static Regex FieldDelimiterPattern
		{
			get { return fieldDelimiterPattern; }
			set { fieldDelimiterPattern = value; }
		}

		private static Regex RowDelimiterPattern
		{
			get { return rowDelimiterPattern; }
			set { rowDelimiterPattern = value; }
		}

		public static jRV<string> q2Xu(object text, object fieldDelimiter, Regex rowDelimiter = null)
		{
			// fieldDelimiter must be a Regex or null, because the cast throws InvalidCastException
			// for any other object.
			object removeEofCharacters = (Regex)fieldDelimiter;
			if (fieldDelimiter == null) {
				removeEofCharacters = g2Xx;
			}
			CRg.FieldDelimiterPattern = (Regex)removeEofCharacters;
			Regex csvPattern = rowDelimiter;
			if (rowDelimiter == null) {
				csvPattern = v2X9;
			}
			CRg.RowDelimiterPattern = csvPattern;
			// The lazy token sequence is copied into a list here, which runs it once while the
			// patterns just set are in place and lets it be walked twice, once to measure and once
			// to fill.
			List<CRg.Token> list = new List<CRg.Token>(CRg.Tokenize(((string)text).ToCharArray()));
			int rows;
			int columns;
			CRg.MeasureTable(list, out rows, out columns);
			jRV<string> dataTableBuilder = new jRV<string>(rows, columns);
			CRg.FillTable(dataTableBuilder, list);
			return dataTableBuilder;
		}

		private static void FillTable(jRV<string> table, IEnumerable<CRg.Token> tokens)
		{
			// Cells that no field token reaches, such as the trailing cells of a short row, keep
			// the empty string.
			for (int i = 0; i < table.Rows; i++) {
				for (int j = 0; j < table.Columns; j++) {
					table[i, j] = "";
				}
			}
			int num = 0;
			int num2 = 0;
			// A field is written at the current row and column cursor, so two fields with no
			// delimiter between them overwrite the same cell.
			foreach (CRg.Token current in tokens) {
				CRg.TokenType tokenType = current.Type;
				switch (tokenType) {
				case CRg.TokenType.Field:
					table[num, num2] = current.Value;
					break;
				case CRg.TokenType.FieldDelimiter:
					num2++;
					break;
				case CRg.TokenType.RowDelimiter:
					num2 = 0;
					num++;
					break;
				}
			}
		}

		private static void MeasureTable(IEnumerable<CRg.Token> tokens, out int rows, out int columns)
		{
			// The counts start at 1 because n delimiters separate n+1 items. For fields a, b, then
			// a row break, then c: the field delimiter gives width 2, the row delimiter resets the
			// width and makes 2 rows, giving a 2 by 2 table. Input with no delimiters measures 1
			// by 1.
			int num = 1;
			int num2 = 1;
			int num3 = 1;
			foreach (CRg.Token current in tokens) {
				CRg.TokenType tokenType = current.Type;
				switch (tokenType) {
				case CRg.TokenType.FieldDelimiter:
					num2++;
					num = Math.Max(num, num2);
					break;
				case CRg.TokenType.RowDelimiter:
					num = Math.Max(num, num2);
					num2 = 1;
					num3++;
					break;
				}
			}
			columns = num;
			rows = num3;
		}

		private static IEnumerable<CRg.Token> Tokenize(char[] chars)
		{
			int position = 0;
			// NextToken returns null for skipped whitespace, and those nulls are dropped.
			while (position < chars.Length) {
				CRg.Token token = CRg.NextToken(chars, ref position);
				if (token != null) {
					yield return token;
				}
			}
		}

		private static CRg.Token NextToken(char[] chars, ref int position)
		{
			char c = chars[position];
			// Both patterns are matched against the rest of the text from position. The row check
			// comes first, so a row delimiter wins over a field delimiter, and position advances
			// by the match length.
			string text = new string(chars).Substring(position);
			Match fieldMatch = CRg.FieldDelimiterPattern.Match(text);
			Match rowMatch = CRg.RowDelimiterPattern.Match(text);
			if (rowMatch.Success) {
				position += rowMatch.Length;
				CRg.Token rowToken = new CRg.Token();
				rowToken.Type = CRg.TokenType.RowDelimiter;
				return rowToken;
			}
			// Tab, space and NUL are skipped only when the field pattern does not match, so a
			// whitespace field delimiter is still recognized.
			if (!fieldMatch.Success && (c == '\t' || c == ' ' || c == '\0')) {
				position++;
				return null;
			}
			if (c == '"') {
				position++;
				return CRg.ReadQuotedField(chars, ref position);
			}
			if (fieldMatch.Success) {
				position += fieldMatch.Length;
				CRg.Token fieldToken = new CRg.Token();
				fieldToken.Type = CRg.TokenType.FieldDelimiter;
				return fieldToken;
			}
			return CRg.ReadUnquotedField(chars, ref position);
		}

		private static CRg.Token ReadQuotedField(char[] chars, ref int position)
		{
			List<char> list = new List<char>();
			while (position < chars.Length) {
				// Inside quotes, a doubled quote becomes one literal quote and a single quote
				// closes the field, so "a""b" gives a"b. Delimiters inside the quotes are kept as
				// text, and a missing closing quote runs the field to the end of the input.
				if (chars[position] == '"') {
					if (position + 1 == chars.Length || chars[position + 1] != '"') {
						position++;
						break;
					}
					position += 2;
					list.Add('"');
				} else {
					list.Add(chars[position++]);
				}
			}
			CRg.Token token = new CRg.Token();
			token.Type = CRg.TokenType.Field;
			token.Value = new string(list.ToArray());
			return token;
		}

		private static CRg.Token ReadUnquotedField(char[] chars, ref int position)
		{
			List<char> list = new List<char>();
			while (true) {
				// The current character is always taken before any delimiter check. The loop stops
				// at the end of the input or when either pattern matches the rest. The value is
				// then trimmed, while quoted values are not.
				list.Add(chars[position++]);
				string text = new string(chars).Substring(position);
				if (position == chars.Length) {
					break;
				}
				if (CRg.FieldDelimiterPattern.Match(text).Success || CRg.RowDelimiterPattern.Match(text).Success) {
					break;
				}
			}
			CRg.Token token = new CRg.Token();
			token.Type = CRg.TokenType.Field;
			token.Value = new string(list.ToArray()).Trim();
			return token;
		}

		public static JRX.CellData[][] E2X5(object text, bool typed, List<byte[]> images = null)
		{
			// The field pattern is fixed here, and null selects the default row pattern.
			jRV<string> dataTableBuilder = CRg.q2Xu(text, new Regex(xraI.qESJ(208270)), null);
			int num = 0;
			int count;
			if (images == null) {
				count = 0;
			} else {
				count = images.Count;
			}
			// num is the next image to use and num2 is how many images there are. Both are shared
			// across all cells, so images are handed to image cells in row-major order.
			int num2 = count;
			JRX.CellData[][] array = new JRX.CellData[dataTableBuilder.Rows][];
			for (int i = 0; i < dataTableBuilder.Rows; i++) {
				array[i] = new JRX.CellData[dataTableBuilder.Columns];
				IEnumerable<string> enumerable = dataTableBuilder.X2XO(i);
				int num3 = 0;
				using (IEnumerator<string> enumerator = enumerable.GetEnumerator()) {
					while (enumerator.MoveNext()) {
						string current = enumerator.Current;
						array[i][num3] = ((!typed) ? new JRX.CellData(current) : CRg.ParseTypedCell(current, images, ref num, ref num2));
						num3++;
					}
				}
			}
			return array;
		}

		private static JRX.CellData ParseTypedCell(string cell, List<byte[]> images, ref int imageIndex, ref int imageCount)
		{
			// A typed cell is split at its first space into a type part and a value part, and a
			// fixed-length prefix is stripped from each part.
			string[] array = cell.Split(new char[] {
				' '
			}, 2);
			DataType dataType = mR6.K20F(array[0].Substring(xraI.qESJ(283160).Length));
			string text = array[1].Substring(xraI.qESJ(283174).Length);
			JRX.CellData result;
			switch (dataType) {
			case DataType.Text:
				result = new JRX.CellData(text);
				break;
			case DataType.Page:
				result = new JRX.CellData(new Guid(text));
				break;
			case DataType.Image:
				ImageAsset image = ImageAsset.Default;
				// When the images run out, the cell gets ImageAsset.Default but keeps its text.
				if (imageIndex < imageCount) {
					Stream stream = new yfN();
					byte[] array2 = images[imageIndex++];
					stream.Write(array2, 0, array2.Length);
					image = new ImageAsset(stream, FileHelper.Extension(text), null, true);
				}
				result = new JRX.CellData(image, text);
				break;
			// Types with no case of their own become text cells.
			default:
				result = new JRX.CellData(text);
				break;
			}
			return result;
		}

		public static void O2XJ(IEnumerable<JRX.CellData[]> rows, out string text, out string typedText, out List<byte[]> images, out Stream firstImage)
		{
			text = "";
			typedText = "";
			images = new List<byte[]>();
			// flag makes firstImage the source of the first image cell met in row-major order.
			bool flag = false;
			firstImage = null;
			foreach (JRX.CellData[] current in rows) {
				foreach (JRX.CellData dRf in current) {
					// Every cell is followed by a separator. After each row, the last separator is
					// cut off and a row ending is appended.
					text = text + dRf.t20a() + xraI.qESJ(208264);
					typedText = typedText + string.Format(xraI.qESJ(283190), mR6.a203(dRf.Type), dRf.t20p()) + xraI.qESJ(208264);
					if (dRf.Type == DataType.Image) {
						images.Add(sf9.W2yA(dRf.GetImage().GetSource()));
						if (!flag) {
							firstImage = dRf.GetImage().GetSource();
							flag = true;
						}
					}
				}
				text = text.Substring(0, text.Length - 1) + xraI.qESJ(44960);
				typedText = typedText.Substring(0, typedText.Length - 1) + xraI.qESJ(44960);
			}
			// Removes the final two characters from both strings once all rows are written.
			text = text.Substring(0, text.Length - 2);
			typedText = typedText.Substring(0, typedText.Length - 2);
		}

		/// <summary>
		/// Carries the token kind, and for Field tokens also the parsed text.
		/// </summary>
		private class Token
		{
			public CRg.TokenType Type;

			public string Value;
		}

		private enum TokenType
		{
			Field,
			FieldDelimiter,
			RowDelimiter
		}
	}
}
