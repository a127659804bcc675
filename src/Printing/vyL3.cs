/*
 * Gathers print options and a few helper types: a print configuration owns one scaling setting
 * plus separate page and master selections, each selection starts in print-all mode with an empty
 * id list, a shared object carries a title, notes and a static Guid-keyed cache, and ruler-guide
 * extensions hand a per-guide predicate or projection to the eVaz.mVap helpers. The option types
 * hold plain values and check nothing.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;


namespace Printing
{
	using Printing.Scaling;
	using Printing.Selection;

	/// <summary>
	/// Both constructors create new scaling and selection instances, so the three properties are
	/// non-null once construction ends, and the private setters stop outside code from swapping
	/// them out.
	/// </summary>
	public class PrintConfiguration : l1FS.R1FZ
	{
		private PrintScaling scalingConfig;

		private PrintSelection pagesConfig;

		/// <summary>
		/// Masters get their own selection instance, so choosing specific pages leaves the master
		/// choice at print-all.
		/// </summary>
		private PrintSelection mastersConfig;


        public PrintConfiguration(uODH.DOD9 parent)
			: base(parent)
		{
			dLvA.DLvO.MTTr();
			scalingConfig = new PrintScaling();
			pagesConfig = new PrintSelection();
			mastersConfig = new PrintSelection();
		}

		public PrintConfiguration(Guid viewGuid, Guid serverGuid)
			: base(viewGuid, serverGuid)
		{
			dLvA.DLvO.MTTr();
			scalingConfig = new PrintScaling();
			pagesConfig = new PrintSelection();
			mastersConfig = new PrintSelection();
		}

		public override string TypeName => lLQ0.ELQe.ULf1(28480);

		public PrintScaling PrintScalingConfig
		{
			get
			{
				return scalingConfig;
			}
			private set
			{
				scalingConfig = value;
			}
		}

		public PrintSelection PrintPagesConfig
		{
			get
			{
				return pagesConfig;
			}
			private set
			{
				pagesConfig = value;
			}
		}

		public PrintSelection PrintMastersConfig
		{
			get
			{
				return mastersConfig;
			}
			private set
			{
				mastersConfig = value;
			}
		}
	}
}
namespace Printing.Selection
{
	/// <summary>
	/// The code does not link PrintAll and the id list, so ids may be set while PrintAll is still
	/// true.
	/// </summary>
	public class PrintSelection
	{
		private bool printAll;

		private readonly List<Guid> idsToPrint;

		public PrintSelection()
		{
			dLvA.DLvO.MTTr();
			idsToPrint = new List<Guid>();
			PrintAll = true;
		}

		public bool PrintAll
		{
			get
			{
				return printAll;
			}
			set
			{
				printAll = value;
			}
		}

		/// <summary>
		/// Returns the live list itself, so a caller holding this sequence sees later SetIdsToPrint
		/// changes.
		/// </summary>
		public IEnumerable<Guid> IdsToPrint => idsToPrint;

		/// <summary>
		/// A null argument throws from AddRange after Clear has run, which leaves the list empty.
		/// </summary>
		public void SetIdsToPrint(IEnumerable<Guid> pageIds)
		{
			idsToPrint.Clear();
			idsToPrint.AddRange(pageIds);
		}
	}
}
namespace Printing.Scaling
{
	/// <summary>
	/// Nothing here checks Scale, so with no setter calls it is 0, both flags are false and Type
	/// holds its enum default.
	/// </summary>
	public class PrintScaling
	{
		private ScaleType type;

		private int scale;

		private bool scaleDownOnly;

		private bool fitPrinter;

		public ScaleType Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public int Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
			}
		}

		public bool ScaleDownOnly
		{
			get
			{
				return scaleDownOnly;
			}
			set
			{
				scaleDownOnly = value;
			}
		}

		public bool FitPrinter
		{
			get
			{
				return fitPrinter;
			}
			set
			{
				fitPrinter = value;
			}
		}
	}
}
namespace SharedObjects
{
	using cOam;
	using Jymw;

	public class SharedObject : GOad
	{
		public long PrimaryValue;

		public long SecondaryValue;

		private string title;

		private string notes;

		/// <summary>
		/// The static constructor creates this single dictionary, which every instance shares.
		/// </summary>
		private static readonly Dictionary<Guid, SharedObject> Cache;

		static SharedObject()
		{
			dLvA.DLvO.MTTr();
			Cache = new Dictionary<Guid, SharedObject>();
		}

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}

		public SharedObject(Guid viewGuid, Guid serverGuid)
			: base(viewGuid, serverGuid)
		{
			dLvA.DLvO.MTTr();
		}

		public string Notes
		{
			get
			{
				return notes;
			}
			set
			{
				notes = value;
			}
		}

		public override string TypeName => lLQ0.ELQe.ULf1(309328);

		/// <summary>
		/// Null input and text that does not parse as a Guid both give null, so "abc" returns null,
		/// while well-formed text goes on to FindById.
		/// </summary>
		public static SharedObject FromId(object idObj, IymE project = null)
		{
			if (idObj == null)
			{
				return null;
			}
			if (!Guid.TryParse((string)idObj, out Guid id))
			{
				return null;
			}
			return FindById(id, project);
		}

		public static SharedObject FindById(Guid id, IymE project = null)
		{
			return null;
		}

		public static void ClearCache()
		{
			Cache.Clear();
		}

		public static void RemoveFromCache(Guid id)
		{
			// A Guid that is not in the cache leaves it unchanged and does not throw.
			Cache.Remove(id);
		}
	}
}
namespace Guides
{
	using COnD;
	using iOnT;
	using LVaf;
	using MelsaVan.Project.PageGuides;

	public static partial class GuideExtensions
	{
		public static IEnumerable<RulerGuide> ForView(this IEnumerable<RulerGuide> guides, object viewSetObj, object viewObj)
		{
			// An argument of any other type fails this cast with InvalidCastException.
			AdaptiveViewSet viewSet = (AdaptiveViewSet)viewSetObj;
			eOn7 view = (eOn7)viewObj;
			return eVaz.mVap.CVkx<RulerGuide>(guides, new gVah<RulerGuide, bool>((RulerGuide guide) => guide.IsInScope(viewSet, view)));
		}

		public static IEnumerable<RulerGuide> ByOrientation(this IEnumerable<RulerGuide> guides, bool vertical)
		{
			// Passing false chooses the horizontal test and passing true the vertical one.
			if (!vertical)
			{
				return eVaz.mVap.CVkx<RulerGuide>(guides, new gVah<RulerGuide, bool>((RulerGuide guide) => global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(guide.Orientation)));
			}
			return eVaz.mVap.CVkx<RulerGuide>(guides, new gVah<RulerGuide, bool>((RulerGuide guide) => global::Quaratia.Platform.PlatformEnumExtensions.Vertical(guide.Orientation)));
		}

		public static IEnumerable<RulerGuide> Regular(this IEnumerable<RulerGuide> guides)
		{
			// Keeps only guides whose AllowedOnHtmlPages is false.
			return eVaz.mVap.CVkx<RulerGuide>(guides, new gVah<RulerGuide, bool>((RulerGuide guide) => !guide.AllowedOnHtmlPages));
		}

		public static IEnumerable<RulerGuide> Adaptive(this IEnumerable<RulerGuide> guides)
		{
			return eVaz.mVap.CVkx<RulerGuide>(guides, new gVah<RulerGuide, bool>((RulerGuide guide) => guide.IsAdaptive));
		}

		public static IEnumerable<RulerGuide> Print(this IEnumerable<RulerGuide> guides)
		{
			return eVaz.mVap.CVkx<RulerGuide>(guides, new gVah<RulerGuide, bool>((RulerGuide guide) => guide.IsPrint));
		}

		public static IEnumerable<int> Values(this IEnumerable<RulerGuide> guides, int offset = 0)
		{
			// Each result is Value minus offset, so a guide at 120 with offset 20 gives 100, and
			// the default offset of 0 returns raw values.
			return eVaz.mVap.Select<RulerGuide, int>(guides, new gVah<RulerGuide, int>((RulerGuide guide) => guide.Value - offset));
		}
	}
}
