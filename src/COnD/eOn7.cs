/*
 * Models one adaptive view: a size, a name, an Id and a BaseViewId link to another view in the
 * same set. Size changes, including those made through Width and Height, notify weakly held change
 * handlers. Base links are resolved against AdaptiveViews, which are the view's own list if one
 * was given and otherwise its parent set's views. Children and pOet follow those links downward,
 * IOn6 follows them upward, and the load hook clears links that no longer resolve. Display text
 * comes from MOeb and ToString, and CompareTo orders views by width, then height, then name.
 */
using AIVB;
using Quaratia.Platform;
using cOam;
using cOvH;
using dLvA;
using eVaz;
using EVXj;
using iOnT;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using LVaf;
using nOvn;
using pIyO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using wORE;
namespace COnD
{
	[DebuggerDisplay("{ToString()}: {Id}")]
	public partial class eOn7 : RORG
	{
		/// <summary>
		/// When set through WOex, this list takes the place of the parent set's views as the source
		/// for AdaptiveViews.
		/// </summary>
		private List<eOn7> ownViews;

		private AdaptiveViewSet parentAdaptiveViewSet;

		private Guid id;

		private readonly SimpleWeakEvent changeHandlers;

		private string name;

		private Guid baseViewId;

		public static readonly Guid bOeu;

		public static readonly Guid eOev;

		public static readonly eOn7 fOen;

		public static readonly string iOel;

		public static readonly string BOeK;

		private Size2D size;

		public bool Auto => Id == eOev;

		public List<eOn7> aOnz()
		{
			return ownViews;
		}

		public void WOex(List<eOn7> value)
		{
			ownViews = value;
		}

		/// <summary>
		/// A non-null own list wins even when it is empty, and the parent set is then never
		/// consulted. With no own list and no parent, nothing is yielded.
		/// </summary>
		private IEnumerable<eOn7> AdaptiveViews
		{
			get
			{
				if (aOnz() != null)
				{
					using (IEnumerator<eOn7> enumerator = aOnz().GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							eOn7 current = enumerator.Current;
							yield return current;
						}
					}
					yield break;
				}
				if (ParentAdaptiveViewSet == null)
				{
					yield break;
				}
				using (IEnumerator<eOn7> enumerator2 = ParentAdaptiveViewSet.AdaptiveViews.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						eOn7 current2 = enumerator2.Current;
						yield return current2;
					}
				}
			}
		}

		public AdaptiveViewSet ParentAdaptiveViewSet
		{
			get
			{
				return parentAdaptiveViewSet;
			}
			set
			{
				parentAdaptiveViewSet = value;
			}
		}

		/// <summary>
		/// A new view gets a fresh Id and starts with its base link set to bOeu.
		/// </summary>
		public eOn7(GOad document, AdaptiveViewSet parentSet)
			: base(document)
		{
			DLvO.MTTr();
			changeHandlers = new SimpleWeakEvent();
			ParentAdaptiveViewSet = parentSet;
			Id = Guid.NewGuid();
			BaseViewId = bOeu;
		}

		/// <summary>
		/// Unlike the other constructor, this one passes viewId to the base class and leaves Id,
		/// the parent set and the base link untouched.
		/// </summary>
		public eOn7(GOad document, Guid viewId)
			: base(document, viewId)
		{
			DLvO.MTTr();
			changeHandlers = new SimpleWeakEvent();
		}

		public Guid Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public void iOeo(EventHandler handler)
		{
			changeHandlers.Add(handler, true);
		}

		public void bOeQ(EventHandler handler)
		{
			changeHandlers.Remove(handler);
		}

		public Size2D Size
		{
			get
			{
				return size;
			}
			// Handlers are raised on every assignment, even when the new size equals the old one.
			set
			{
				size = value;
				changeHandlers.Raise(this, EventArgs.Empty);
			}
		}

		public double Width
		{
			get
			{
				return Size.Width;
			}
			set
			{
				// Width is replaced by building a whole new Size that keeps the height, so each
				// Width set raises exactly one change event.
				eOn7 eOn = this;
				double width = value;
				Size2D size = Size;
				eOn.Size = new Size2D(width, size.Height);
			}
		}

		public string iOeA()
		{
			Size2D size = Size;
			return gOn8(size.Width);
		}

		public string aOeq() => StringExtensions.IfEmpty(Name, BOeK);

		public double Height
		{
			get
			{
				return Size.Height;
			}
			set
			{
				eOn7 eOn = this;
				Size2D size = Size;
				eOn.Size = new Size2D(size.Width, value);
			}
		}

		public string rOe9()
		{
			Size2D b = Size;
			return gOn8(b.Height);
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Default views are labelled with aOeq, which falls back to BOeK when Name is empty.
		/// Unnamed non-default views get only the two dimensions, and a zero dimension is shown as
		/// iOel through gOn8.
		/// </summary>
		public string MOeb()
		{
			if (!Default)
			{
				if (StringExtensions.IsNullOrEmpty(Name))
				{
					return iOeA() + ELQe.ULf1(415164) + rOe9();
				}
				return Name + ELQe.ULf1(21116) + iOeA() + ELQe.ULf1(415164) + rOe9() + ELQe.ULf1(21124);
			}
			return aOeq() + ELQe.ULf1(21116) + iOeA() + ELQe.ULf1(415164) + rOe9() + ELQe.ULf1(21124);
		}

		public Guid BaseViewId
		{
			get
			{
				return baseViewId;
			}
			set
			{
				baseViewId = value;
			}
		}

		/// <summary>
		/// Returns null when the link does not resolve, and IOn6 and AOn5 treat that as having no
		/// base.
		/// </summary>
		public eOn7 HOe3()
		{
			return nOv9.aOvi(AdaptiveViews, BaseViewId, false);
		}

		public void HOeG(eOn7 view)
		{
			BaseViewId = nOv9.jOvj(view);
		}

		public void yOnC()
		{
			BaseViewId = bOeu;
		}

		public bool bOnR(eOn7 view)
		{
			return view.BaseViewId == Id;
		}

		/// <summary>
		/// The loop body runs once, and recursion walks the chain. For C based on B based on A,
		/// C.IOn6(A.Id) fails on C's own link, resolves B, and then B's link matches A.Id.
		/// </summary>
		public bool IOn6(Guid viewId)
		{
			while (true)
			{
				if (BaseViewId == viewId)
				{
					return true;
				}
				eOn7 eOn = HOe3();
				if (eOn == null)
				{
					break;
				}
				return eOn.IOn6(viewId);
			}
			return false;
		}

		/// <summary>
		/// Views count as children when their BaseViewId equals this view's Id.
		/// </summary>
		public IEnumerable<eOn7> Children => mVap.CVkx<eOn7>(AdaptiveViews, new gVah<eOn7, bool>(bOnR));

		/// <summary>
		/// Yields descendants one level at a time, children before grandchildren, for as long as
		/// mVap.yV7Q accepts the current level.
		/// </summary>
		public IEnumerable<eOn7> pOet()
		{
			IEnumerable<eOn7> level = Children;
			while (mVap.yV7Q<eOn7>(level))
			{
				foreach (eOn7 view in level)
				{
					yield return view;
				}
				level = SelectChildren(level);
			}
		}

		private static IEnumerable<eOn7> SelectChildren(IEnumerable<eOn7> views)
		{
			return mVap.mVkR<eOn7, eOn7>(views, (eOn7 view) => view.Children, false);
		}

		public void Apply(lOvv preset)
		{
			Size = preset.Size;
			Name = preset.Name;
		}

		public override string TypeName => "AdaptiveView";

		public bool Default
		{
			get
			{
				return Id == bOeu;
			}
			set
			{
				Id = bOeu;
			}
		}

		/// <summary>
		/// The dangling-link check runs only when the view belongs to a set, and it runs before the
		/// base hook.
		/// </summary>
		protected override void yLCi()
		{
			if (ParentAdaptiveViewSet != null)
			{
				AOn5();
			}
			base.yLCi();
		}

		/// <summary>
		/// A loaded base link to a view its set does not hold is cleared, so the view falls back
		/// to the base view.
		/// </summary>
		private void AOn5()
		{
			if (BaseViewId != bOeu && HOe3() == null)
			{
				yOnC();
			}
		}

		public override string ToString()
		{
			if (Auto)
			{
				return Name;
			}
			// The dimension suffix is omitted when FORD() has one particular TypeName. The title
			// comes from aOeq for the default view and from Name otherwise, and it is prefixed
			// only when it is non-empty.
			string text = ((FORD() != null && FORD().TypeName == ELQe.ULf1(2338)) ? "" : (ELQe.ULf1(52480) + iOeA() + ELQe.ULf1(415164) + rOe9() + ELQe.ULf1(21124)));
			string title = (Default ? aOeq() : Name);
			return StringExtensions.IsNotNullOrEmpty(title) ? (title + ELQe.ULf1(3272) + text) : text;
		}

		/// <summary>
		/// Any comparison other than GreaterThanEqualTo maps to the maxWidth text.
		/// </summary>
		public static string wOn4(LogicalComparison comparison)
		{
			if (comparison != LogicalComparison.GreaterThanEqualTo)
			{
				return sIVi.UIVh("maxWidth");
			}
			return sIVi.UIVh("minWidth");
		}

		/// <summary>
		/// Zero is shown as iOel instead of "0". Other values use the invariant culture, so 1024.5
		/// gives "1024.5".
		/// </summary>
		public static string gOn8(double value)
		{
			if (value == 0.0)
			{
				return iOel;
			}
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Width decides first, so 800x600 sorts before 1024x300. Name is used only when both
		/// dimensions tie, and it is compared culture-sensitively. A non-eOn7 argument fails the
		/// cast.
		/// </summary>
		public override int CompareTo(object other)
		{
			eOn7 eOn = (eOn7)other;
			if (Width != eOn.Width)
			{
				return Width.CompareTo(eOn.Width);
			}
			if (Height != eOn.Height)
			{
				return Height.CompareTo(eOn.Height);
			}
			return string.Compare(Name, eOn.Name, StringComparison.CurrentCulture);
		}

		/// <summary>
		/// Besides an equal sort position, this also requires equal Name, Id, base link and parent
		/// set Id.
		/// </summary>
		public bool IOnJ(eOn7 other)
		{
			if (CompareTo(other) == 0 && Name == other.Name && Id == other.Id && BaseViewId == other.BaseViewId)
			{
				return ParentAdaptiveViewSet.Id == other.ParentAdaptiveViewSet.Id;
			}
			return false;
		}

		/// <summary>
		/// The Guids are assigned before fOen is built, because the instance constructor reads
		/// bOeu. fOen gets Id eOev, so its Auto is true.
		/// </summary>
		static eOn7()
		{
			DLvO.MTTr();
			bOeu = new Guid("00000000-0000-0000-0000-000000000000");
			eOev = new Guid("ccb723b7-cb86-43f3-847a-bce15b005e10");
			eOn7 eOn7 = new eOn7((GOad)null, (AdaptiveViewSet)null);
			eOn7.Id = eOev;
			eOn7.Name = sIVi.UIVh("auto");
			fOen = eOn7;
			BOeK = sIVi.UIVh("nameScreen");
			iOel = sIVi.UIVh("autoSize");
		}
	}
}
