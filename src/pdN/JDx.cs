/*
 * Keeps a document object's settings together with a per-object file on disk, and moves both
 * through the base class's value store. The file lives at the path igmh builds from a base folder
 * and the object's id, and Fgm5 fills it by copying a fixed source file. CommitObjectData writes
 * the references, layout style, extension, the file's bytes when the file exists, and SgmN under
 * looked-up keys. LoadObjectData reads the same keys back and rewrites the file, or falls back to
 * Fgm5 when no bytes were stored.
 */
#pragma warning disable CS1591

namespace pDn
{
    using CRD;
    using DfF;
    using gD8;
    using Lraj;
    using MryA;
    using SzW;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using BGc;
    using YDg;
    using YDK;
    using uzg;
    using Vzv;
    using Dry3;
    using ulk;
    
    [System.Serializable]
    public class JDx : MryA.pryg
    {
        private YDK.SpecGenPrefs references;
        
        private YDg.ODS layoutStyle;
        
        /// <summary>
        /// Marked NonSerialized, so binary serialization does not carry it and a deserialized
        /// instance starts with null here; CommitObjectData does not store it either.
        /// </summary>
        [System.NonSerialized]
        private string tooltip;
        
        private string fileExtension;
        
        private gD8.eDa downloadId;
        
        public string SgmN;
        
        /// <summary>
        /// The handler lists for both change events are NonSerialized, so subscriptions are not
        /// restored with a deserialized object.
        /// </summary>
        [System.NonSerialized]
        private System.EventHandler manuallyResizedChangedHandlers;
        
        [System.NonSerialized]
        private System.EventHandler tooltipChangedHandlers;
        
        /// <summary>
        /// Building a new object creates fresh references and a fresh layout style for the
        /// document, and copies the source file into place through Fgm5, so construction touches
        /// the disk.
        /// </summary>
        public JDx(SzW.rz2 document) : 
                base(document)
        {
            this.fileExtension = "";
            this.SgmN = DfF.nf1.i2JE(fraD.xraI.qESJ(272110));
            this.references = new YDK.SpecGenPrefs(document);
            this.layoutStyle = new YDg.ODS(document);
            this.Fgm5();
        }
        
        /// <summary>
        /// Used with an existing id: sets only the extension and SgmN defaults and does no disk
        /// work; references and layout style stay null until LoadObjectData assigns them.
        /// </summary>
        public JDx(SzW.rz2 document, System.Guid id) : 
                base(document, id)
        {
            this.fileExtension = "";
            this.SgmN = DfF.nf1.i2JE(fraD.xraI.qESJ(272110));
        }
        
        public void Igmw(System.EventHandler value)
        {
            // Delegate.Combine appends the handler, so adding the same one twice makes it run
            // twice; GgmM's Delegate.Remove takes off only the last matching occurrence.
            this.manuallyResizedChangedHandlers = ((System.EventHandler)(System.Delegate.Combine(this.manuallyResizedChangedHandlers, value)));
        }
        
        public void GgmM(System.EventHandler value)
        {
            this.manuallyResizedChangedHandlers = ((System.EventHandler)(System.Delegate.Remove(this.manuallyResizedChangedHandlers, value)));
        }
        
        protected virtual void rFsB(System.EventArgs args)
        {
            // Copying the field to a local first means a handler removed between the null check
            // and the call cannot leave a null delegate to invoke.
            System.EventHandler handler = this.manuallyResizedChangedHandlers;
            if ((handler != null))
            {
                handler(this, args);
            }
        }
        
        public void JgmH(System.EventHandler value)
        {
            this.tooltipChangedHandlers = ((System.EventHandler)(System.Delegate.Combine(this.tooltipChangedHandlers, value)));
        }
        
        public void sgmV(System.EventHandler value)
        {
            this.tooltipChangedHandlers = ((System.EventHandler)(System.Delegate.Remove(this.tooltipChangedHandlers, value)));
        }
        
        protected virtual void qFsK(System.EventArgs args)
        {
            System.EventHandler handler = this.tooltipChangedHandlers;
            if ((handler != null))
            {
                handler(this, args);
            }
        }
        
        public override string TypeName
        {
            get
            {
                return ((string)(fraD.xraI.qESJ(300988)));
            }
        }
        
        /// <summary>
        /// Makes sure the target folder exists, then copies the source file over the object's path;
        /// the true argument overwrites any file already there, and File.Copy throws if the source
        /// is missing.
        /// </summary>
        public void Fgm5()
        {
            pDn.JDx.EnsureDirectory(this.igmh());
            System.IO.File.Copy(System.IO.Path.Combine(System.IO.Path.Combine(B7o.O78.Dq5B().IFsA(), ((string)(fraD.xraI.qESJ(156654)))), ((string)(fraD.xraI.qESJ(310734)))), this.igmh(), true);
        }
        
        /// <summary>
        /// Creates the parent folder of the given path when it is missing, and DirectoryInfo.Create
        /// also builds any missing ancestors; the argument is cast to string, so passing another
        /// type throws.
        /// </summary>
        private static void EnsureDirectory(object path)
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(((string)(path)));
            System.IO.DirectoryInfo directoryInfo = fileInfo.Directory;
            if (directoryInfo.Exists)
            {
                return;
            }
            directoryInfo.Create();
        }
        
        public string agmA()
        {
            return this.tooltip;
        }
        
        public void tgm6(string value)
        {
            this.tooltip = value;
            // The event fires on every call, even when the new value equals the old one.
            this.qFsK(System.EventArgs.Empty);
        }
        
        public YDK.SpecGenPrefs Lgmx()
        {
            return this.references;
        }
        
        public void vgm9(YDK.SpecGenPrefs value)
        {
            this.references = value;
        }
        
        public YDg.ODS ugmU()
        {
            return this.layoutStyle;
        }
        
        public void KgmQ(YDg.ODS value)
        {
            this.layoutStyle = value;
        }
        
        /// <summary>
        /// The path is the base folder, then the object's id as a subfolder, then a fixed file
        /// name, so each id gets its own folder and two objects with the same id share one file.
        /// </summary>
        public string igmh()
        {
            string downloadsFolder = B7o.O78.jq5V().CFRU().GFs7();
            System.Guid id = this.vngU();
            return System.IO.Path.Combine(downloadsFolder, id.ToString(), ((string)(fraD.xraI.qESJ(310792))));
        }
        
        public string YgmK()
        {
            return this.fileExtension;
        }
        
        public void ygmf(string value)
        {
            this.fileExtension = value;
        }
        
        public gD8.eDa dgmZ()
        {
            return this.downloadId;
        }
        
        public void CgmP(gD8.eDa value)
        {
            this.downloadId = value;
        }
        
        /// <summary>
        /// Yields the ids from the references' tg67 list that IGt's Intersection also finds in the
        /// document's LinkablePageIds; the owning document must be a DesignDocument or the cast
        /// throws InvalidCastException.
        /// </summary>
        private System.Collections.Generic.IEnumerable<System.Guid> GetCommonIds()
        {
            BGc.IGt<System.Guid> ownIds = new BGc.IGt<System.Guid>(this.references.tg67());
            BGc.IGt<System.Guid> documentIds = new BGc.IGt<System.Guid>(((CRD.DesignDocument)(this.pFVH())).LinkablePageIds);
            return ownIds.Intersection(documentIds);
        }
        
        /// <summary>
        /// Same pattern as GetCommonIds, but it pairs tg66 with the document's RegionLinkIds.
        /// </summary>
        private System.Collections.Generic.IEnumerable<System.Guid> GetCommonOtherIds()
        {
            BGc.IGt<System.Guid> ownIds = new BGc.IGt<System.Guid>(this.references.tg66());
            BGc.IGt<System.Guid> documentIds = new BGc.IGt<System.Guid>(((CRD.DesignDocument)(this.pFVH())).RegionLinkIds);
            return ownIds.Intersection(documentIds);
        }
        
        public override void CommitObjectData()
        {
            // These keys and wrappers must match what LoadObjectData reads back; the references
            // and layout style are stored whole inside SzS wrappers.
            this.Fngw().SetValue(((string)(fraD.xraI.qESJ(310834))), new uzg.SzS(this.references));
            this.Fngw().SetValue(((string)(fraD.xraI.qESJ(310882))), new uzg.SzS(this.layoutStyle));
            this.Fngw().SetValue(((string)(fraD.xraI.qESJ(310920))), Dry3.BryG.pqr(this.fileExtension));
            // File bytes are saved only when the per-object file exists; otherwise this call
            // writes nothing under that key.
            if (System.IO.File.Exists(this.igmh()))
            {
                string _FileName = B7o.O78.jq5V().CFRU().GFs7();
                System.Guid fileId = System.Guid.NewGuid();
                // Bytes are read from a throwaway copy in the base folder, named by a fresh Guid
                // plus a looked-up suffix, rather than from the object's file itself; the copy is
                // deleted once its bytes are in the stream.
                string downloadsPath = System.IO.Path.Combine(_FileName, (fileId.ToString() + ((string)(fraD.xraI.qESJ(154484)))));
                System.IO.File.Copy(this.igmh(), downloadsPath);
                System.IO.FileStream fileStream = System.IO.File.OpenRead(downloadsPath);
                System.IO.Stream stream = B7o.O78.jq5V().uF7r();
                // CopyStream does not rewind the target stream, which is why LoadObjectData seeks
                // to the start before reading.
                this.CopyStream(fileStream, stream);
                this.Fngw().SetValue(((string)(fraD.xraI.qESJ(310966))), new ulk.elA(stream));
                fileStream.Flush();
                fileStream.Close();
                System.IO.File.Delete(downloadsPath);
            }
            // SgmN is written last and on every call, cast to the store's dryh.Vryk value type.
            this.Fngw().SetValue(((string)(fraD.xraI.qESJ(310986))), (dryh.Vryk)this.SgmN);
        }
        
        private void CopyStream(System.IO.Stream source, System.IO.Stream target)
        {
            // Copies in 4096-byte chunks until Read returns zero, writing only the count actually
            // read each time; neither stream is flushed, rewound or closed here.
            byte[] bytesRead = new byte[4096];
            int numRead;
            while (true)
            {
                numRead = source.Read(bytesRead, 0, bytesRead.Length);
                if ((numRead <= 0))
                {
                    break;
                }
                target.Write(bytesRead, 0, numRead);
            }
        }
        
        /// <summary>
        /// Probes for write access by opening and closing the file at once, and any exception, such
        /// as a lock or missing rights, gives false. OpenWrite would create a missing file, but
        /// LoadObjectData calls this only after finding that the file exists.
        /// </summary>
        private bool CanOpenForWrite(string fileName)
        {
            bool result;
            try
            {
                System.IO.FileStream fileStream = System.IO.File.OpenWrite(fileName);
                fileStream.Close();
                result = true;
            }
            catch 
            {
                result = false;
            }
            return result;
        }
        
        public override void LoadObjectData()
        {
            // Reads the keys CommitObjectData writes; the casts throw if a stored value is missing
            // or of another type.
            this.references = ((YDK.SpecGenPrefs)(((Vzv.Ezh)(this.Fngw().GetValue(((string)(fraD.xraI.qESJ(310834)))))).cFVa()));
            this.layoutStyle = ((YDg.ODS)(((Vzv.Ezh)(this.Fngw().GetValue(((string)(fraD.xraI.qESJ(310882)))))).cFVa()));
            this.fileExtension = ((string)(this.Fngw().GetValue(((string)(fraD.xraI.qESJ(310920))))));
            if ((this.Fngw().GetValue(((string)(fraD.xraI.qESJ(310966)))) != null))
            {
                string fileNameDL = this.igmh();
                // The file is rewritten when it is absent or writable; if it exists but is locked,
                // the copy on disk stays as it is and the stored bytes are skipped.
                if (((System.IO.File.Exists(fileNameDL) == false) || this.CanOpenForWrite(fileNameDL)))
                {
                    System.IO.Stream data = ((ulk.elA)(this.Fngw().GetValue(((string)(fraD.xraI.qESJ(310966)))))).Data;
                    // The stream may still sit at its end after CommitObjectData filled it, so
                    // reading starts from position zero.
                    data.Seek(0, System.IO.SeekOrigin.Begin);
                    pDn.JDx.EnsureDirectory(fileNameDL);
                    System.IO.FileStream fileStream = System.IO.File.Create(fileNameDL);
                    // The whole stream goes into one buffer sized by Length cast to int, and the
                    // code relies on a single Read returning every byte; File.Create truncates any
                    // existing file first.
                    byte[] bytesInStream = new byte[((int)(data.Length))];
                    data.Read(bytesInStream, 0, ((int)(data.Length)));
                    fileStream.Write(bytesInStream, 0, bytesInStream.Length);
                    fileStream.Flush();
                    fileStream.Close();
                }
            }
            else 
            {
                // With no stored bytes, the file is restored from the fixed source, the same copy
                // a new object makes.
                this.Fgm5();
            }
            // SgmN keeps its constructor default unless a value was stored under its key.
            if ((this.Fngw().GetValue(((string)(fraD.xraI.qESJ(310986)))) != null))
            {
                this.SgmN = ((string)(this.Fngw().GetValue(((string)(fraD.xraI.qESJ(310986))))));
            }
        }
    }
}
