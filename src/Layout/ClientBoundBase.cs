/*
 * Keeps a replaceable client for derived types, calling a detaching hook while the old client is
 * still set and an attached hook once the new one is stored; the document type is read through
 * that client, with Standard as the fallback.
 */
namespace Layout {
    public abstract class ClientBoundBase : Ipz.apm {
        private Ppf.opO client;

        private readonly oxTW.exTD context;

        protected ClientBoundBase() {
            // Created once here, so every JCQv call returns this same instance.
            this.context = new oxTW.exTD();
        }

        public virtual Ppf.opO Client {
            get {
                return this.client;
            }
            set {
                // Assigning the same client again fires neither hook.
                if ((this.client == value)) {
                    return;
                }

                if ((this.client != null)) {
                    this.OnClientDetaching(System.EventArgs.Empty);
                }

                // Assigned only after the detaching hook, so an override of that hook still sees
                // the old client through Client.
                this.client = value;
                if ((this.client != null)) {
                    this.OnClientAttached(System.EventArgs.Empty);
                }
            }
        }
	
		public Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType GetDocumentType() {
			if ((this.Client == null)) {
                return Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard;
            }

            // A null rCA5 result also yields Standard.
            if ((this.Client.rCA5() == null)) {
                return Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard;
            }

            return this.Client.rCA5().sm03();
		}

		protected virtual void OnClientDetaching(System.EventArgs e) {
        }
	
		protected virtual void OnClientAttached(System.EventArgs e) {
        }

        public virtual oxTW.exTD JCQv() {
            return this.context;
        }

        public virtual System.Guid ECQn() {
            return this.Client.nCA0().ECQn();
        }

        public virtual bool wCQi() {
            return true;
        }

        public virtual bool HCQe() {
            return true;
        }
	}
}
