/*
 * Parses delimited text into a grid of strings, and converts between such text and jagged arrays
 * of BJN cells. ParseMatrix stores the chosen delimiter patterns in static properties, because
 * NextToken and ReadField read them while Tokenize turns the characters into field and delimiter
 * tokens. CountDimensions then sizes the grid, and FillMatrix places each field. CSVParse wraps
 * each grid cell either as plain text or through ParseTypedCell, which takes image bytes from a
 * list in order. CSVSerialize goes the other way, building plain and typed texts and collecting
 * image bytes.
 */
#pragma warning disable

using NJk;
using JJr;
using Quaratia.DocumentModel;
using BmV;
using IVT;
using KVB;
using GV7;

namespace HJC
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text.RegularExpressions;
	using YJa;

	public abstract class CsvHelper
	{
		public static readonly Regex DefaultFieldDelimiter;
		public static readonly Regex DefaultRowDelimiter;

		private static Regex FieldDelimiter { get; set; }
		private static Regex RowDelimiter { get; set; }

		private class Token
		{
			public TokenType Type;
			public string Field;
		}

		private enum TokenType : int
		{
			Field = 0,
			FieldDelimiter = 1,
			RowDelimiter = 2,
		}

		/// <summary>
		/// A null delimiter falls back to the default pattern. The static properties must be set
		/// before tokenizing. The tokens are copied into a list because they are walked twice, once
		/// to size the grid and once to fill it, and the lazy iterator would otherwise tokenize the
		/// text again.
		/// </summary>
		public static Grid<string> ParseMatrix(object text, object fieldDelimiter, Regex rowDelimiter = null)
		{
			object field = fieldDelimiter;
			if (fieldDelimiter == null)
			{
				field = DefaultFieldDelimiter;
			}
			FieldDelimiter = (Regex)field;
			Regex row = rowDelimiter;
			if ((object)rowDelimiter == null)
			{
				row = DefaultRowDelimiter;
			}
			RowDelimiter = row;
			List<Token> tokens = new List<Token>(Tokenize(((string)text).ToCharArray()));
			int rows, columns;
			CountDimensions(tokens, out rows, out columns);
			Grid<string> matrix = new Grid<string>(rows, columns);
			FillMatrix(matrix, tokens);
			return matrix;
		}

		/// <summary>
		/// Every cell starts as "", so short rows leave empty strings rather than null. For
		/// example, the tokens a, field delimiter, b, row delimiter, c fill row 0 with a and b, and
		/// row 1 with c and "".
		/// </summary>
		private static void FillMatrix(Grid<string> matrix, IEnumerable<Token> tokens)
		{
			for (int row = 0; row < matrix.Rows; row = row + 1)
			{
				for (int column = 0; column < matrix.Columns; column = column + 1)
				{
					matrix[row, column] = "";
				}
			}
			int currentRow = 0;
			int currentColumn = 0;
			foreach (Token token in tokens)
			{
				switch (token.Type)
				{
					case TokenType.Field:
						matrix[currentRow, currentColumn] = token.Field;
						break;
					case TokenType.FieldDelimiter:
						currentColumn = currentColumn + 1;
						break;
					case TokenType.RowDelimiter:
						currentColumn = 0;
						currentRow = currentRow + 1;
						break;
				}
			}
		}

		/// <summary>
		/// Starting at one row and one column means empty input gives a 1x1 grid. Each field
		/// delimiter adds a column to the current row, and each row delimiter adds a row, so a
		/// trailing row delimiter produces an extra empty row. For example, a,b newline c gives 2
		/// rows and 2 columns.
		/// </summary>
		private static void CountDimensions(IEnumerable<Token> tokens, out int rows, out int columns)
		{
			int maxColumns = 1;
			int currentColumns = 1;
			int rowCount = 1;
			foreach (Token token in tokens)
			{
				switch (token.Type)
				{
					case TokenType.FieldDelimiter:
						currentColumns = currentColumns + 1;
						maxColumns = Math.Max(maxColumns, currentColumns);
						break;
					case TokenType.RowDelimiter:
						maxColumns = Math.Max(maxColumns, currentColumns);
						currentColumns = 1;
						rowCount = rowCount + 1;
						break;
				}
			}
			columns = maxColumns;
			rows = rowCount;
		}

		private static IEnumerable<Token> Tokenize(char[] chars)
		{
			int position = 0;
			while (position < chars.Length)
			{
				Token token = NextToken(chars, ref position);
				if (token != null)
				{
					yield return token;
				}
			}
		}

		/// <summary>
		/// The checks run in a fixed order: row delimiter, then an opening quote, then field
		/// delimiter, and otherwise a plain field. A delimiter advances the position by its match
		/// length. Tab, space and NUL characters are skipped only when neither pattern matches the
		/// remaining text; the null returned then is dropped by Tokenize.
		/// </summary>
		private static Token NextToken(char[] chars, ref int position)
		{
			char current = chars[position];
			string rest = new string(chars).Substring(position);
			Match fieldMatch = FieldDelimiter.Match(rest);
			Match rowMatch = RowDelimiter.Match(rest);
			if (!fieldMatch.Success && !rowMatch.Success)
			{
				if (current == '\t' || current == ' ' || current == '\0')
				{
					position = position + 1;
					return null;
				}
			}
			if (rowMatch.Success)
			{
				position = position + rowMatch.Length;
				Token rowToken = new Token();
				rowToken.Type = TokenType.RowDelimiter;
				return rowToken;
			}
			if (current == '"')
			{
				position = position + 1;
				return ReadQuotedField(chars, ref position);
			}
			if (fieldMatch.Success)
			{
				position = position + fieldMatch.Length;
				Token fieldToken = new Token();
				fieldToken.Type = TokenType.FieldDelimiter;
				return fieldToken;
			}
			return ReadField(chars, ref position);
		}

		/// <summary>
		/// The opening quote has already been consumed. A doubled quote adds one quote, a lone
		/// quote ends the field, and a missing closing quote reads to the end. Unlike ReadField,
		/// the content is not trimmed, so a""b" gives a"b.
		/// </summary>
		private static Token ReadQuotedField(char[] chars, ref int position)
		{
			List<char> field = new List<char>();
			while (position < chars.Length)
			{
				if (chars[position] == '"')
				{
					if (position + 1 == chars.Length || chars[position + 1] != '"')
					{
						position = position + 1;
						break;
					}
					position = position + 2;
					field.Add('"');
					continue;
				}
				field.Add(chars[position++]);
			}
			Token token = new Token();
			token.Type = TokenType.Field;
			token.Field = new string(field.ToArray());
			return token;
		}

		/// <summary>
		/// Reads at least one character, stops at the end of input or when either delimiter pattern
		/// matches the rest, then trims the result.
		/// </summary>
		private static Token ReadField(char[] chars, ref int position)
		{
			List<char> field = new List<char>();
			string rest;
			do
			{
				field.Add(chars[position++]);
				rest = new string(chars).Substring(position);
			}
			while (position != chars.Length && !FieldDelimiter.Match(rest).Success && !RowDelimiter.Match(rest).Success);
			Token token = new Token();
			token.Type = TokenType.Field;
			token.Field = new string(field.ToArray()).Trim();
			return token;
		}

		public static BJN[][] CSVParse(object text, bool typed, List<byte[]> images = null)
		{
			// imageIndex is shared across all cells, so images are handed to image cells in
			// row-major order.
			Grid<string> matrix = ParseMatrix(text, new Regex(wxDc.FxDB.bJku(208626)), null);
			int imageIndex = 0;
			int imageCount = images == null ? 0 : images.Count;
			BJN[][] result = new BJN[matrix.Rows][];
			for (int row = 0; row < matrix.Rows; row = row + 1)
			{
				result[row] = new BJN[matrix.Columns];
				IEnumerable<string> cells = matrix.GetRow(row);
				int column = 0;
				foreach (string cell in cells)
				{
					result[row][column] = typed ? ParseTypedCell(cell, images, ref imageIndex, ref imageCount) : new BJN(cell);
					column = column + 1;
				}
			}
			return result;
		}

		/// <summary>
		/// Splits at the first space only. A prefix is cut from each part, with its length taken
		/// from a looked-up string. A cell with no space has no parts[1] and throws. When the bytes
		/// run out, an image cell gets ImageAsset.Empty.
		/// </summary>
		private static BJN ParseTypedCell(object cell, List<byte[]> images, ref int imageIndex, ref int imageCount)
		{
			string[] parts = ((string)cell).Split(new char[] { ' ' }, 2);
			DataType type = RJI.mTAC(parts[0].Substring(wxDc.FxDB.bJku(283510).Length));
			string value = parts[1].Substring(wxDc.FxDB.bJku(283524).Length);
			switch (type)
			{
				case DataType.Text:
				{
					return new BJN(value);
				}
				case DataType.Page:
				{
					return new BJN(new Guid(value));
				}
				case DataType.Image:
				{
					ImageAsset image = ImageAsset.Empty;
					if (imageIndex < imageCount)
					{
						kVQ stream = new kVQ();
						byte[] bytes = images[imageIndex++];
						stream.Write(bytes, 0, bytes.Length);
						image = new ImageAsset((Stream)stream, HVG.Extension(value), (string)null, true);
					}
					return new BJN(image, value);
				}
				default:
				{
					return new BJN(value);
				}
			}
		}

		/// <summary>
		/// Each cell is followed by a separator. After each row, one character is cut and a row
		/// ending is added, and at the end two characters are cut. With no rows, the final
		/// Substring gets a negative length and throws ArgumentOutOfRangeException.
		/// </summary>
		public static void CSVSerialize(IEnumerable<BJN[]> rows, out string plainText, out string typedText, out List<byte[]> images, out Stream firstImage)
		{
			plainText = "";
			typedText = "";
			images = new List<byte[]>();
			bool hasFirstImage = false;
			firstImage = null;
			foreach (BJN[] row in rows)
			{
				for (int index = 0; index < row.Length; index = index + 1)
				{
					BJN cell = row[index];
					plainText = plainText + cell.PTAL() + wxDc.FxDB.bJku(208620);
					typedText = typedText + String.Format(wxDc.FxDB.bJku(283540), RJI.oTAZ(cell.Type), cell.BTjh()) + wxDc.FxDB.bJku(208620);
					if (cell.Type == DataType.Image)
					{
						// Every image adds its bytes to the list, but firstImage keeps the stream
						// of only the first image, taken by a second GetStream call.
						images.Add(pVo.oT3o(cell.aTjw().GetStream()));
						if (!hasFirstImage)
						{
							firstImage = cell.aTjw().GetStream();
							hasFirstImage = true;
						}
					}
				}
				plainText = plainText.Substring(0, plainText.Length - 1) + wxDc.FxDB.bJku(45324);
				typedText = typedText.Substring(0, typedText.Length - 1) + wxDc.FxDB.bJku(45324);
			}
			plainText = plainText.Substring(0, plainText.Length - 2);
			typedText = typedText.Substring(0, typedText.Length - 2);
		}
	}
}
