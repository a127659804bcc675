/*
 * Wraps the backing store passed to the constructor and layers a few derived keys over it: reads
 * go through sCnb, presence tests through CCnO and writes through GCn3, and each of these
 * special-cases the same small set of keys before falling back to the store. One key is resolved
 * from stored formats, a file list or the subclass's raw bitmap; another opens the first listed
 * file as a stream; another parses texts that StoreImage wrote; one reads a stored twin key. The
 * type indexer and HBbi key entries by the type's full name, and subclasses supply image
 * conversion, image storage and the native object.
 */
namespace NxZH
{
    public abstract partial class yxZd : UtL.Wtj, ttR.INativeWrapper
    {
        /// <summary>
        /// Backing store shared by every member; any key not intercepted below is read from and
        /// written to it directly.
        /// </summary>
        private readonly NxZx.FxZs values;
        public abstract object NativeObject { get; }
        protected abstract object UCdc(object source, bool asStream);
        protected abstract void GCdF(string key, ox7b.IImage texture);
        protected abstract object aCd5();

        protected yxZd(NxZx.FxZs values)
        {
            this.values = values;
        }

        public object this[string key]
        {
            get
            {
                // Asking CCnO first lets derived keys count as present, and an absent key yields
                // null instead of reaching sCnb.
                if (this.CCnO(key))
                    return this.sCnb(key);
                return null;
            }
            set
            {
                this.GCn3(key, value);
            }
        }
        
        public object this[System.Type type]
        {
            get
            {
                return this.HBbi(type);
            }
            set
            {
                this.UBbK(type, value);
            }
        }
        
        public object HBbi(System.Type type)
        {
            // Unlike the string indexer, this reads through sCnb without a CCnO check first.
            return this.sCnb(type.FullName);
        }
        
        private static object CreateSource(object name, object fallback, System.Collections.Generic.List<byte[]> mips)
        {
            // When no typed text is stored the plain text becomes the source, and the flag passed
            // on is false; for example a null typed text with plain text "x" parses "x" with the
            // flag false.
            object source = name;
            if (name == null)
                source = fallback;
            return HJC.CsvHelper.CSVParse(fallback = source, !string.IsNullOrEmpty((string)name), mips);
        }

        private void StoreImage(NJk.BJN[][] layers)
        {
            string str;
            System.Collections.Generic.List<byte[]> mips;
            string extension;
            // Writes the plain text and typed text under the two keys that the table branch of
            // sCnb reads back; the mip list is stored only when PTqx accepts it.
            HJC.CsvHelper.CSVSerialize(layers, out str, out extension, out mips, out System.IO.Stream stream);
            this.values.GCn3(wxDc.FxDB.bJku(114204), str);
            this.values.GCn3(wxDc.FxDB.bJku(563964), extension);
            if (Wgh.zgc.PTqx<byte[]>(mips))
                this.values.GCn3(wxDc.FxDB.bJku(563988), mips);
        }

        private object OpenSource(bool asStream)
        {
            // Only the first path of the stored string array is used; callers test for the list
            // key before calling.
            string fileName = ((string[])this.values.sCnb(wxDc.FxDB.bJku(189814)))[0];
            if (!IVT.HVG.qTxo(fileName))
                return null;
            // Depending on the two HVG checks, either null is returned, the path itself is
            // returned, or the file is opened.
            if (IVT.HVG.yTxF(fileName))
                return fileName;

            using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open)) {
                // The file stream is disposed when the using block ends, so its bytes are copied
                // into a stream from WClT that the caller can still read.
                if (asStream) {
                    System.IO.Stream copy = AppRuntime.AppHost.Services.WClT();
                    KVB.pVo.dT37(stream, copy);
                    return copy;
                }
                try {
                    ox7b.IImage texture = AppRuntime.AppHost.DebugConsole.rCxk(stream, false, true);
                    texture.Name = fileName;
                    return texture;
                } catch (System.ArgumentException) {
                    // If the file cannot be read as an image, the path is returned when qTxo still
                    // accepts it, otherwise null.
                    return IVT.HVG.qTxo(fileName) ? fileName : null;
                }
            }
        }

        private bool HasImageData()
        {
            // True when any one of the three keys is stored; the table key branches of sCnb and
            // CCnO both depend on this.
            return this.values.CCnO(wxDc.FxDB.bJku(80194))  || this.values.CCnO(wxDc.FxDB.bJku(563964))
                        || this.values.CCnO(wxDc.FxDB.bJku(114204));
        }

        /// <summary>
        /// Reads a key as CCnO tests it. The derived keys are worked out from the stored ones: the
        /// image key from an image stored under it, the first dropped file (OpenSource), a bitmap
        /// or image stream the subclass turns into an image (UCdc), or the subclass's raw bitmap
        /// (aCd5); the file key opens the first dropped file as a stream; the table key parses
        /// the texts StoreImage wrote (the typed text when there is one, else the plain text),
        /// with their images; the alias key reads its stored twin. Any other key reads the store.
        /// </summary>
        public object sCnb(string key)
        {
            if (key == wxDc.FxDB.bJku(66654)) {
                if (this.values.CCnO(key))
                    return this.values.sCnb(key);
                if (this.values.CCnO(wxDc.FxDB.bJku(189814)))
                    return this.OpenSource(false);
                // The formats are tried in this order, and a format whose UCdc result is null
                // falls through to the next one.
                foreach (string format in new string[] { wxDc.FxDB.bJku(18688), wxDc.FxDB.bJku(563840), wxDc.FxDB.bJku(563790) }) {
                    object image;
                    if (this.values.CCnO(format) && (image = this.UCdc(this.values.sCnb(format), false)) != null)
                        return image;
                }
                if (this.values.CCnO(wxDc.FxDB.bJku(561326)))
                    return this.aCd5();
                return null;
            }
            if (key == wxDc.FxDB.bJku(68528))
                return this.CCnO(key) ? this.OpenSource(true) : null;
            if (key == wxDc.FxDB.bJku(116922)) {
                if (!this.HasImageData())
                    return null;
                object typed = this.values.CCnO(wxDc.FxDB.bJku(563964)) ? this.values.sCnb(wxDc.FxDB.bJku(563964)) : null;
                object plain = this.values.CCnO(wxDc.FxDB.bJku(114204)) ? this.values.sCnb(wxDc.FxDB.bJku(114204)) : this.values.sCnb(wxDc.FxDB.bJku(80194));
                System.Collections.Generic.List<byte[]> mips = this.values.CCnO(wxDc.FxDB.bJku(563988)) ? (System.Collections.Generic.List<byte[]>)this.values.sCnb(wxDc.FxDB.bJku(563988)) : null;
                return CreateSource(typed, plain, mips);
            }
            if (key == wxDc.FxDB.bJku(208346))
                return this.values.sCnb(wxDc.FxDB.bJku(198554));
            return this.values.sCnb(key);
        }

        public bool CCnO(string key)
        {
            string[] paths;
            if (key == wxDc.FxDB.bJku(66654))
                return Wgh.zgc.WTqi<string>(new string[] { wxDc.FxDB.bJku(18688), wxDc.FxDB.bJku(563840), wxDc.FxDB.bJku(563790), wxDc.FxDB.bJku(80194), wxDc.FxDB.bJku(189814) }, new YgM.igb<string, bool>(this.HasValue))
                    || this.values.CCnO(key);
            if (key == wxDc.FxDB.bJku(68528)) {
                if (!this.values.CCnO(wxDc.FxDB.bJku(189814)))
                    return false;
                if ((paths = (string[])this.values.sCnb(wxDc.FxDB.bJku(189814))).Length == 0)
                    return false;
                string path = paths[0];
                int lastIndexOf;
                // A path with no dot is rejected; for "a/b.c" the text after the last dot, "c", is
                // compared exactly against the expected extension.
                if ((lastIndexOf = path.LastIndexOf('.')) == -1)
                    return false;
                string str = path.Substring(lastIndexOf + 1);
                return str == wxDc.FxDB.bJku(24142);
            }
            if (key == wxDc.FxDB.bJku(116922))
                return this.HasImageData() || this.CCnO(wxDc.FxDB.bJku(66654));
            if (key == wxDc.FxDB.bJku(208346))
                return this.values.CCnO(wxDc.FxDB.bJku(198554));
            return this.values.CCnO(key);
        }

        public void GCn3(object value)
        {
            // The key is the runtime type's full name, so a null value throws at GetType before
            // anything is stored.
            this.GCn3(value.GetType().FullName, value);
        }

        public void GCn3(string key, object value)
        {
            ox7b.IImage texture;
            // Null writes are ignored, so a key cannot be cleared by assigning null.
            if (value == null)
                return;
            // Any image goes to the subclass through GCdF, whatever the key, before the
            // key-specific cases are checked.
            if ((texture = value as ox7b.IImage) != null) {
                this.GCdF(key, texture);
                return;
            }
            // Strings under this key have their line breaks replaced; the table key is serialized
            // through StoreImage, and non-image values for the image key are dropped.
            if (key == wxDc.FxDB.bJku(80194))
                this.values.GCn3(key, global::MelsaVan.StringExtensions.ReplaceLineBreaks((string)value));
            else if (key == wxDc.FxDB.bJku(116922))
                this.StoreImage(value as NJk.BJN[][]);
            else if (key != wxDc.FxDB.bJku(66654))
                this.values.GCn3(key, value);
        }

        public void UBbK(System.Type type, object value)
        {
            this.GCn3(type.FullName, value);
        }
        
        public System.Collections.Generic.IEnumerable<string> PCnm()
        {
            // Only keys held in the backing store are listed; a derived key appears only if it was
            // also stored.
            return this.values.PCnm();
        }

        private bool HasValue(string key)
        {
            // Used as the predicate that WTqi applies to the candidate keys for the image key in
            // CCnO.
            return this.values.CCnO(key);
        }
    }
}
