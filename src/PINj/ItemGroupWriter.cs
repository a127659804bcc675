/*
 * Serializes an index tree through a writer cast to nVp3. WriteIndex writes the root ItemGroup and
 * then the heap's page ranges, and WriteGroup recurses through child groups, handing each entry to
 * WriteItem, which in turn calls WriteKey. Every method opens its own aVpW scope in a using block,
 * so the scope is disposed even if writing throws partway. The order of calls inside each method
 * fixes the order of fields in the output, so a reader of this format depends on it.
 */
using PackageStore.Entries;
using PackageStore.Keys;
using rINE;
using nIFf;
using pIcB;
using DINx;
using UVpG;
using lLQ0;
using System.Collections.Generic;

namespace PINj
{
    public static class ItemGroupWriter
    {
        /// <summary>
        /// Item and writer are typed object and cast on each use, so an item that is not an
        /// EntryInfo throws InvalidCastException. Fields are written in a fixed order: key, Id,
        /// formatted LastWriteTime, page ranges, optional StartPage, Length, Crc32.
        /// </summary>
        public static void WriteItem(this object item, object writer)
        {
            using (((nVp3)(writer)).aVpW())
            {
                ((nVp3)(writer)).vLDT(ELQe.ULf1(229482), true);
                ((PackageStore.Keys.KeyData)(((EntryInfo)(item)).Key)).WriteKey(writer);

                ((nVp3)(writer)).dVpC(ELQe.ULf1(229492), ((EntryInfo)(item)).Id, true);
                ((nVp3)(writer)).DVp7(ELQe.ULf1(229500), ((EntryInfo)(item)).LastWriteTime.ToString(ELQe.ULf1(229530)), true, true);

                ((nVp3)(writer)).vLDT(ELQe.ULf1(229536), true);

                // The outer tVpX scope wraps the whole PageRanges list. Each range gets its own
                // inner tVpX scope holding DIFX then pIFZ, the same two-value layout WriteHeap
                // uses for heap ranges.
                using (((nVp3)(writer)).tVpX())
                {
                    foreach (var range in ((EntryInfo)(item)).PageRanges)
                    {
                        using (((nVp3)(writer)).tVpX())
                        {
                            ((nVp3)(writer)).tLDj(range.DIFX, false);
                            ((nVp3)(writer)).tLDj(range.pIFZ, false);
                        }
                    }
                }

                var startPage = ((EntryInfo)(item)).StartPage;
                // When StartPage has no value, nothing at all is written for it, not even its
                // label, so that field is optional in the output.
                if (startPage.HasValue)
                {
                    ((nVp3)(writer)).dVpC(ELQe.ULf1(229560), ((EntryInfo)(item)).StartPage.Value, true);
                }

                ((nVp3)(writer)).dVpC(ELQe.ULf1(229582), ((EntryInfo)(item)).Length, true);
                ((nVp3)(writer)).dVpC(ELQe.ULf1(229598), ((EntryInfo)(item)).Crc32, true);
            }
        }

        public static void WriteKey(this KeyData key, object writer)
        {
            using (((nVp3)(writer)).aVpW())
            {
                ((nVp3)(writer)).vLDT(ELQe.ULf1(229612), true);
                
                using (((nVp3)(writer)).tVpX())
                {
                    // Path segments are written inside one tVpX scope in enumeration order, so
                    // their order in key.Path is kept.
                    foreach (var path in key.Path)
                    {
                        ((nVp3)(writer)).tLDj(path, true);
                    }
                }
            }
        }

        public static void WriteIndex(this object index, object writer)
        {
            using (((nVp3)(writer)).aVpW())
            {
                ((nVp3)(writer)).vLDT(ELQe.ULf1(229624), true);
                ((ItemGroup)(((fING)(index)).Root)).WriteGroup(writer);

                ((nVp3)(writer)).vLDT(ELQe.ULf1(229636), true);
                // Written inside the same aVpW scope as the root group and after it, so the group
                // tree always precedes the heap.
                WriteHeap(((fING)(index)).Heap, writer);
            }
        }

        public static void WriteHeap(this object heap, object writer)
        {
            using (((nVp3)(writer)).aVpW())
            {
                ((nVp3)(writer)).vLDT(ELQe.ULf1(229648), true);

                using (((nVp3)(writer)).tVpX())
                {
                    foreach (var range in ((pIcB.PageRangeList)(heap)).Ranges)
                    {
                        using (((nVp3)(writer)).tVpX())
                        {
                            ((nVp3)(writer)).tLDj(((KIFQ)(range)).DIFX, false);
                            ((nVp3)(writer)).tLDj(((KIFQ)(range)).pIFZ, false);
                        }
                    }
                }
            }
        }

        public static void WriteGroup(this object group, object writer)
        {
            using (((nVp3)(writer)).aVpW())
            {
                ((nVp3)(writer)).DVp7(ELQe.ULf1(73560), ((ItemGroup)(group)).Name, true, true);

                // ChildGroups
                ((nVp3)(writer)).vLDT(ELQe.ULf1(229664), true);

                // A null ChildGroups is written with MLDb in place of a nested scope. This keeps a
                // null dictionary distinct from an empty one, which still produces an empty aVpW
                // scope.
                if (((ItemGroup)(group)).ChildGroups == null)
                {
                    ((nVp3)(writer)).MLDb();
                }
                else
                {
                    using (((nVp3)(writer)).aVpW())
                    {
                        foreach (var child in ((ItemGroup)(group)).ChildGroups)
                        {
                            ((nVp3)(writer)).vLDT(((KeyValuePair<string, ItemGroup>)(child)).Key, true);
                            // Recursion mirrors the group tree: each child's dictionary key is
                            // written with vLDT just before that child's own scope.
                            WriteGroup(((KeyValuePair<string, ItemGroup>)(child)).Value, writer);
                        }
                    }
                }

                // Items
                ((nVp3)(writer)).vLDT(ELQe.ULf1(188832), true);

                if (((ItemGroup)(group)).Items == null)
                {
                    ((nVp3)(writer)).MLDb();
                }
                else
                {
                    using (((nVp3)(writer)).aVpW())
                    {
                        foreach (var child in ((ItemGroup)(group)).Items)
                        {
                            ((nVp3)(writer)).vLDT(((KeyValuePair<string, EntryInfo>)(child)).Key, true);
                            // Each entry follows its dictionary key, so the Items key is stored
                            // separately from the KeyData path that WriteItem emits through
                            // WriteKey.
                            WriteItem(((KeyValuePair<string, EntryInfo>)(child)).Value, writer);
                        }
                    }
                }
            }
        }
        }
}
