using System;
using Quaratia.Client.Operations;

namespace z8L
{
    /// <summary>
    /// Build C's publish upload, the model of the publish status popup MZ6.oZZ. Its readable twin
    /// is Quaratia.Client.Publish.AxPublisher; build A's nr4n.fr4v and build B's GgT.Egv are not in
    /// the tree either. Only what the popup reads is here: the state and its change event, the two
    /// links, the names and the login, and the cancel that moves to the canceled state.
    /// The upload itself (the work, fC6F) is not written: no build C caller starts a publish upload
    /// (DHZ.nH4.ql1 leaves the hand-off out), and its request fields, paths and reply keys are
    /// hidden strings that no file of any build holds, so the class stays abstract.
    /// No hidden string ids are used or inferred in this file.
    /// </summary>
    public abstract class n8j : H85.BackgroundOperation
    {
        private readonly rVz.qVm stateChangedHandlers = new rVz.qVm();

        private ValdeRoPublishState state;

        private readonly Hvl.kvr login;

        public string PrototypeId { get; protected set; }

        public string WorkspaceName { get; protected set; }

        /// <summary>The shared prototype's address; the popup shows it and copies it.</summary>
        protected string ShareUrl { get; set; }

        /// <summary>The prototype's page on the server, opened from the name link.</summary>
        protected string AdminUrl { get; set; }

        protected string PrototypeName { get; set; }

        /// <summary>A publish starts in the uploading state.</summary>
        protected n8j(Hvl.kvr login)
        {
            this.login = login;
            SetState(ValdeRoPublishState.Uploading);
        }

        public string ftcs()
        {
            return ShareUrl;
        }

        public string otcB()
        {
            return AdminUrl;
        }

        public string OtcO()
        {
            return PrototypeName;
        }

        public ValdeRoPublishState ktca()
        {
            return state;
        }

        /// <summary>The login the prototype is uploaded with.</summary>
        public Hvl.kvr Etc0()
        {
            return login;
        }

        /// <summary>
        /// Adds a state-changed handler. Handlers are held weakly, so a listener does not stay
        /// alive just because it subscribed.
        /// </summary>
        public void TtcP(EventHandler handler)
        {
            stateChangedHandlers.Add(handler, true);
        }

        public void ltck(EventHandler handler)
        {
            stateChangedHandlers.Remove(handler);
        }

        public override void Cancel()
        {
            base.Cancel();
            SetState(ValdeRoPublishState.Canceled);
        }

        /// <summary>
        /// The state is stored first; the handlers then run on the UI dispatcher so they can touch
        /// controls.
        /// </summary>
        protected void SetState(ValdeRoPublishState value)
        {
            state = value;
            AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(RaiseStateChanged), true);
        }

        private void RaiseStateChanged()
        {
            stateChangedHandlers.Raise(this, EventArgs.Empty);
        }
    }
}
