/*
 * Builds a multi-section text report of an exception and its causes, and offers small helpers for
 * wrapping and null checks. ToDetailedString sends aggregate exceptions to AggregateToString,
 * which runs ToDetailedString again on each inner exception, so nested aggregates unfold
 * recursively. Other exceptions have their InnerException chain walked. AppendException writes the
 * message, type, source and stack trace that each section starts with.
 */
using Logging;
using lLQ0;
using System;
using System.Text;

namespace nIy6
{
  public static class ExceptionExtensions
  {
    public static string ToDetailedString(this object obj)
    {
      if (obj is AggregateException b)
      {
        return AggregateToString(b);
      }

      StringBuilder c = new StringBuilder();
      AppendException(c, obj);
      var exception = ((Exception)obj).InnerException;
      // Numbers each inner-exception block from 0 outward, so an exception with two nested causes
      // yields blocks 0 and 1.
      int count = 0;
      while (exception is not null)
      {
        c.AppendLine();
        c.AppendLine($"{ELQe.ULf1(257352)}{count}{ELQe.ULf1(257420)}");
        AppendException(c, exception);
        c.AppendLine($"{ELQe.ULf1(257446)}{count}{ELQe.ULf1(257420)}");
        // A failure while formatting one cause is swallowed, so the rest of the chain is still
        // reported.
        try
        {
          string str = exception.ToString();

          // The full ToString text is added only when it lacks this marker sequence.
          if (!str.Contains($"{ELQe.ULf1(257514)}{Environment.NewLine}{ELQe.ULf1(257530)}"))
          {
            c.AppendLine();
            c.AppendLine($"{ELQe.ULf1(257550)}{count}{ELQe.ULf1(257420)}");
            c.AppendLine(str);
            c.AppendLine();
            c.AppendLine(((Exception)obj).StackTrace);
            c.AppendLine($"{ELQe.ULf1(257632)}{count}{ELQe.ULf1(257420)}");
          }
        }
        catch (Exception) { }

        count++;
        exception = exception.InnerException;
      }

      return c.ToString();
    }

    private static string AggregateToString(this object obj)
    {
      var sb = new StringBuilder();
      AppendException(sb, obj);

      int count = 0;
      foreach (var ex in ((AggregateException)obj).InnerExceptions)
      {
        sb.AppendLine();
        sb.AppendLine($"{ELQe.ULf1(257714)}{count}{ELQe.ULf1(257420)}");
        // An inner AggregateException leads back into AggregateToString from here.
        sb.Append(ex.ToDetailedString());
        sb.AppendLine($"{ELQe.ULf1(257804)}{count}{ELQe.ULf1(257420)}");
        count++;
      }

      return sb.ToString();
    }

    private static void AppendException(this object builder, object ex)
    {
      var asdf = (StringBuilder)builder;
      asdf.AppendLine($"{ELQe.ULf1(104202)}{((Exception)ex).Message}");
      asdf.AppendLine($"{ELQe.ULf1(257894)}{((Exception)ex).GetType()?.ToString()}");
      asdf.AppendLine($"{ELQe.ULf1(257910)}{((Exception)ex).Source}");
      asdf.AppendLine();
      asdf.AppendLine(((Exception)ex).StackTrace);
    }

    public static Exception Wrap(this object inner, object message)
    {
      return new Exception(global::Logging.Logger.HVzf(message, null), (Exception)inner);
    }

    public static void ThrowIfNull(object value, object name)
    {
      if (value == null)
      {
        // The message is the given name followed by a fixed suffix.
        throw new NullReferenceException(((string)name) + ELQe.ULf1(257930));
      }
    }
  }
}
