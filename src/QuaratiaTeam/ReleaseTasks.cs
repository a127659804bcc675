/*
 * Runs one team-repository operation, selected by Mode, as a synchronous worker. DoWork logs the
 * operation text and, depending on CheckMode, may verify the service provider first. It then
 * raises SendCompleted to hand control to its subscribers. While it runs, messages from the
 * project's team object advance a wrapping progress counter and are logged with the operation
 * name. HandleCommsFailure can absorb a communication failure instead of letting it propagate. The
 * client is closed and the message handler detached whatever the outcome, so File, Client and
 * SendCompleted handlers must be in place before Begin runs DoWork.
 */
namespace QuaratiaTeam
{

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Windows.Forms;

    using Quaratia;
    using Quaratia.Client.Operations;
    using SharedSrc.Tasks;

    public class ReleaseTasks : WorkerBase
    {
        /// <summary>
        /// Selects the text ModeString reports, and for CheckInAll makes DoWork start project
        /// generation before the provider check.
        /// </summary>
        public TeamOperationTypes Mode;
        /// <summary>
        /// Current progress percentage: it starts at 0, OnMessageEvent advances it, and DoWork sets
        /// it to 100 when it finishes.
        /// </summary>
        private double count;
        private double steps;
        private bool success = false;

        private string _modeString;
        private CheckProviderMode checkMode;

        public IEnumerable<Guid> PagesToCheckIn;
        public IEnumerable<ImageSnapshot> ImagesToCheckIn;
        public IEnumerable<Guid> ImagesToRemove;

        /// <summary>
        /// Percentage added for each team message; it stays 1 until Steps is assigned, then becomes
        /// 100 divided by Steps.
        /// </summary>
        private double increment;
        /// <summary>
        /// Holds the SendCompleted subscribers; the event's add and remove accessors go straight to
        /// this list.
        /// </summary>
        private readonly ObserverList actions;
        private TeamServiceClient client;
        private ProjectFile file;

        /// <summary>
        /// A value assigned through the setter wins over the Mode-based text, and assigning null or
        /// an empty string restores it. Each single mode and its All variant share one text, and
        /// any unlisted mode falls back to the Export text.
        /// </summary>
        public string ModeString
        {
            get
            {
                if (!string.IsNullOrEmpty(_modeString))
                {
                    return _modeString;
                }
                switch(Mode)
                {
                    case TeamOperationTypes.CheckIn: return L.T("76692|Check in");
                    case TeamOperationTypes.CheckInAll: return L.T("76692|Check in");
                    case TeamOperationTypes.SendChanges: return L.T("76718|Check in and Update");
                    case TeamOperationTypes.SendAllChanges: return L.T("76718|Check in and Update");
                    case TeamOperationTypes.CheckOut: return L.T("76752|Undo and Update");
                    case TeamOperationTypes.CheckOutAll: return L.T("76752|Undo and Update");
                    case TeamOperationTypes.Update: return L.T("76780|Update");
                    case TeamOperationTypes.UpdateAll: return L.T("76780|Update");
                    case TeamOperationTypes.UndoCheckout: return L.T("76814|Undo Check out");
                    case TeamOperationTypes.UndoCheckoutAll: return L.T("76814|Undo Check out");
                    case TeamOperationTypes.Export: return L.T("76922|Create project");
                    case TeamOperationTypes.GetProject: return L.T("76852|Rebuild Local Team repository");
                    case TeamOperationTypes.CreateProject: return L.T("76886|Get team share project");
                    default: return L.T("76922|Create project");
                }
            }
            set
            {
                _modeString = value;
            }
        }

        public double Steps
        {
            get
            {
                return steps;
            }

            set
            {
                steps = value;
                // Zero is raised to 1 so the division stays finite; for example, Steps = 20 gives
                // an increment of 5, and Steps = 0 gives 100.
                if (steps == 0)
                {
                    steps = 1;
                }
                increment = 100 / steps;
            }
        }

        public CheckProviderMode CheckMode
        {
            get
            {
                return checkMode;
            }

            set
            {
                checkMode = value;
            }
        }

        #region Observer-Subject Mechanism
        public event EventHandler SendCompleted
        {
            add
            {
                actions.Add(value, true);
            }
            remove
            {
                actions.Remove(value);
            }
        }
        /// <summary>
        /// Calls every handler held in actions, with this task as sender.
        /// </summary>
        protected void OnSendCompleted(EventArgs e)
        {
            actions.Invoke(this, e);
        }
        #endregion

        public bool Success
        {
            get
            {
                return success;
            }
            set
            {
                success = value;
            }
        }

        public TeamServiceClient Client
        {
            get
            {
                return client;
            }
            set
            {
                client = value;
            }
        }

        public ProjectFile File
        {
            get
            {
                return file;
            }
            set
            {
                file = value;
            }
        }

        public enum CheckProviderMode
        {
            BeforeDoWork,
            LeaveToUser,
            Skip
        }

        /// <summary>
        /// Steps reads 10 by default, but increment starts at 1 rather than 100 / 10; only
        /// assigning Steps recomputes it.
        /// </summary>
        public ReleaseTasks()
        {
            steps = 10;
            increment = 1;
            actions = new ObserverList();
        }


        /// <summary>
        /// Worker function that performs the team operation.
        /// </summary>
        protected override void DoWork()
        {
            LogInfo(ModeString);
            UpdateProgress();
            if (this.File != null)
            {
                // Subscribed before the work begins so that team messages raised during the
                // operation drive progress; the finally block removes it again.
                File.Team.Message += this.OnMessageEvent;
                if(Mode == TeamOperationTypes.CheckInAll)
                {
                    LogInfo(L.T("76970|Checking out Global Resources."));
                    File.Team.StartProjectGeneration();
                }
            }
            try
            {
                // Locals filled by CheckTargetProvider; they are separate from the Success
                // property, which this method does not set.
                bool state, success;
                switch(this.CheckMode)
                {
                    case CheckProviderMode.BeforeDoWork:
                        LogInfo(L.T("77032|Checking provider."));
                        UpdateProgress();
                        CheckTargetProvider(Client, out success, out state, false);
                        LogInfo(ModeString);
                        UpdateProgress();
                        // SendCompleted fires only when the provider check reports both values
                        // true; otherwise the task finishes without notifying subscribers.
                        if(success && state)
                            OnSendCompleted(EventArgs.Empty);
                        break;
                    // LeaveToUser and Skip both notify subscribers without checking the provider.
                    default:
                        OnSendCompleted(EventArgs.Empty);
                        break;
                }

                // Progress is forced to 100 whatever value the message counter reached.
                count = 100;
                this.Progress(count);

                LogInfo(L.T("77074|Operation finished successfully."));
                UpdateProgress();
            }
            catch(Exception ex)
            {
                if (File != null)
                {
                    // Passes the inner exception when there is one, else the exception itself.
                    var exception = ex.InnerException ?? ex;
                    var url = File.Team.GetTeamFromProjectContext()?.GetProject()?.ValdeRoServer;
                    if(url == null)
                    {
                        // Without a server address from the project context, the literal text
                        // "URL" is passed instead.
                        url = "URL";
                    }
                    // A true result means the failure was handled, so the exception is swallowed
                    // and DoWork returns normally. Without a File, or when the result is false,
                    // the exception is rethrown.
                    if(HandleCommsFailure(exception, url))
                    {
                        return;
                    }
                }
                throw;
            }
            finally
            {
                if (File != null)
                    File.Team.Message -= this.OnMessageEvent;

                // Runs on every exit path, including a swallowed or rethrown failure; a null
                // Client is skipped.
                Client?.Close();
            }
        }

        /// <summary>
        /// Overridable so that failure handling can be replaced; returning true suppresses the
        /// rethrow in DoWork.
        /// </summary>
        protected virtual bool HandleCommsFailure(Exception exception, string url)
        {
            return TSHelper.HandleCommsFailure(exception, url, false);
        }

        /// <summary>
        /// Default behavior is to leave this alone, but allow different checking method for testing
        /// </summary>
        public virtual void CheckTargetProvider(TeamServiceClient client, out bool success, out bool b, bool checkMaster)
        {
            TSHelper.CheckTargetProvider(client, out success, out b, checkMaster);
        }

        protected virtual void UpdateProgress()
        {
            PanelCache.UpdateTeamProgressData();
        }

        /// <summary>
        /// Event representing the progress inside the team API.
        /// </summary>
        private void OnMessageEvent(object sender, MessageEventArgs e)
        {
            string m;
            // Wraps below 100 instead of clamping, so the bar cycles during long operations. For
            // example, 98 plus an increment of 5 becomes 3, and 100 left by an earlier run plus 1
            // becomes 1.
            count = ((count + increment) % 100);
            this.Progress(count);

            m = e.Message;
            // Either way, a missing message logs as the mode text followed by ": ", since string
            // concatenation treats null as empty.
            if (string.IsNullOrEmpty(m))
            {
                if (this.File.Team.Project != null)
                {
                    m = "";
                }
            }
            LogInfo(ModeString + ": " + m);
            UpdateProgress();
        }
    }
}
