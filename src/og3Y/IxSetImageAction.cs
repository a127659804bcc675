using SOWk;
using Quaratia.Platform.ObjectPersistanceContext;

namespace og3Y
{
    /// <summary>
    /// Reads and writes an image action's source, source type and scope separately for each
    /// IxStyleState. Each call forwards to Ggca() with OcJ9().
    /// </summary>
    public class IxSetImageAction : Rgcl.lgcu<Quaratia.DocumentModel.Interaction.IxSetImageAction>
    {
        public bool HasImageSource(IxStyleState s) { return Ggca().Q1O4(OcJ9(), s); }
        public CacheableImageSource GetImageSourceType(IxStyleState s) { return Ggca().U1O8(OcJ9(), s); }
        public string GetImageSource(IxStyleState s) { return Ggca().h1OJ(OcJ9(), s); }
        public lyIT.IyIH GetImageScope(IxStyleState s) { return Ggca().n1O2(OcJ9(), s); }
        /// <summary>
        /// The public setters take the value first, but the underlying calls receive the state
        /// before the value.
        /// </summary>
        public void SetImageSourceType(CacheableImageSource v, IxStyleState s) { Ggca().n1Oz(OcJ9(), s, v); }
        public void SetImageSource(string v, lyIT.IyIH w, IxStyleState s) { Ggca().u1Ax(OcJ9(), s, v, w); }
    }
}
