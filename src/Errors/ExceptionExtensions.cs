/*
 * Builds multi-line text reports of exceptions. The outer exception's message, type, source and
 * stack trace come first, followed by a marked section for each exception in its InnerException
 * chain. An AggregateException instead gets one section per entry in InnerExceptions, each
 * formatted recursively. Two small helpers wrap an exception in a new one and throw when a value
 * is null.
 */
using System;
using System.Text;

namespace Errors
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The name Quaratia.Diagnostics.Logger calls ToDetailedString by.
        /// </summary>
        public static string Describe(object a)
        {
            return a.ToDetailedString();
        }

        /// <summary>
        /// The argument must be an Exception: null or any other object fails in AppendDetails, when
        /// the casts there run.
        /// </summary>
        public static string ToDetailedString(this object a)
        {
            // Aggregates hold a list of inner exceptions rather than a single chain, so they take
            // the separate path.
            if (a is AggregateException aggregate)
            {
                return aggregate.FormatAggregate();
            }
            var build = new StringBuilder();
            build.AppendDetails(a);

            var ex = ((Exception)a).InnerException;
            // i is the depth within the chain, starting at 0 for the first inner exception; it
            // numbers the opening and closing markers so each pair can be matched.
            var i = 0;
            while (ex != null)
            {
                build.AppendLine();
                build.AppendLine(wxDc.FxDB.bJku(251082) + i + wxDc.FxDB.bJku(251150));
                build.AppendDetails(ex);
                build.AppendLine(wxDc.FxDB.bJku(251176) + i + wxDc.FxDB.bJku(251150));
                // Any exception thrown while formatting this inner exception is swallowed, so the
                // rest of the report is still produced.
                try
                {
                    var str = ex.ToString();
                    // When the ToString text contains this two-line pattern, the full text is left
                    // out; otherwise it is appended in its own marked section.
                    if (str.Contains(wxDc.FxDB.bJku(251244) + Environment.NewLine + wxDc.FxDB.bJku(251260)))
                    {
                    }
                    else
                    {
                        build.AppendLine();
                        build.AppendLine(wxDc.FxDB.bJku(251280) + i + wxDc.FxDB.bJku(251150));
                        build.AppendLine(str);
                        build.AppendLine();
                        build.AppendLine(((Exception)a).StackTrace);
                        build.AppendLine(wxDc.FxDB.bJku(251362) + i + wxDc.FxDB.bJku(251150));
                    }
                }
                catch (Exception)
                {
                }
                i++;
                // For example, A with inner B, whose inner is C, yields sections 0 (B) and 1 (C),
                // and the loop ends when C's InnerException is null.
                ex = ex.InnerException;
            }
            return build.ToString();
        }

        private static string FormatAggregate(this object aggException)
        {
            var build = new StringBuilder();
            build.AppendDetails(aggException);
            var i = 0;
            // Recursing through ToDetailedString means nested aggregates and each entry's own
            // inner chain are included too.
            foreach (var ex in ((AggregateException)aggException).InnerExceptions)
            {
                build.AppendLine();
                build.AppendLine(wxDc.FxDB.bJku(251444) + i + wxDc.FxDB.bJku(251150));
                build.Append(ex.ToDetailedString());//递归内部所有
                build.AppendLine(wxDc.FxDB.bJku(251534) + i + wxDc.FxDB.bJku(251150));
                i++;
            }
            return build.ToString();
        }

        /// <summary>
        /// a is the StringBuilder and b is the exception; the stack trace goes after a blank line.
        /// </summary>
        private static void AppendDetails(this object a, object b)
        {
            ((StringBuilder)a).AppendLine(wxDc.FxDB.bJku(105128) + ((Exception)b).Message);
            ((StringBuilder)a).AppendLine(wxDc.FxDB.bJku(251624) + ((Exception)b).GetType());
            ((StringBuilder)a).AppendLine(wxDc.FxDB.bJku(251640) + ((Exception)b).Source);
            ((StringBuilder)a).AppendLine();
            ((StringBuilder)a).AppendLine(((Exception)b).StackTrace);
        }

        public static Exception Wrap(this object a, object b)
        {
            // a becomes the inner exception, and the message is whatever UVR.EV6.dTiZ returns for
            // b.
            return new Exception(UVR.EV6.dTiZ(b, null), (Exception)a);
        }

        public static void EnsureNotNull(object a, object b)
        {
            if (a == null)
            {
                // b is cast to string and used as the start of the message.
                throw new NullReferenceException((string)b + wxDc.FxDB.bJku(251660));
            }
        }
    }
}
