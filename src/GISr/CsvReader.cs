/*
 * Parses delimiter-separated text into a rectangular string grid, then turns that grid into rows
 * of cell values, and can also serialize cell rows back into text plus image bytes. Read stores
 * the chosen field and row patterns in static fields, tokenizes the input lazily, counts the grid
 * size in one pass over the tokens, and fills the grid in a second pass. ReadToken and the two
 * field readers all consult those static patterns, so Read must set them before tokenizing.
 * LoadData and LoadDataFile go through ParseData, which optionally decodes typed cells and pulls
 * image bytes from a list in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Quaratia.DocumentModel;

namespace GISr
{
    /// <summary>
    /// A comma separated values (CSV) reader
    /// </summary>
    public abstract class CsvReader
    {
        /// <summary>
        /// Used by Read when its field delimiter argument is null.
        /// </summary>
        public static readonly Regex DefaultFieldDelimiterPattern;

        /// <summary>
        /// Used by Read when its row delimiter argument is null.
        /// </summary>
        public static readonly Regex DefaultRowDelimiterPattern;

        /// <summary>
        /// Set by each Read call and then read by ReadToken and ReadUnquotedField during
        /// tokenizing.
        /// </summary>
        private static Regex fieldDelimiterPattern;

        private static Regex rowDelimiterPattern;

        private enum TokenType
        {
            Field,
            FieldDelimiter,
            RowDelimiter
        }

        private class Token
        {
            public TokenType Type;
            public string Value;
        }

        /// <summary>
        /// Builds both default patterns once, before any static member is used.
        /// </summary>
        static CsvReader()
        {
            DefaultFieldDelimiterPattern = new Regex("" + B12G.C123.D1pg().HLJT());
            DefaultRowDelimiterPattern = new Regex("");
        }

        private static Regex FieldDelimiterPattern
        {
            get => fieldDelimiterPattern;
            set => fieldDelimiterPattern = value;
        }

        private static Regex RowDelimiterPattern
        {
            get => rowDelimiterPattern;
            set => rowDelimiterPattern = value;
        }

        /// <summary>
        /// Read from CSV into a 2D Array
        /// </summary>
        public static JIZK.jIZS<string> Read(object csv, object fieldDelimiter, Regex rowDelimiter = null)
        {
            // The argument is cast to Regex, so a non-null value of any other type throws
            // InvalidCastException here.
            FieldDelimiterPattern = (Regex)(fieldDelimiter ?? DefaultFieldDelimiterPattern);
            RowDelimiterPattern = rowDelimiter ?? DefaultRowDelimiterPattern;
            // Copying into a List forces the lazy Tokenize to run now, while the patterns just set
            // are in place, and lets the tokens be walked twice.
            var tokens = new List<Token>(Tokenize(((string)csv).ToCharArray()));
            CountDimensions(tokens, out var rows, out var columns);
            var grid = new JIZK.jIZS<string>(rows, columns);
            FillGrid(grid, tokens);
            return grid;
        }

        /// <summary>
        /// Every cell starts as an empty string, so positions that no field reaches stay empty.
        /// Fields are placed at the current row and column; two fields with no delimiter between
        /// them land in the same cell, and the later one wins.
        /// </summary>
        private static void FillGrid(JIZK.jIZS<string> grid, IEnumerable<Token> tokens)
        {
            for (var row = 0; row < grid.Rows; row++)
            {
                for (var column = 0; column < grid.Columns; column++)
                {
                    grid[row, column] = "";
                }
            }
            var currentRow = 0;
            var currentColumn = 0;
            using (var enumerator = tokens.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var token = enumerator.Current;
                    switch (token.Type)
                    {
                        case TokenType.Field:
                            grid[currentRow, currentColumn] = token.Value;
                            break;
                        case TokenType.FieldDelimiter:
                            currentColumn++;
                            break;
                        case TokenType.RowDelimiter:
                            currentColumn = 0;
                            currentRow++;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Starts at one row and one column, so empty input still yields a 1x1 grid. For tokens
        /// Field, FieldDelimiter, Field, RowDelimiter, Field the count of columns reaches 2 at the
        /// delimiter, the row delimiter raises rows to 2, and the result is 2x2. A trailing row
        /// delimiter adds a row with no fields.
        /// </summary>
        private static void CountDimensions(IEnumerable<Token> tokens, out int rows, out int columns)
        {
            var maxColumns = 1;
            var rowColumns = 1;
            var rowCount = 1;
            using (var enumerator = tokens.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    switch (enumerator.Current.Type)
                    {
                        case TokenType.FieldDelimiter:
                            rowColumns++;
                            // Updated on each delimiter so that the widest row counts even if it
                            // is the last, which no row delimiter follows.
                            maxColumns = Math.Max(maxColumns, rowColumns);
                            break;

                        case TokenType.RowDelimiter:
                            maxColumns = Math.Max(maxColumns, rowColumns);
                            rowColumns = 1;
                            rowCount++;
                            break;
                    }
                }
            }
            columns = maxColumns;
            rows = rowCount;
        }

        private static IEnumerable<Token> Tokenize(char[] csvChars)
        {
            var position = 0;
            while (position < csvChars.Length)
            {
                var token = ReadToken(csvChars, ref position);
                if (token != null)
                {
                    yield return token;
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order: blank characters are skipped only when neither pattern
        /// succeeds, a row delimiter wins over a quote, and a quote wins over a field delimiter.
        /// Both patterns search the remaining text, and on success the position moves on by the
        /// match length.
        /// </summary>
        private static Token ReadToken(char[] csv, ref int position)
        {
            var character = csv[position];
            // Rebuilds the whole input as a string on every token, so the cost grows with input
            // length times token count.
            var text = new string(csv).Substring(position);
            var fieldDelimiter = FieldDelimiterPattern.Match(text);
            var rowDelimiter = RowDelimiterPattern.Match(text);
            if (!fieldDelimiter.Success && !rowDelimiter.Success
                && (character == '\t' || character == ' ' || character == '\0'))
            {
                position++;
                // A null token tells Tokenize to move on without yielding anything.
                return null;
            }
            if (rowDelimiter.Success)
            {
                position += rowDelimiter.Length;
                return new Token
                {
                    Type = TokenType.RowDelimiter
                };
            }
            if (character == '"')
            {
                position++;
                // The opening quote is consumed here, so ReadQuotedField starts on the first
                // content character.
                return ReadQuotedField(csv, ref position);
            }
            if (fieldDelimiter.Success)
            {
                position += fieldDelimiter.Length;
                return new Token
                {
                    Type = TokenType.FieldDelimiter
                };
            }
            return ReadUnquotedField(csv, ref position);
        }

        /// <summary>
        /// A doubled quote adds one literal quote; a single quote ends the field and is consumed.
        /// Input that ends with no closing quote takes everything to the end. Unlike unquoted
        /// fields, the value is not trimmed, so spaces inside the quotes are kept.
        /// </summary>
        private static Token ReadQuotedField(char[] csv, ref int position)
        {
            var list = new List<char>();
            while (position < csv.Length)
            {
                if (csv[position] == '"')
                {
                    if (position + 1 == csv.Length || csv[position + 1] != '"')
                    {
                        position++;
                        break;
                    }
                    position += 2;
                    list.Add('"');
                    continue;
                }
                list.Add(csv[position++]);
            }
            return new Token
            {
                Type = TokenType.Field,
                Value = new string(list.ToArray())
            };
        }

        /// <summary>
        /// Always takes at least the current character, then stops at the end of the input or as
        /// soon as either pattern matches the rest. Surrounding whitespace is trimmed from the
        /// result.
        /// </summary>
        private static Token ReadUnquotedField(char[] csv, ref int position)
        {
            var list = new List<char>();
            while (true)
            {
                list.Add(csv[position++]);
                if (position == csv.Length)
                {
                    break;
                }
                var rest = new string(csv).Substring(position);
                if (FieldDelimiterPattern.Match(rest).Success || RowDelimiterPattern.Match(rest).Success)
                {
                    break;
                }
            }
            return new Token
            {
                Type = TokenType.Field,
                Value = new string(list.ToArray()).Trim()
            };
        }

        /// <summary>
        /// load the dummy data in csv format
        /// </summary>
        /// <param name="text">The CSV text.</param>
        /// <param name="typed">Whether the cells carry a type prefix.</param>
        /// <param name="images">The image bytes for image cells.</param>
        /// <returns></returns>
        public static RepeaterValues.CellValue[][] LoadData(object text, bool typed, List<byte[]> images = null)
        {
            return ParseData(text, new Regex("^(\\[\\[)(.*)(\\]\\])(.*)"), typed, images);
        }

        public static RepeaterValues.CellValue[][] LoadDataFile(object path)
        {
            return ParseData(File.ReadAllText((string)path), new Regex("^(\\[\\[)(.*)(\\]\\])(.*)"), false, null);
        }

        /// <summary>
        /// Each row array has the full grid width, and columns are filled in the order the row's
        /// items are enumerated. imageIndex and imageCount are passed by ref, so images are
        /// consumed in cell order across all rows rather than restarting per row.
        /// </summary>
        private static RepeaterValues.CellValue[][] ParseData(object text, object fieldDelimiter, bool typed, List<byte[]> images = null)
        {
            var grid = Read(text, fieldDelimiter, null);
            var imageIndex = 0;
            var imageCount = images?.Count ?? 0;
            var result = new RepeaterValues.CellValue[grid.Rows][];
            for (var row = 0; row < grid.Rows; row++)
            {
                result[row] = new RepeaterValues.CellValue[grid.Columns];
                var cells = grid.BIZD(row);
                var column = 0;
                using (var enumerator = cells.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var cell = enumerator.Current;
                        result[row][column] = !typed ? new RepeaterValues.CellValue(cell) : ParseTypedCell(cell, images, ref imageIndex, ref imageCount);
                        column++;
                    }
                }
            }
            return result;
        }

        private static RepeaterValues.CellValue ParseTypedCell(object cell, List<byte[]> images, ref int imageIndex, ref int imageCount)
        {
            // Splits on the first space only, so the value part may itself contain spaces. A cell
            // with no space has no second part, and indexing it throws.
            var array = ((string)cell).Split(new char[1] { ' ' }, 2);
            // Drops a leading prefix as long as the literal before parsing the type name; the same
            // is done for the value on the next line.
            var type = DataTypeConverter.FromObject(array[0].Substring("ExportType".Length));
            var value = array[1].Substring("ExportArgs".Length);
            switch (type)
            {
                case DataType.Text:
                    return new RepeaterValues.CellValue(value);
                case DataType.Page:
                    // The Guid constructor throws FormatException when the value is not a valid
                    // GUID string.
                    return new RepeaterValues.CellValue(new Guid(value));
                case DataType.Image:
                    {
                        var image = SOWk.CacheableImageSource.Empty;
                        // Once the supplied images run out, later image cells get the empty image
                        // but still keep their value text.
                        if (imageIndex < imageCount)
                        {
                            var stream = new VVJv.HVJf();
                            var bytes = images[imageIndex++];
                            stream.Write(bytes, 0, bytes.Length);
                            image = new SOWk.CacheableImageSource(stream, FileHelpers.FileUtils.Extension(value), null, true);
                        }
                        return new RepeaterValues.CellValue(image, value);
                    }
                default:
                    return new RepeaterValues.CellValue(value);
            }
        }

        /// <summary>
        /// Builds two parallel texts per cell, plain and typed, joined by the same separators, and
        /// collects image bytes in cell order so that LoadData can later pair them with image cells
        /// in that order. firstImage comes from a separate SOXM call on the first image cell.
        /// </summary>
        public static void WriteData(IEnumerable<RepeaterValues.CellValue[]> rows, out string values, out string typedValues, out List<byte[]> images, out Stream firstImage)
        {
            values = "";
            typedValues = "";
            images = new List<byte[]>();
            var hasFirstImage = false;
            firstImage = null;
            using (var enumerator = rows.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var row = enumerator.Current;
                    for (var j = 0; j < row.Length; j++)
                    {
                        var cell = row[j];
                        values = values + cell.GetText() + "Literal";
                        typedValues = typedValues + string.Format("TypeArg", DataTypeConverter.ToTypeString(cell.Type), cell.GetComparisonValue()) + "Literal";
                        if (cell.Type == DataType.Image)
                        {
                            images.Add(lIcW.StreamExtensions.ToByteArray(cell.GetImage().SOXM()));
                            if (!hasFirstImage)
                            {
                                firstImage = cell.GetImage().SOXM();
                                hasFirstImage = true;
                            }
                        }
                    }
                    // Cuts the last character of the trailing cell separator before appending the
                    // row separator.
                    values = values.Substring(0, values.Length - 1) + "MimeType";
                    typedValues = typedValues.Substring(0, typedValues.Length - 1) + "MimeType";
                }
            }
            // Cuts two characters from the last row separator. With no rows at all, the strings
            // are still empty here and Substring with a negative length throws
            // ArgumentOutOfRangeException.
            values = values.Substring(0, values.Length - 2);
            typedValues = typedValues.Substring(0, typedValues.Length - 2);
        }
    }
}
