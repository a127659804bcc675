/*
 * Runs a team operation as a progress-reporting job. It shows a title chosen by operation type and
 * follows the file's team messages to advance a wrapping progress value. It can run a provider
 * check first, then raises the completed event whose handlers do the work. Errors go to an
 * overridable handler along with a server name. Unsubscribing and client cleanup run in a finally
 * block whatever the outcome.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Operations;

namespace igU
{
	public class RgJ : Dgq.Cgu
	{
		public TeamOperationTypes MjVd;
		private double progress;
		private double stepCount;
		private bool success;
		private string title;
		private RgJ.CheckProviderMode checkProviderMode;
		public IEnumerable<Guid> KjV9;
		public IEnumerable<MzC.xzO> bjVm;
		public IEnumerable<Guid> BjVU;
		private double progressStep;
		private readonly EventHelpers.WeakEvent completedHandlers;
		private doC.coO client;
		private gD8.eDa file;

		public bool Success
		{
			get
			{
				return this.success;
			}
			set
			{
				this.success = value;
			}
		}

		/// <summary>
		/// Returns the title set through PjVI when Y2qf accepts it. Otherwise it returns a
		/// localized text picked by MjVd, and Export and any unlisted type share one text.
		/// </summary>
		public string bjVc()
		{
			if (hUM.aUs.Y2qf(this.title))
			{
				return this.title;
			}
			switch (this.MjVd)
			{
			case TeamOperationTypes.CheckIn:
			case TeamOperationTypes.CheckInAll:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(77220));
			case TeamOperationTypes.SendChanges:
			case TeamOperationTypes.SendAllChanges:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(77246));
			case TeamOperationTypes.CheckOut:
			case TeamOperationTypes.CheckOutAll:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(77280));
			case TeamOperationTypes.Update:
			case TeamOperationTypes.UpdateAll:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(77308));
			case TeamOperationTypes.UndoCheckout:
			case TeamOperationTypes.UndoCheckoutAll:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(77342));
			case TeamOperationTypes.GetProject:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(77380));
			case TeamOperationTypes.CreateProject:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(77414));
			case TeamOperationTypes.Export:
			default:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(77450));
			}
		}

		public void PjVI(string a)
		{
			this.title = a;
		}

		public double jjVe()
		{
			return this.stepCount;
		}

		/// <summary>
		/// Zero becomes one to avoid dividing by zero. progressStep is 100 divided by the step
		/// count, so 4 steps give 25 per team message.
		/// </summary>
		public void rjV1(double a)
		{
			this.stepCount = a;
			if (this.stepCount == 0.0)
			{
				this.stepCount = 1.0;
			}
			this.progressStep = 100.0 / this.stepCount;
		}

		public RgJ.CheckProviderMode cjVl()
		{
			return this.checkProviderMode;
		}

		public void bjVR(RgJ.CheckProviderMode a)
		{
			this.checkProviderMode = a;
		}

		public void hjVy(EventHandler a)
		{
			this.completedHandlers.Add(a, true);
		}

		public void WjVJ(EventHandler a)
		{
			this.completedHandlers.Remove(a);
		}

		protected void fjVg(EventArgs a)
		{
			this.completedHandlers.Raise(this, a);
		}
		public doC.coO Client
		{
			get
			{
				return this.client;
			}
			set
			{
				this.client = value;
			}
		}
		public gD8.eDa File
		{
			get
			{
				return this.file;
			}
			set
			{
				this.file = value;
			}
		}

		/// <summary>
		/// Handlers added through hjVy are raised inside this try, so an exception they throw
		/// reaches the catch below.
		/// </summary>
		protected override void bFIV()
		{
			this.qjDR(this.bjVc());
			this.NFIW();
			if (this.File != null)
			{
				this.File.Team.Message += this.OnTeamMessage;
				if (this.MjVd == TeamOperationTypes.CheckInAll)
				{
					this.qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(77498)));
					this.File.Team.sqqX();
				}
			}
			try
			{
				// Only BeforeDoWork runs the check, and then the work is raised only if the check
				// both passed and allows continuing. LeaveToUser and Skip raise it directly.
				if (this.cjVl() == RgJ.CheckProviderMode.BeforeDoWork)
				{
					bool checkPassed;
					bool canContinue;
					this.qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(77560)));
					this.NFIW();
					this.pFI5(this.Client, out checkPassed, out canContinue, false);
					this.qjDR(this.bjVc());
					this.NFIW();
					if (checkPassed && canContinue)
					{
						this.fjVg(EventArgs.Empty);
					}
				}
				else
				{
					this.fjVg(EventArgs.Empty);
				}
				this.progress = 100.0;
				this.DjDl(this.progress);
				this.qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(77602)));
				this.NFIW();
			}
			catch (Exception ex)
			{
				// With no file there is no team to read a server from, so the error is rethrown.
				if (this.File == null)
				{
					throw;
				}
				Exception error = ex.InnerException;
				if (error == null)
				{
					error = ex;
				}
				string server = null;
				Aj8.tja team = this.File.Team.HqnK();
				if (team != null)
				{
					XjD.MjI settings = team.eYVq();
					if (settings != null)
					{
						server = settings.ValdeRoServer;
					}
				}
				if (server == null)
				{
					server = fraD.xraI.qESJ(77632);
				}
				// KFIQ decides whether the error counts as handled. If it does not, the original
				// exception is rethrown with its stack.
				if (!this.KFIQ(error, server))
				{
					throw;
				}
			}
			finally
			{
				if (this.File != null)
				{
					this.File.Team.Message -= this.OnTeamMessage;
				}
				// Runs even after a rethrow, so the handler never stays attached to the file's
				// team.
				doC.coO currentClient = this.Client;
				if (currentClient != null)
				{
					currentClient.BF3d();
				}
			}
		}
		protected virtual bool KFIQ(Exception a, string b)
		{
			return wZK.cZN.rOs2(a, b);
		}
		public virtual void pFI5(doC.coO a, out bool b, out bool c, bool d)
		{
			wZK.cZN.zOsO(a, out b, out c, d);
		}

		protected virtual void NFIW()
		{
			B7o.O78.Bq5s();
		}

		private void OnTeamMessage(object sender, HD0.vDQ e)
		{
			// Wraps at 100 rather than stopping. A step of 25 gives 25, 50, 75, 0, and so on.
			this.progress = (this.progress + this.progressStep) % 100.0;
			this.DjDl(this.progress);
			string message = e.Message;
			if (hUM.aUs.D2qK(message) && this.File.Team.Dqnm() != null)
			{
				message = "";
			}
			this.qjDR(string.Concat(this.bjVc(), fraD.xraI.qESJ(3272), message));
			this.NFIW();
		}
		public enum CheckProviderMode
		{
			BeforeDoWork,
			LeaveToUser,
			Skip
		}
		
		public RgJ()
		{
			// Until rjV1 is called, each team message moves progress by 1, even though the step
			// count reads 10.
			this.stepCount = 10.0;
			this.progressStep = 1.0;
			this.completedHandlers = new EventHelpers.WeakEvent();
		}
	}
}
