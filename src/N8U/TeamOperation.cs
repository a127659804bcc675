/*
 * Runs a team operation as a synchronous step. It shows a status text, then raises the registered
 * work handlers, either directly or only after a provider check. While it runs, messages from the
 * file's team object move the progress forward and add to the status text. If an exception occurs
 * while a file is set, it is passed to HandleError, which can end the run quietly. In every case
 * the finally block unsubscribes from team messages and calls UCAX on the client.
 */
using System;
using System.Collections.Generic;
using hVv;
using noS;
using Ooe;
using Ppf;
using qoX;
using rVz;
using Quaratia.Client.Operations;

namespace N8U
{
    public class TeamOperation : o8I.SynchronousOperation
    {
        /// <summary>
        /// Only BeforeDoWork changes how fC6F behaves. LeaveToUser and Skip both fall into the
        /// default branch, which raises the work handlers with no check.
        /// </summary>
        public enum CheckProviderMode
        {
            BeforeDoWork,
            LeaveToUser,
            Skip
        }

        public TeamOperationTypes OperationType;
        private double progress;
        private double stepCount = 10;
        private bool success;
        private string statusText;
        private CheckProviderMode checkProviderMode;
        public IEnumerable<Guid> TargetIds;
        public IEnumerable<vzf.wzO> TargetItems;
        public IEnumerable<Guid> RelatedIds;
        /// <summary>
        /// Stays at 1 until SetStepCount is called, so by default each team message adds one
        /// percent whatever stepCount holds.
        /// </summary>
        private double progressStep = 1;
        private readonly qVm workHandlers = new qVm();
        private opO client;
        private Dop file;

        public bool Success
        {
            get => success;
            set => success = value;
        }

        /// <summary>
        /// An explicitly set, non-empty status text overrides the per-type text. Export and any
        /// type not listed share the last case.
        /// </summary>
        public string GetStatusText()
        {
            if (global::MelsaVan.StringExtensions.IsNotEmpty(this.statusText))
            {
                return this.statusText;
            }

            switch (this.OperationType)
            {
                case TeamOperationTypes.CheckIn:
                case TeamOperationTypes.CheckInAll:
                    return VV2.DT1g("Checking in");
                case TeamOperationTypes.SendChanges:
                case TeamOperationTypes.SendAllChanges:
                    return VV2.DT1g("Sending");
                case TeamOperationTypes.CheckOut:
                case TeamOperationTypes.CheckOutAll:
                    return VV2.DT1g("Checking out");
                case TeamOperationTypes.Update:
                case TeamOperationTypes.UpdateAll:
                    return VV2.DT1g("Updating");
                case TeamOperationTypes.UndoCheckout:
                case TeamOperationTypes.UndoCheckoutAll:
                    return VV2.DT1g("Undoing check-out");
                case TeamOperationTypes.GetProject:
                    return VV2.DT1g("Getting the project");
                case TeamOperationTypes.CreateProject:
                    return VV2.DT1g("Creating the project");
                case TeamOperationTypes.Export:
                default:
                    return VV2.DT1g("Export");
            }
        }

        public void SetStatusText(string a)
        {
            this.statusText = a;
        }

        public double GetStepCount()
        {
            return stepCount;
        }

        /// <summary>
        /// Zero is replaced by 1 to avoid dividing by zero. For example, 4 gives a step of 25, and
        /// 0 gives 100.
        /// </summary>
        public void SetStepCount(double a)
        {
            stepCount = a;
            if (stepCount == 0)
            {
                stepCount = 1;
            }
            progressStep = 100 / stepCount;
        }

        public CheckProviderMode GetCheckProviderMode()
        {
            return checkProviderMode;
        }

        public void SetCheckProviderMode(CheckProviderMode a)
        {
            checkProviderMode = a;
        }

        public void AddWorkHandler(EventHandler a)
        {
            workHandlers.Add(a, true);
        }

        public void RemoveWorkHandler(EventHandler a)
        {
            workHandlers.Remove(a);
        }

        protected void OnWork(EventArgs a)
        {
            workHandlers.Raise(this, a);
        }

        public opO Client
        {
            get => client;
            set => client = value;
        }

        public Dop File
        {
            get => file;
            set => file = value;
        }

        protected override void fC6F()
        {
            // The status is shown and flushed before subscribing or doing any work, so it is
            // visible during the first blocking call.
            this.ftS8(GetStatusText());
            this.DoEvents();
            if (File != null)
            {
                // This subscription is the only reason OnTeamMessage runs, and the finally block
                // removes it even when the work fails.
                File.Team.Message += OnTeamMessage;
                if (OperationType == TeamOperationTypes.CheckInAll)
                {
                    this.ftS8(VV2.DT1g("Checking out the folder sources"));
                    File.Team.lvmB();
                }
            }

            try
            {
                try
                {
                    switch (GetCheckProviderMode())
                    {
                        case CheckProviderMode.BeforeDoWork:
                        {
                            this.ftS8(VV2.DT1g("checking before work"));
                            this.DoEvents();
                            CheckProvider(Client, out var b, out var c, false);
                            this.ftS8(GetStatusText());
                            this.DoEvents();
                            // If either flag comes back false, the handlers are skipped without an
                            // error, yet progress is still set to 100 below.
                            if (b && c)
                            {
                                this.OnWork(EventArgs.Empty);
                            }

                            break;
                        }
                        default:
                        {
                            this.OnWork(EventArgs.Empty);
                            break;
                        }
                    }

                    // Set after the switch whether or not any handler ran.
                    progress = 100;
                    this.WtSo(progress);
                    this.ftS8(VV2.DT1g("cleaning up"));
                    this.DoEvents();
                }
                catch (Exception exception)
                {
                    if (File != null)
                    {
                        // Uses the inner exception when there is one, so the handler sees the
                        // underlying cause rather than its wrapper.
                        var error = exception.InnerException ?? exception;
                        // Falls back to a fixed address when any link in this chain is null.
                        var serverUrl = File.Team.cvWj()?.GreetingResponse?.ValdeRoServer ?? "https://share.example";
                        // Returning here swallows the exception, and the finally block still runs.
                        if (HandleError(error, serverUrl))
                        {
                            return;
                        }
                    }
                    // A bare rethrow keeps the original stack trace. It is always reached when
                    // File is null.
                    throw;
                }
            }
            finally
            {
                if (File != null)
                {
                    File.Team.Message -= OnTeamMessage;
                }
                Client?.UCAX();
            }
        }

        /// <summary>
        /// Virtual so subclasses can change which errors get swallowed. A true result ends the run
        /// without rethrowing.
        /// </summary>
        protected virtual bool HandleError(Exception a, string serverUrl)
        {
            return le7.feQ.cylB(a, serverUrl);
        }

        public virtual void CheckProvider(opO client, out bool syncState, out bool checkOutAll, bool localOnly)
        {
            le7.feQ.rylW(client, out syncState, out checkOutAll, localOnly);
        }

        /// <summary>
        /// Virtual so tests or hosts without a UI loop can replace the flush.
        /// </summary>
        protected virtual void DoEvents()
        {
            AppRuntime.AppHost.Flush();
        }

        private void OnTeamMessage(object _, aoK __)
        {
            // The modulo wraps progress around. For example, with a step of 25, 75 becomes 100 %
            // 100 = 0, so messages alone never leave progress at 100.
            progress = (progress + progressStep) % 100;
            this.WtSo(progress);
            var message = __.Message;
            // This dereferences File, which is safe only because the handler is subscribed solely
            // when File was set.
            if (global::MelsaVan.StringExtensions.IsEmpty(message) && File.Team.JvWY() != null)
            {
                message = "";
            }
            // The message is appended under the current status text, separated by a blank line.
            this.ftS8(this.GetStatusText() + "\n\n" + message);
            this.DoEvents();
        }
    }
}
