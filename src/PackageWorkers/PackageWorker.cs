using System;
using System.Collections.Generic;
using System.Threading;
using AIVB;
using Quaratia.GarbageCollection;
using B12G;
using eVaz;
using Jymw;
using Rr2y;
using uOlo;

namespace PackageWorkers
{
	/// <summary>
	/// Worker that handles each package of a model in sorted order.
	/// </summary>
	public class PackageWorker : or2I
	{
		private readonly IymE model;

		private double progressStep;

		private Exception error;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PackageWorkers.PackageWorker" /> class.
		/// </summary>
		/// <param name="model">The model whose packages are handled.</param>
		public PackageWorker(IymE model)
		{
			this.model = model;
		}

		private void AdvanceProgress()
		{
			mr2k(hr22() + progressStep);
		}

		public override void WLuC()
		{
			Xr2C(true);
			ThreadPool.QueueUserWorkItem(RunWork);
		}

		/// <summary>
		/// The exception thrown while handling the packages (if any).
		/// </summary>
		public Exception Error
		{
			get
			{
				return error;
			}
			private set
			{
				error = value;
			}
		}

		protected override void WLuP()
		{
			using (C123.O127().kLp9(GCLevel.Normal))
			{
				try
				{
					ProcessPackages();
				}
				catch (Exception a)
				{
					// Any failure is kept in Error instead of being thrown from the pool thread.
					Error = a;
				}
				finally
				{
					// tLuJ is raised even after a failure or a stop.
					tLuJ(EventArgs.Empty);
				}
			}
		}

		private void ProcessPackages()
		{
			List<mOlh> list = mVap.lVD1<mOlh>(model.gyor().GetPackageInfos());
			// With 4 packages each step adds 25, so the last step reaches 100; with no packages
			// this is infinity, but the loop never runs.
			progressStep = 100d / list.Count;
			// Packages are visited in the order EyhI returns, not list order.
			foreach (mOlh item in IymE.EyhI(list, new List<Guid>()))
			{
				// A stop is checked before each package, so the current package always finishes.
				if (Gr24())
				{
					break;
				}
				AdvanceProgress();
				vr27(sIVi.CIVm(lLQ0.ELQe.ULf1(74224), new object[] { item.SOlJ() }));
				C123.O127().TLu8();
				IymE.vyhy(model, item);
			}
		}

		private void RunWork(object _)
		{
			WLuP();
		}
	}
}
