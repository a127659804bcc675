namespace pxsC
{
    /// <summary>
    /// The stream copy of a stored object (build B's MryA.pryg.bng4/Engd). Out of the build until
    /// Quaratia.Platform.ObjectPersistence builds.
    /// </summary>
    public abstract partial class gxsT
    {
        /// <summary>
        /// Saves value into a new stream (build B's MryA.pryg.bng4). The stream is left positioned
        /// at its end; amsy seeks back to the start of a seekable stream.
        /// </summary>
        public static System.IO.Stream ImsM(object value, bool saveExternally = false)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            zzz.yzm context = new zzz.yzm((gxsT)value, null);
            // The mode is set before fmMN captures the object graph.
            context.nmyP(false);
            context.Kmy5(saveExternally ? Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllExternally : Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllInternally);
            context.fmMN();
            global::Quaratia.Platform.ObjectPersistence.Save(context, stream);
            return stream;
        }

        /// <summary>
        /// A new object with owner newOwner read from stream, with fresh ids (build B's
        /// MryA.pryg.Engd). A seekable stream is read from its beginning, any other from where it
        /// stands.
        /// </summary>
        public static gxsT amsy(object stream, object newOwner)
        {
            if (((System.IO.Stream)stream).CanSeek)
            {
                ((System.IO.Stream)stream).Seek(0L, System.IO.SeekOrigin.Begin);
            }
            zzz.yzm context = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load((System.IO.Stream)stream, 96d, false);
            // With a null owner, the package cache is passed on as null too (A's RestoreFromContext).
            context.amyO(newOwner != null ? ((gzw.qzn)newOwner).aCAs() : null);
            // Ids are renewed before the objects read their data, and only then is the root taken.
            context.smMX((gzw.qzn)newOwner);
            zzz.yzm.nmML(context, true);
            context.fmMA();
            context.ImMj();
            return context.pmyo();
        }
    }
}
