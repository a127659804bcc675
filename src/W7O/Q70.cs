using System;

namespace W7O
{
    /// <summary>
    /// Tells the listeners of g7n.P7f that a library has been loaded (build B's
    /// LibraryLoadedEventArgs); the library is fixed at construction. Build B's listeners read it
    /// through GetLibrary, which no file of build C calls yet.
    /// </summary>
    public class Q70 : EventArgs
    {
        private readonly FGa.TGu library;

        public Q70(FGa.TGu library)
        {
            this.library = library;
        }
    }
}
