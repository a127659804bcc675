/*
 * Provides a static debug-logging class, an empty profiling class and several message classes
 * built on hIFM.HIFA. DebugLog fixes its debug flag once, when the type is first used, from two
 * directory-existence checks. Print, Assert and Fail test that flag and do nothing in either case.
 * Each message constructor calls dLvA.DLvO.MTTr first, and only TextMessage's string constructor
 * stores its argument.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace DebugTools
{
    public abstract class DebugLog
    {
        /// <summary>
        /// Backs ServerPort and stays 0 until it is set; nothing in these classes reads it.
        /// </summary>
        private static int serverPort;

        /// <summary>
        /// Runs once, before the class is first used. Debug mode is true only when the first
        /// directory exists and the second does not.
        /// </summary>
        static DebugLog()
        {
            dLvA.DLvO.MTTr();
            isDebugMode = Directory.Exists(lLQ0.ELQe.ULf1(260090))
                && !Directory.Exists(lLQ0.ELQe.ULf1(260120));
        }

        public static int ServerPort
        {
            get => serverPort;
            set => serverPort = value;
        }

        public static void Print(object format)
        {
            if (IsDebugMode)
            {
            }
        }

        public static void Print(object format, params object[] args)
        {
            if (IsDebugMode)
            {
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (IsDebugMode)
            {
            }
        }

        public static void Fail(object message)
        {
            if (IsDebugMode)
            {
            }
        }

        /// <summary>
        /// Only the static constructor assigns it, so it cannot change while the process runs.
        /// </summary>
        private static readonly bool isDebugMode;

        public static bool IsDebugMode => isDebugMode;
    }
}

namespace Profiling
{
    public abstract partial class Profiler
    {
        public static void CreateReport()
        {
        }

        /// <summary>
        /// Returns null. A using statement skips Dispose on null, so callers can wrap code in it
        /// without a null check.
        /// </summary>
        public static IDisposable Measure(object name, params object[] args)
        {
            return null;
        }

        public static void Reset()
        {
        }
    }
}

namespace TextMessages
{
    internal class TextMessage : hIFM.HIFA
    {
        public TextMessage()
        {
            dLvA.DLvO.MTTr();
        }

        public TextMessage(string text)
        {
            dLvA.DLvO.MTTr();
            // pIFE comes from the base class. The parameterless constructor leaves it at its
            // inherited default.
            pIFE = text;
        }
    }
}

namespace BasicMessages
{
    public class BasicMessage : hIFM.HIFA
    {
        public BasicMessage()
        {
            dLvA.DLvO.MTTr();
        }
    }
}

namespace PlainMessages
{
    public class PlainMessage : hIFM.HIFA
    {
        public PlainMessage()
        {
            dLvA.DLvO.MTTr();
        }
    }
}

namespace OptionsMessages
{
    public class OptionsMessage : hIFM.HIFA
    {
        public OptionsMessage(Quaratia.Core.GenericUriParserOptions options)
        {
            dLvA.DLvO.MTTr();
        }
    }
}

namespace SimpleMessages
{
    public class SimpleMessage : hIFM.HIFA
    {
        public SimpleMessage()
        {
            dLvA.DLvO.MTTr();
        }
    }
}

namespace EmptyMessages
{
    public class EmptyMessage : hIFM.HIFA
    {
        public EmptyMessage()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
