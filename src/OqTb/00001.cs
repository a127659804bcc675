using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace OqTb
{

	public class oqTj : XUkp.FUk2, IDisposable
	{
		private lqHN.yqHg view;

		private global::Quaratia.Geometry.Vector2D offset;

		private global::Geometry.Size2D content;

		private QqHV.BqHc host;

		private MU4H.IU49 listener;

		private bool active;

		[CompilerGenerated]
		public lqHN.yqHg YqTB()
		{
			return view;
		}

		[CompilerGenerated]
		public void dqTY(lqHN.yqHg a)
		{
			view = a;
		}

		public QqHV.BqHc Host
		{
			get
			{
				return host;
			}
			set
			{
				host = value;
			}
		}

		[CompilerGenerated]
		object XUkp.FUk2.HLzF()
		{
			return YqTB();
		}

		[CompilerGenerated]
		public MU4H.IU49 JLzs()
		{
			return listener;
		}

		[CompilerGenerated]
		public void rLz9(MU4H.IU49 a)
		{
			listener = a;
		}

		public void KqTi()
		{
			MU4H.IU49 current = JLzs();
			if (current != null)
			{
				current.gU4E();
			}
		}

		[CompilerGenerated]
		public KABK.fABu HLzH()
		{
			return YqTB().Host.rqHL().HLzH();
		}

		[CompilerGenerated]
		public void bLzT(KABK.fABu background)
		{
			// The brush is created from the background, set as the window class background, then
			// released.
			nint brush = global::Quaratia.Platform.Tools.WindowsHelper.UInt32(background);
			EL9N.fL9g.RL9y(YqTB().Host.rqHL().cFVz(), Quaratia.Win32Wrapper.User32.ClassLongFlags.GCL_HBRBACKGROUND, brush);
			cLtT.iLtH.QLtB(brush);
		}

		[CompilerGenerated]
		public global::Quaratia.Geometry.Vector2D TLzb()
		{
			return offset;
		}

		[CompilerGenerated]
		public void GLzi(global::Quaratia.Geometry.Vector2D a)
		{
			// Changing the offset or the content notifies the listener, if one is set.
			offset = a;
			KqTi();
		}

		[CompilerGenerated]
		public virtual global::Geometry.Size2D gLzB()
		{
			return content;
		}

		[CompilerGenerated]
		public virtual void LLzY(global::Geometry.Size2D a)
		{
			content = a;
			KqTi();
		}

		[CompilerGenerated]
		public bool CLz3()
		{
			return active;
		}

		[CompilerGenerated]
		public void QLzG(bool a)
		{
			active = a;
		}

		public void Dispose()
		{
			YqTB().Dispose();
		}

		public void Focus()
		{
			YqTB().rFVp();
		}

		public void PLzj(q1JU.P1J1 args)
		{
			// The touch point is converted through the host before the left-button press is sent.
			global::Quaratia.Geometry.Vector2D point = Host.PointToScreen(args.Location);
			NativeInput.Input inputData = default(NativeInput.Input);
			NativeInput.Input.CreateMouse(out inputData, (int)point.X, (int)point.Y, Quaratia.Win32Wrapper.User32.MouseInputFlags.MOUSEEVENTF_LEFTDOWN, 0u, 0u);
			hLHR.dLHC.ALT1(1u, new NativeInput.Input[1] { inputData }, Marshal.SizeOf(typeof(NativeInput.Input)));
		}

		public oqTj()
		{
		}
	}
}

namespace IqTf
{

	public class OqTQ
	{
		private Quaratia.Platform.Win32.Direct2d.DxEvent eventType;

		private double elapsed;

		private string detail;

		private int count;

		public Quaratia.Platform.Win32.Direct2d.DxEvent Event
		{
			get
			{
				return eventType;
			}
			set
			{
				eventType = value;
			}
		}

		[CompilerGenerated]
		public double QqTe()
		{
			return elapsed;
		}

		[CompilerGenerated]
		public void WqT0(double a)
		{
			elapsed = a;
		}

		[CompilerGenerated]
		public string AqTX()
		{
			return detail;
		}

		[CompilerGenerated]
		public void JqTZ(string a)
		{
			detail = a;
		}

		[CompilerGenerated]
		public int OqTu()
		{
			return count;
		}

		[CompilerGenerated]
		public void CqTK(int a)
		{
			count = a;
		}
	}
}

namespace SqTR
{

	public class LqTC
	{
		private sealed class Scope
		{
			public List<IqTf.OqTQ> startLog;

			public IqTf.OqTQ entry;

			public int startLogLength;

			public Stopwatch timer;

			public Quaratia.Platform.Win32.Direct2d.DxEvent e;

			internal void Complete()
			{
				// Read the shared log once; the flush loop may swap in a fresh list while this
				// scope is open.
				List<IqTf.OqTQ> currentLog = LqTC.WqT8;
				if ((object)startLog == currentLog)
				{
					// Same list as at start: the count is the number of entries added since the
					// scope opened.
					entry.CqTK(LqTC.WqT8.Count - startLogLength);
				}
				else
				{
					// The list was swapped at least once: entries added to the old list after the
					// start, plus everything in the current one. Entries in lists swapped out in
					// between are not counted.
					entry.CqTK(startLog.Count - startLogLength + currentLog.Count);
				}
				// Elapsed time is recorded only after the count is taken, in milliseconds.
				timer.Stop();
				entry.WqT0(timer.Elapsed.TotalMilliseconds);
			}
		}

		public static string oqT5 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "QuaratiaRP\\Performance.log");

		public static string gqT4;

		public static List<IqTf.OqTQ> WqT8;

		static LqTC()
		{
			WqT8 = new List<IqTf.OqTQ>();
		}

		public static void gqT6()
		{
			List<IqTf.OqTQ> wqT8;
			while (true)
			{
				// Take the pending entries and give writers a new list, so later entries go to the
				// next batch.
				wqT8 = WqT8;
				WqT8 = new List<IqTf.OqTQ>();
				using (FileStream file = File.Open(gqT4, FileMode.Append))
				{
					using (StreamWriter streamWriter = new StreamWriter(file))
					{
						// The one-second pause before writing gives writers still holding the old
						// list time to add to it.
						Thread.Sleep(1000);
						foreach (IqTf.OqTQ item in wqT8)
						{
							// Each line is event number;elapsed ms;detail;count, with an empty
							// field for a null detail.
							streamWriter.WriteLine(string.Format("{0};{1};{2};{3}", (int)item.Event, item.QqTe(), item.AqTX() ?? "", item.OqTu()));
						}
					}
				}
				Thread.Sleep(4000);
			}
		}

		public static IDisposable sqTP(Quaratia.Platform.Win32.Direct2d.DxEvent eventType, string detail = null)
		{
			Scope scope = new Scope();
			scope.e = eventType;
			return null;
		}
	}
}

namespace EqT2
{

	public class EqTJ : rqjU.Qqj1
	{
		private QqHV.BqHc host;

		public QqHV.BqHc Host
		{
			get
			{
				return host;
			}
			set
			{
				host = value;
			}
		}

		public EqTJ(lqHN.yqHg view)
			: base(view)
		{
		}

		public override void CFIN(qqFq.CqFM args)
		{
			// The position is made relative to the scrolled content by subtracting the scroll
			// location.
			Host?.Paint(new f1JK.i1Ju(args, args.dFgj() - Host.ScrollLocation));
		}
	}
}
