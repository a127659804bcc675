namespace gD8
{
    public partial class eDa
    {
        /// <summary>Backs IsTemporary.</summary>
        private bool AgKC;

        /// <summary>Set when a change was held back while change tracking was suspended.</summary>
        private bool kgKb;

        /// <summary>Set while change tracking is suspended (SuspendChangeTracking).</summary>
        private bool KgKB;

        /// <summary>
        /// Ends the suspension begun by SuspendChangeTracking, once only, and raises the change
        /// that was held back meanwhile.
        /// </summary>
        private void Kgov()
        {
            if (!KgKB)
            {
                return;
            }

            KgKB = false;
            CommitPendingChange();
        }

        public partial class tFx
        {
            /// <summary>The project whose team state this is.</summary>
            private readonly eDa Uqc7;

            public tFx(eDa project)
            {
                Uqc7 = project;
            }
        }
    }
}
