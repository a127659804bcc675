/*
 * Describes a mouse cursor as a platform cursor type plus an optional custom name, and offers a
 * fixed set of shared instances. The static fields are built once, when the type is first
 * initialized, and each property or method returns its own field, so repeated calls give the same
 * object. Callers can also build their own cursors through the public constructors. ToString shows
 * the custom name when one is set, and otherwise the type's enum name.
 */
using Quaratia.Platform.Controls;
using lLQ0;

namespace BMwZ
{
	public class mMwX
	{
		private static readonly mMwX defaultCursor = new mMwX(AxCursorType.Default);
		private static readonly mMwX arrowCursor = new mMwX(AxCursorType.Arrow);
		private static readonly mMwX crossCursor = new mMwX(AxCursorType.Cross);
		private static readonly mMwX waitCursor = new mMwX(AxCursorType.WaitCursor);
		private static readonly mMwX iBeamCursor = new mMwX(AxCursorType.IBeam);
		private static readonly mMwX handCursor = new mMwX(AxCursorType.Hand);
		private static readonly mMwX sizeNwseCursor = new mMwX(AxCursorType.SizeNWSE);
		private static readonly mMwX sizeNsCursor = new mMwX(AxCursorType.SizeNS);
		private static readonly mMwX sizeNeswCursor = new mMwX(AxCursorType.SizeNESW);
		private static readonly mMwX sizeWeCursor = new mMwX(AxCursorType.SizeWE);
		private static readonly mMwX sizeAllCursor = new mMwX(AxCursorType.SizeAll);
		/// <summary>
		/// These entries keep a built-in type and also carry a custom name. ToString shows the name
		/// rather than the type.
		/// </summary>
		private static readonly mMwX hSplitCursor = new mMwX(AxCursorType.HSplit, ELQe.ULf1(532638));
		private static readonly mMwX vSplitCursor = new mMwX(AxCursorType.VSplit, ELQe.ULf1(532718));
		private static readonly mMwX openHandCursor = new mMwX(AxCursorType.OpenHand);
		private static readonly mMwX addCursor = new mMwX(AxCursorType.Add, ELQe.ULf1(532798));
		private static readonly mMwX removeCursor = new mMwX(AxCursorType.Remove, ELQe.ULf1(532872));
		/// <summary>
		/// From here on, the entries use the string-only constructor, so their type is
		/// AxCursorType.Custom and only the name tells them apart.
		/// </summary>
		private static readonly mMwX lockCursor = new mMwX(ELQe.ULf1(532952));
		private static readonly mMwX sliceCursor = new mMwX(ELQe.ULf1(533028));
		private static readonly mMwX firstCustomCursor = new mMwX(ELQe.ULf1(533106));
		private static readonly mMwX secondCustomCursor = new mMwX(ELQe.ULf1(533202));
		private static readonly mMwX rotateCursor = new mMwX(ELQe.ULf1(533298));
		private static readonly mMwX thirdCustomCursor = new mMwX(ELQe.ULf1(533378));

		/// <summary>
		/// Both fields are set only in the constructors and never change afterwards. customName
		/// stays null for cursors built from a type alone.
		/// </summary>
		private readonly AxCursorType cursorType;
		private readonly string customName;

		public static mMwX Default
		{
			get
			{
				return defaultCursor;
			}
		}

		public static mMwX cMwu()
		{
			return arrowCursor;
		}

		public static mMwX bMwl()
		{
			return crossCursor;
		}

		public static mMwX eMwk()
		{
			return waitCursor;
		}

		public static mMwX LMwD()
		{
			return iBeamCursor;
		}

		public static mMwX wMwR()
		{
			return handCursor;
		}

		public static mMwX bMwP()
		{
			return sizeNwseCursor;
		}

		public static mMwX TMw4()
		{
			return sizeNsCursor;
		}

		public static mMwX fMwJ()
		{
			return sizeNeswCursor;
		}

		public static mMwX CMwp()
		{
			return sizeWeCursor;
		}

		public static mMwX BMtx()
		{
			return sizeAllCursor;
		}

		public static mMwX tMtg()
		{
			return hSplitCursor;
		}

		public static mMwX JMtc()
		{
			return vSplitCursor;
		}

		public static mMwX qMtI()
		{
			return openHandCursor;
		}

		public static mMwX Add
		{
			get
			{
				return addCursor;
			}
		}

		public static mMwX Remove
		{
			get
			{
				return removeCursor;
			}
		}

		public static mMwX Lock
		{
			get
			{
				return lockCursor;
			}
		}

		public static mMwX Slice
		{
			get
			{
				return sliceCursor;
			}
		}

		public static mMwX gMtM()
		{
			return firstCustomCursor;
		}

		public static mMwX KMtL()
		{
			return secondCustomCursor;
		}

		public static mMwX Rotate
		{
			get
			{
				return rotateCursor;
			}
		}

		public static mMwX zMt9()
		{
			return thirdCustomCursor;
		}

		/// <summary>
		/// This constructor is private, so a cursor with a type but no name can only be one of the
		/// shared static instances.
		/// </summary>
		private mMwX(AxCursorType type)
		{
			cursorType = type;
		}

		/// <summary>
		/// Chains to the private constructor with AxCursorType.Custom and then stores the name.
		/// </summary>
		public mMwX(string customCursor)
			: this(AxCursorType.Custom)
		{
			customName = customCursor;
		}

		/// <summary>
		/// Keeps the given base type instead of Custom, so lMtT still reports it while MMtb returns
		/// the name.
		/// </summary>
		public mMwX(AxCursorType baseCursor, string customCursor)
			: this(baseCursor)
		{
			customName = customCursor;
		}
		public AxCursorType lMtT()
		{
			return cursorType;
		}

		public string MMtb()
		{
			return customName;
		}

		/// <summary>
		/// Falls back to the enum name when MMtb returns null. For example, arrowCursor yields the
		/// class name, then the ELQe.ULf1(34912) string, then "Arrow".
		/// </summary>
		public override string ToString()
		{
			return GetType().Name + ELQe.ULf1(34912) + (MMtb() ?? lMtT().ToString());
		}
	}
}
