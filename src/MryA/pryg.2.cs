using System;
using System.IO;

namespace MryA
{
    /// <summary>
    /// The part of build B's stored object that goes through the package persistence (nzb.TzV,
    /// Qzj.ezw, vlv.Wlh): the record the object keeps its data in, and saving an object to a
    /// stream and reading it back. Build A holds the same members in wORE.RORG (qOR6, HORo, IORQ).
    /// </summary>
    public abstract partial class pryg
    {
        private nzb.TzV record;

        /// <summary>
        /// The stored record that LoadObjectData and CommitObjectData read and write the object's
        /// data through; the package context attaches it while it loads or saves the object.
        /// </summary>
        protected nzb.TzV Fngw()
        {
            return record;
        }

        /// <summary>
        /// The version of the package file the object was read from (its record's package version),
        /// which loaders compare with xiV.HiK's versions to convert older data.
        /// </summary>
        public Platform.Versioning.VersionNumber yngD() => Fngw().dYtQ();

        /// <summary>
        /// Attaches the record (null takes it away); Qzj.ezw does, around CommitObjectData while
        /// collecting and from LoadObjectData until the load ends (build A: OORn and VORe).
        /// </summary>
        internal void SetRecord(nzb.TzV value)
        {
            record = value;
        }

        /// <summary>
        /// Gives the object a fresh id, as a loaded copy needs. Equality and the hash change with
        /// it, so take the object out of any hashed collection first (build A: UORt).
        /// </summary>
        internal void RenewId()
        {
            id = Guid.NewGuid();
        }

        /// <summary>Ends the object's load once every package is read (build A: iOR0).</summary>
        internal void EndLoad()
        {
            OnLoadComplete();
        }

        /// <summary>
        /// Saves value into a new stream. The stream is left positioned at its end; Engd seeks back
        /// to the start of a seekable stream.
        /// </summary>
        public static Stream bng4(object value, bool saveExternally = false)
        {
            MemoryStream stream = new MemoryStream();
            Qzj.ezw context = new Qzj.ezw((pryg)value, null);
            // The mode is set before Dn7n captures the object graph.
            context.Gn7W(false);
            context.znGg(saveExternally ? Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllExternally : Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllInternally);
            context.Dn7n();
            vlv.Wlh.Save(context, stream);
            return stream;
        }

        /// <summary>
        /// A new object with owner newOwner read from stream, with fresh ids. A seekable stream is
        /// read from its beginning, any other from where it stands.
        /// </summary>
        public static pryg Engd(object stream, object newOwner)
        {
            if (((Stream)stream).CanSeek)
            {
                ((Stream)stream).Seek(0L, SeekOrigin.Begin);
            }
            Qzj.ezw context = (Qzj.ezw)vlv.Wlh.Load(stream, 96d, false);
            // Ids are remapped before jn7i and Jn73 run, and only then is the root taken.
            context.sn7R((SzW.rz2)newOwner);
            Qzj.ezw.pn7F(context, true);
            context.jn7i();
            context.Jn73();
            return (pryg)context.Rn78();
        }
    }
}
