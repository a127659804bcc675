/*
 * Builds multiline text reports of exceptions. Each exception becomes a block with its message,
 * type, source and stack trace, and its inner exceptions follow in delimited sections numbered by
 * depth. An AggregateException is expanded by recursing into each of its children. The class also
 * wraps an object in a new exception and throws when an argument is null.
 */
using System;
using System.Text;

namespace zXg
{
    public static class RXS
    {
        /// <summary>Generate a multiline descriptor, including the call stacks, of an exception and all its inner exceptions.</summary>
        public static string T2dI(this object self) {
            // An AggregateException takes its own path because it can hold several children rather
            // than a single InnerException chain.
            var aggregate = self as AggregateException;
            if (aggregate != null)
                return DescribeAggregate(aggregate);
            var o = new System.Text.StringBuilder();
            // AppendDescription casts self to Exception, so a non-exception argument throws
            // InvalidCastException here.
            AppendDescription(o, self);
            int x = 0;
            // Follows the InnerException chain until it reaches null; x numbers the depths from 0
            // for the first inner exception.
            for (var inner = ((System.Exception)self).InnerException; (object)inner != null; inner = inner.InnerException) {
                o.AppendLine();
                o.AppendLine("---------- [Exception Inner @ depth "+x.ToString()+"] ----------");
                AppendDescription(o, inner);
                o.AppendLine("----------[/Exception Inner @ depth "+x.ToString()+"] ----------");
                try {
                    string rt = inner.ToString();
                    // The inner exception's ToString text is added as a second block only when it
                    // doesn't mention AggregateException. Any exception from ToString is
                    // swallowed, so the report is still returned.
                    if (!rt.Contains("AggregateException"))
                    {
                        o.AppendLine();
                        o.AppendLine("---------- [Exception Inner @ depth "+x.ToString()+"] ----------");
                        o.AppendLine(rt);
                        o.AppendLine();
                        o.AppendLine(((System.Exception)self).StackTrace);
                        o.AppendLine("----------[/Exception Inner @ depth "+x.ToString()+"] ----------");
                    }
                } catch (Exception) {
                }

                x++;
            }
            return o.ToString();
        }

        private static string DescribeAggregate(this object self) {
            var sb = new System.Text.StringBuilder();
            AppendDescription(sb, self);
            int i = 0;
            foreach (var x in ((AggregateException)self).InnerExceptions) {
                sb.AppendLine();
                sb.AppendLine("---------- [AggregateException Inner @ depth "+i.ToString()+"] ----------");
                // Each child goes back through T2dI, so nested aggregates and inner chains are
                // expanded recursively.
                sb.Append(T2dI(x));
                sb.AppendLine("----------[/AggregateException Inner @ depth "+i.ToString()+"] ----------");
                i++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// self is the StringBuilder being filled and ex is the exception; both are cast.
        /// </summary>
        private static void AppendDescription(this object self, object ex) {
            ((StringBuilder)self).AppendLine("----------- [Exception] ----------" + ((System.Exception)ex).Message);
            ((StringBuilder)self).AppendLine("Type: " + ((System.Exception)ex).GetType());
            ((StringBuilder)self).AppendLine("Source: " + ((System.Exception)ex).Source);
            ((StringBuilder)self).AppendLine();
            ((StringBuilder)self).AppendLine(((System.Exception)ex).StackTrace);
        }

        /// <summary>
        /// self becomes the inner exception of a new Exception whose message comes from
        /// Rf4.Logger.FormatStackTrace.
        /// </summary>
        public static Exception b2d1(this object self, object description) => new Exception(Rf4.Logger.FormatStackTrace(description, null), (Exception)self);

        /// <summary>
        /// For name "config" and a null obj, the message reads "config is null".
        /// </summary>
        public static void o2du(object obj, object name) {
            if (obj == null)
                throw new NullReferenceException((string)name + " is null");
        }
    }
}
