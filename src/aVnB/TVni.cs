namespace aVnB
{
    /// <summary>
    /// Build A's panel or page that belongs to a client window (rVnT.aVnH): the owner can read
    /// and replace that client, and the client keeps an undo and a redo history for it. Build
    /// B's twin: yoj.Kow.
    /// </summary>
    public interface TVni
    {
        rVnT.aVnH Client { get; set; }

        /// <summary>Whether this target allows undo; the client also needs an entry in its undo history.</summary>
        bool zLeP();

        /// <summary>Whether this target allows redo; the client also needs an entry in its redo history.</summary>
        bool nLe5();

        /// <summary>The id under which the client keeps this target's undo and redo histories.</summary>
        System.Guid kLe4();
    }
}
