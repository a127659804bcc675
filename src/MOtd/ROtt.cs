namespace MOtd
{
    /// <summary>
    /// Build A's credential request broker (the readable CredentialPrompts.CredentialRequestBroker):
    /// one handler list for the whole process.
    /// </summary>
    public abstract class ROtt
    {
        private static readonly lIy9.WeakEvent<OOwz.eOwp> credentialRequestedHandlers = new lIy9.WeakEvent<OOwz.eOwp>();

        /// <summary>
        /// The argument is cast, so anything other than eOwp throws InvalidCastException before any
        /// handler runs; handlers are invoked with a null sender.
        /// </summary>
        public static void mOtm(object args)
        {
            credentialRequestedHandlers.Raise(null, (OOwz.eOwp)args);
        }
    }
}
