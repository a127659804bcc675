/*
 * Defines f9C subclass f9F, which keeps one QLZ object in the adaptiveView field and reads
 * persisted data for its package id from a stream. LoadObjectData pulls a PersistMap through
 * LoadFromPackage, hands it to base.tgR2 and stores the result with bgRE before the base load
 * runs. The static readers open a stream from a document package or a BF6H source, deserialize it,
 * dispose it and return null when no stream exists. WFsl and AFs9 consult the stored view when one
 * is set and then defer to the base class.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using B7o;
using BrbP;
using E92;
using ElI;
using gD8;
using Lraj;
using mjn;
using QLa;
using Qfp;
using Tjk;
using UfB;

namespace K95
{
	public class f9F : f9C
	{
		public f9F(Guid a, Guid b) : base(a, b)
		{
			eraw.uYtZJ6();
		}

		public f9F(mryS.bryn a, Tz6.xzH b) : base(a, b)
		{
			eraw.uYtZJ6();
		}

		public override string TypeName
		{
			get
			{
				return fraD.xraI.qESJ(13500);
			}
		}

		[SpecialName]
		public QLZ egRI()
		{
			return this.adaptiveView;
		}

		[SpecialName]
		public void bgRE(QLZ a)
		{
			this.adaptiveView = a;
		}

		private static PersistMap LoadFromSharedData(object a, Guid b)
		{
			// The stream is disposed in the finally block even if Load throws, and a missing
			// stream yields null.
			Stream stream = CaptureExtensionClass.ExtractProjectFileInMemory(((eDa)a).DocPackage, b, Guid.Empty, fraD.xraI.qESJ(41770));
			PersistMap result;
			try
			{
				PersistMap xl;
				if (stream != null)
				{
					xl = (PersistMap)vlv.Wlh.Load(stream, 96.0, false);
				}
				else
				{
					xl = null;
				}
				result = xl;
			}
			finally
			{
				stream?.Dispose();
			}
			return result;
		}

		private static PersistMap LoadFromPackage(object a, Guid b)
		{
			Stream stream = ((BfM)a).BF6H(RjA.FYw5(b, Guid.Empty, fraD.xraI.qESJ(41770)));
			PersistMap result;
			try
			{
				PersistMap xl;
				if (stream != null)
				{
					xl = (PersistMap)vlv.Wlh.Load(stream, 96.0, false);
				}
				else
				{
					xl = null;
				}
				result = xl;
			}
			finally
			{
				stream?.Dispose();
			}
			return result;
		}

		public override void LoadObjectData()
		{
			// The view is stored before base.LoadObjectData runs, so the base load sees it already
			// set.
			this.bgRE(base.tgR2(f9F.LoadFromPackage(base.Fngw().cYtm().Fn7f(), base.PackageId), base.yngD(), true));
			base.LoadObjectData();
		}

		public static Jrb4 fgRq(object a, Guid b)
		{
			Jrb4 result;
			// The stream is located by two parts: the guid formatted with a format string, then a
			// fixed name.
			using (Stream stream = ((If0)a).BF6H(new string[]
			{
				b.ToString(fraD.xraI.qESJ(49976)),
				fraD.xraI.qESJ(223446)
			}))
			{
				if (stream != null)
				{
					result = O78.oqyr().FFW1(stream, false, true);
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		public static Jrb4 egRY(object a, Guid b)
		{
			Stream stream = CaptureExtensionClass.ExtractProjectFileInMemory(((eDa)a).DocPackage, b, Guid.Empty, fraD.xraI.qESJ(223446));
			Jrb4 result;
			try
			{
				Jrb4 jrb;
				if (stream != null)
				{
					jrb = O78.oqyr().FFW1(stream, false, true);
				}
				else
				{
					jrb = null;
				}
				result = jrb;
			}
			finally
			{
				stream?.Dispose();
			}
			return result;
		}

		protected override void OnLoadComplete()
		{
			base.OnLoadComplete();
		}

		[SpecialName]
		public override bool WFsl()
		{
			// A set view that answers true decides the result; otherwise the base answer is
			// returned.
			if (this.egRI() != null && this.egRI().Wg8H())
			{
				return true;
			}
			return base.WFsl();
		}

		[SpecialName]
		public override void AFs9(bool a)
		{
			if (this.egRI() != null)
			{
				// The flag reaches the view only when one is set, but the base always receives it.
				this.egRI().Lg8V(a);
			}
			base.AFs9(a);
		}

		private QLZ adaptiveView;
	}
}
