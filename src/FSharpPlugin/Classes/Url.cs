/*
 * Wraps a string as a URL in one of two modes, chosen once in the constructor. Strings beginning
 * with "http" are kept raw in illegalUrl with isIllegal set, and any other string is parsed into a
 * System.Uri. Each accessor then branches on isIllegal, reading the Uri in parsed mode or deriving
 * a value from the raw text by splitting on backslashes.
 */
using System;
using Utilities;

namespace FSharpPlugin.Classes
{
    public class Url
    {
        /// <summary>
        /// Set only in the constructor, and it decides whether members read illegalUrl or uri.
        /// </summary>
        private readonly bool isIllegal;
        private readonly string illegalUrl;
        private readonly Uri uri;

        public Url(string a)
        {
            if (!IsIllegal(a))
            {
                isIllegal = true;
                illegalUrl = a;
                return;
            }

            try
            {
                uri = new Uri(a);
            }
            catch (Exception b)
            {
                // A parse failure is rethrown with the input text in the message and the parse
                // error kept as the inner exception.
                throw new Exception("Invalid uri \"" + a, b);
            }
        }

        static bool IsIllegal(object a)
        {
            return !((string)a).StartsWith("http");
        }

        public override string ToString()
        {
            if (isIllegal)
            {
            }
            else
            {
                return uri.ToString();
            }

            return illegalUrl;
        }

        public string AbsoluteUri
        {
            get
            {
                if (isIllegal)
                {
                }
                else
                {
                    return uri.AbsoluteUri;
                }

                return "/" + illegalUrl
                    .Replace(@"\", "/");
            }
        }

        public bool IsAbsoluteUri()
        {
            if (isIllegal)
            {
            }
            else
            {
                return uri.IsAbsoluteUri;
            }
            
            return true;
        }

        public string GetAbsolutePath()
        {
            if (isIllegal)
            {
            }
            else
            {
                return uri.AbsolutePath;
            }

            return illegalUrl;
        }

        public string FileName { get { return GetAbsolutePath().FileName(false); } }

        public string[] GetSegments()
        {
            if (isIllegal)
            {
                return SplitIllegalUrl(illegalUrl);
            }

            return uri.Segments;
        }

        /// <summary>
        /// Splits on backslashes, starts the result with "/", then drops the first three pieces.
        /// For example, "http:\\h\a\b" splits into "http:", "", "h", "a", "b" and returns "/", "a",
        /// "b".
        /// </summary>
        public static string[] SplitIllegalUrl(object a)
        {
            var b = ((string)a).Split('\\');
            var c = new System.Collections.Generic.List<string>
            {
                "/"
            };

            for (int d = 3; d < b.Length; d++)
            {
                c.Add(b[d]);
            }

            return c.ToArray();
        }

        public string Host
        {
            get
            {
                if (isIllegal)
                {
                }
                else
                {
                    return uri.Host;
                }

                // Takes the fourth backslash-separated piece, so a raw string with fewer than
                // three backslashes throws IndexOutOfRangeException.
                return illegalUrl.Split('\\')[3];
            }
        }

        public string GetOriginalString()
        {
            return uri.OriginalString;
        }

        public bool IsFile()
        {
            if (isIllegal)
            {
            }
            else
            {
                return uri.IsFile;
            }

            return true;
        }

        public override bool Equals(object a)
        {
            if (isIllegal)
            {
                // In raw mode any object whose ToString matches the raw text counts as equal,
                // including a plain string.
                return a != null && illegalUrl.Equals(a.ToString());
            }

            if (a is Url)
            {
            }
            else
            {
                return false;
            }

            return uri.Equals(((Url)a).uri);
        }

        /// <summary>
        /// The hash follows the same mode split as Equals: the raw text's hash in raw mode, the
        /// Uri's hash otherwise.
        /// </summary>
        public override int GetHashCode()
        {
            if (isIllegal)
            {
            }
            else
            {
                return uri.GetHashCode();
            }

            return illegalUrl.GetHashCode();
        }

        public string GetPathOrAbsoluteUri()
        {
            if (uri.IsFile)
            {
            }
            else if (uri.IsAbsoluteUri)
            {
            }
            else
            {
                return uri.AbsoluteUri;
            }

            return uri.AbsolutePath;
        }
    }
}
