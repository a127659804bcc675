namespace GVD
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Quaratia.IO;
    using K4os.Compression.LZ4.Legacy;
    using Newtonsoft.Json;

    /// <summary>
    /// Reading and writing the store's header: LZ4 (legacy framing) over JSON, in the item with id
    /// 0 that starts at page 0. Needs the K4os.Compression.LZ4.Legacy package and
    /// FileTreeSerialization.FileTreeSummaryWriter.
    /// </summary>
    public partial class dVe
    {
        private static XVU.lVX HeaderInfo()
        {
            var info = new XVU.lVX();
            info.Id = 0;
            info.StartPage = 0;
            info.PageRanges = new VNQ.sNA[] { new VNQ.sNA(0, 1) };
            return info;
        }

        partial void LoadHeader()
        {
            using (this.AcquireLock())
            using (var store = new PageStream(this, HeaderInfo(), AccessMode.Read))
            using (var lz4Stream = LZ4Legacy.Decode(store))
            using (var reader = new StreamReader(lz4Stream))
            using (var headreader = new JsonTextReader(reader))
            {
                // The header may start with a 4-byte signature (221, 169, product major and
                // minor); without it the content is read again from offset 0.
                var buffer = new byte[4];
                store.Read(buffer, 0, 4);
                if (buffer[0] != 221 || buffer[1] != 169)
                    store.Seek(0, SeekOrigin.Begin);

                this.Header = XVJ.zVk.WT3s(headreader);

                // Pages of the current header are kept so the next save can reuse them.
                if (this.accessMode != AccessMode.Read)
                    this.headerPages.AddRange(store.Pages);
            }
        }

        partial void SaveHeader()
        {
            using (this.AcquireLock())
            using (var bufferStream = new MemoryStream())
            {
                using (var lz4Out = LZ4Legacy.Encode(bufferStream, leaveOpen: true))
                using (var writer = new StreamWriter(lz4Out))
                {
                    // Plain JSON, the form LoadHeader reads back with a JsonTextReader (build A's
                    // twin writes its header with its CompactJsonWriter too).
                    FileTreeSerialization.FileTreeSummaryWriter.WriteTree(this.Header, new CompactJsonWriter(writer));
                    writer.Flush();
                }

                // The header is compressed fully in memory first, so its size is known before any
                // page is overwritten. While it is written, the free heap holds only the old
                // header's pages (less page 0), so it never takes pages items may still use.
                bufferStream.Seek(0L, SeekOrigin.Begin);
                var oldRanges = this.Header.Heap.Ranges.ToList();
                this.Header.Heap.SetRanges(ToRanges(this.headerPages.Where(p => p != 0).OrderByDescending(p => p)).ToList());
                this.headerPages.Clear();

                // The file is rounded up to a whole page first; 5000 bytes become 8192.
                if (this.stream.Length % 4096 != 0)
                    this.stream.SetLength((this.stream.Length / 4096 + 1) * 4096);

                var outStream = new PageStream(this, HeaderInfo(), AccessMode.Write);
                bufferStream.CopyTo(outStream);
                outStream.Close();
                this.FreeRanges(oldRanges);

                this.stream.Flush();
                this.headerPages.AddRange(outStream.Pages);
            }
        }

        /// <summary>
        /// Writes the store as one archive (the format lTgd and aVu.hVq read, as the readable
        /// StructuredContainer.WriteToStorage writes it): the 4-byte signature (221, 169, major,
        /// minor), the length of the LZ4-compressed JSON index, the index, then every part as CRC,
        /// length and data, in the order the index lists them. The filter picks top-level groups
        /// only; null takes every group.
        /// </summary>
        public static void rTgH(object target, object store, System.Func<string, bool> initialFilter)
        {
            var output = (Stream)target;
            var source = (dVe)store;
            fXY.SXF version = iNq.lN7.TTb0();
            output.Write(new byte[] { 221, 169, (byte)version.Major, (byte)version.Minor }, 0, 4);

            using (var index = new MemoryStream())
            {
                using (var lz4 = LZ4Legacy.Encode(index, leaveOpen: true))
                using (var writer = new JsonTextWriter(new StreamWriter(lz4)))
                {
                    long offset = 0;
                    writer.WriteStartObject();
                    writer.WritePropertyName("root");
                    WriteGroupIndex(source.Header.Root, writer, ref offset, initialFilter);
                    writer.WriteEndObject();
                    writer.Flush();
                }

                index.Seek(0L, SeekOrigin.Begin);
                output.Write(System.BitConverter.GetBytes((uint)index.Length), 0, 4);
                index.CopyTo(output);
            }

            // The same walk as WriteGroupIndex, so the data lands at the offsets the index gives.
            WriteGroupData(source.Header.Root, source, output, initialFilter);
        }

        private static IEnumerable<KeyValuePair<string, cVI.aV1>> FilterGroups(cVI.aV1 group, System.Func<string, bool> filter)
        {
            if (group.ChildGroups == null)
                return Enumerable.Empty<KeyValuePair<string, cVI.aV1>>();
            return filter == null ? group.ChildGroups : group.ChildGroups.Where(pair => filter(pair.Key));
        }

        private static void WriteGroupIndex(cVI.aV1 group, JsonWriter writer, ref long offset, System.Func<string, bool> filter)
        {
            writer.WriteStartObject();
            var children = FilterGroups(group, filter).ToList();
            if (children.Count > 0)
            {
                writer.WritePropertyName("childGroups");
                writer.WriteStartObject();
                foreach (var child in children)
                {
                    writer.WritePropertyName(child.Key, true);
                    // Only the top-level groups are filtered.
                    WriteGroupIndex(child.Value, writer, ref offset, null);
                }
                writer.WriteEndObject();
            }
            if (group.Items != null)
            {
                writer.WritePropertyName("items");
                writer.WriteStartObject();
                foreach (var item in group.Items)
                {
                    writer.WritePropertyName(item.Key, true);
                    writer.WriteValue(offset);
                    // Each part takes its CRC and length (8 bytes) and then its data.
                    offset += 8 + item.Value.Length;
                }
                writer.WriteEndObject();
            }
            writer.WriteEndObject();
        }

        private static void WriteGroupData(cVI.aV1 group, dVe source, Stream output, System.Func<string, bool> filter)
        {
            foreach (var child in FilterGroups(group, filter))
                WriteGroupData(child.Value, source, output, null);
            if (group.Items == null)
                return;
            foreach (var item in group.Items)
            {
                output.Write(System.BitConverter.GetBytes(item.Value.Crc32), 0, 4);
                output.Write(System.BitConverter.GetBytes((uint)item.Value.Length), 0, 4);
                using (Stream data = source.NC5e(item.Value.Key))
                    data.CopyTo(output);
            }
        }
    }
}
