/*
 * Declares a debug log whose on/off switch is fixed once at type load from two directory checks, a
 * profiler with a per-category timing record, and several element classes sharing one base type.
 * Every type here keeps a static instance field, read through IsInstanceNull and GetInstance. The
 * debug log's static constructor, the timing record constructor and each element constructor begin
 * with the same call to Lraj.eraw.uYtZJ6 before anything else.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
namespace DebugSupport
{
	public abstract class DebugLog
	{
		private static int level;
		private static readonly bool enabled;
		private static DebugLog instance;
		/// <summary>
		/// Runs once before DebugLog is first used, and the result is stored in a readonly field,
		/// so creating or removing either directory later has no effect until the process restarts.
		/// </summary>
		static DebugLog()
		{
			Lraj.eraw.uYtZJ6();
			// Logging ends up on only when the first directory exists and the second does not; if
			// the first is missing, the second is never checked.
			if (Directory.Exists(fraD.xraI.qESJ(253260)))
			{
				enabled = !Directory.Exists(fraD.xraI.qESJ(253290));
			}
			else
			{
				enabled = false;
			}
		}
		/// <summary>
		/// Level is one static value shared by every caller, with no range check.
		/// </summary>
		public static int Level
		{
			get
			{
				return level;
			}
			set
			{
				level = value;
			}
		}
		public static void Print(object format)
		{
			_ = Enabled;
		}
		public static void Print(object format, params object[] args)
		{
			_ = Enabled;
		}
		public static bool Enabled
		{
			get
			{
				return enabled;
			}
		}
		public static void Assert(bool condition, object message)
		{
			_ = Enabled;
		}
		public static void Fail(object message)
		{
			_ = Enabled;
		}
		/// <summary>
		/// Reports whether the static instance field is null; GetInstance returns that same field,
		/// so callers can test here first.
		/// </summary>
		internal static bool IsInstanceNull()
		{
			return instance == null;
		}
		internal static DebugLog GetInstance()
		{
			return instance;
		}
	}
}
namespace Profiling
{
	public abstract partial class Profiler
	{
		private class TimingStats
		{
			private double total;
			private int count;
			internal static TimingStats instance;
			public double Total
			{
				get
				{
					return total;
				}
				set
				{
					total = value;
				}
			}
			public int Count
			{
				get
				{
					return count;
				}
				set
				{
					count = value;
				}
			}
			/// <summary>
			/// Total is a double, so this is floating-point division and never throws: Total 12.0
			/// with Count 4 gives 3.0, while Count 0 gives NaN for Total 0 and infinity otherwise.
			/// </summary>
			public double Average => Total / Count;
			public TimingStats()
			{
				Lraj.eraw.uYtZJ6();
			}
			internal static bool IsInstanceNull()
			{
				return instance == null;
			}
			internal static TimingStats GetInstance()
			{
				return instance;
			}
		}
		private static bool enabled;
		private static Stopwatch stopwatch;
		private static Dictionary<string, TimingStats> entries;
		internal static Profiler instance;
		public static void Begin()
		{
		}
		public static IDisposable TimeFormatted(object format, params object[] args)
		{
			return null;
		}
		public static IDisposable Time(string category = "", params object[] p)
		{
			return null;
		}
		public static void Report()
		{
		}
		internal static bool IsInstanceNull()
		{
			return instance == null;
		}
		internal static Profiler GetInstance()
		{
			return instance;
		}
	}
}
namespace NamedElements
{
	internal class NamedElement : dXz.jXl
	{
		internal static NamedElement instance;
		public NamedElement()
		{
			Lraj.eraw.uYtZJ6();
		}
		public NamedElement(string a)
		{
			Lraj.eraw.uYtZJ6();
			// Stores the argument in the field inherited from the base type; the parameterless
			// constructor leaves that field as the base sets it.
			o29Z = a;
		}
		internal static bool IsInstanceNull()
		{
			return instance == null;
		}
		internal static NamedElement GetInstance()
		{
			return instance;
		}
	}
}
namespace BasicElements
{
	public class BasicElement : dXz.jXl
	{
		internal static BasicElement instance;
		public BasicElement()
		{
			Lraj.eraw.uYtZJ6();
		}
		internal static bool IsInstanceNull()
		{
			return instance == null;
		}
		internal static BasicElement GetInstance()
		{
			return instance;
		}
	}
}
namespace PlainElements
{
	public class PlainElement : dXz.jXl
	{
		internal static PlainElement instance;
		public PlainElement()
		{
			Lraj.eraw.uYtZJ6();
		}
		internal static bool IsInstanceNull()
		{
			return instance == null;
		}
		internal static PlainElement GetInstance()
		{
			return instance;
		}
	}
}
namespace OptionElements
{
	public class OptionElement : dXz.jXl
	{
		internal static OptionElement instance;
		public OptionElement(Quaratia.Core.GenericUriParserOptions a)
		{
			Lraj.eraw.uYtZJ6();
		}
		internal static bool IsInstanceNull()
		{
			return instance == null;
		}
		internal static OptionElement GetInstance()
		{
			return instance;
		}
	}
}
namespace SimpleElements
{
	public class SimpleElement : dXz.jXl
	{
		internal static SimpleElement instance;
		public SimpleElement()
		{
			Lraj.eraw.uYtZJ6();
		}
		internal static bool IsInstanceNull()
		{
			return instance == null;
		}
		internal static SimpleElement GetInstance()
		{
			return instance;
		}
	}
}
namespace DefaultElements
{
	public class DefaultElement : dXz.jXl
	{
		/// <summary>
		/// Unlike the other element types, this instance field is private, so outside the class it
		/// is reached only through GetInstance.
		/// </summary>
		private static DefaultElement instance;
		public DefaultElement()
		{
			Lraj.eraw.uYtZJ6();
		}
		internal static bool IsInstanceNull()
		{
			return instance == null;
		}
		internal static DefaultElement GetInstance()
		{
			return instance;
		}
	}
}
