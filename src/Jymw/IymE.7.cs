/*
 * Moves a design document between its owner and a package, in both directions. Saving copies the
 * owner's stored streams and entries into the package returned by M1XG and writes a
 * GZip-compressed PackageContext. It then saves the package and notifies the owner. Loading opens
 * a file as an HIxT package, streams the t1Zr entry into the owner's store and runs n1Wg and i1WN.
 * Depending on the load type, it then rebuilds a PackageContext from the x1Z3 entry. It finishes
 * with a version check that can roll the owner back to its previous store and name. r1Wj turns a
 * change set and per-item states into a summary text.
 */
namespace Jymw
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using AIVB;
    using Quaratia.DocumentModel.Saving;
    using Quaratia.International;
    using BODs;
    using cOam;
    using CyeG;
    using cymc;
    using dIDy;
    using eVaz;
    using EVXj;
    using fO0g;
    using Fyv4;
    using PackageStore.Entries;
    using JOtS;
    using l1pl;
    using lIcW;
    using MV8j;
    using OOa2;
    using QOEi;
    using Packaging;
    using SIc5;
    using tV0a;
    using uOlo;
    using uy1P;
    using WIxj;
    using PackageStore.Keys;
    using xOEy;
    using zVPW;

    public partial class IymE : jODF
    {
        public partial class n10V
        {
            /// <summary>
            /// Calls the owner's Nyhh hook first, then copies the owner's fixed stream into the
            /// package at t1Zr.Path. currentId is read only after the write, so it holds the
            /// owner's package id as it stands once the save is done.
            /// </summary>
            public void SaveDesignDocument()
            {
                // The using scope times the whole save, so the copy counts toward the measurement.
                using (BIAq.tIAM.Time(lLQ0.ELQe.ULf1(371244)))
                {
                    this.owner.Nyhh();
                    this.q1WO(t1Zr.Path);
                    this.currentId = this.owner.gyor().PackageId;
                }
            }

            private void V1Wc()
            {
                // The m1ZN entry is rewritten only when the state for the owner's package id
                // reports a modification. The copy below runs either way, so m1Zg ends up matching
                // m1ZN after every call.
                if (this.J10B(this.owner.gyor().PackageId).IsModified)
                {
                    this.L1Xf().xOdo(m1ZN.Path, this.M1XG());
                }

                PackageStore.Extensions.KeyHelper.CopyEntry(this.M1XG(), (KeyData)m1ZN.Path, (KeyData)m1Zg.Path);
            }

            private void X1WV()
            {
                // Only when the package lacks m1Zg is the document written and MovePackage called to
                // produce it.
                if (!this.M1XG().FIxa(m1Zg, false))
                {
                    this.L1Xf().xOdo(m1ZN.Path, this.M1XG());
                    this.MovePackage(m1ZN, m1Zg);
                }
            }

            /// <summary>
            /// Adds one pending (id, action) pair per id, all with the same action. Duplicate ids
            /// are queued again, and an empty sequence queues nothing.
            /// </summary>
            private void a1WI(IEnumerable<Guid> ids, TeamPackageAction action)
            {
                foreach (Guid guid in ids)
                {
                    this.pendingPackageActions.Add(new ValueTypes.ValuePair<Guid, TeamPackageAction>(guid, action));
                }
            }

            /// <summary>
            /// Serializes a document as a GZip-compressed PackageContext into the package stream
            /// opened at path. The writer is tied to the package and configured, then the owner's
            /// Vyhk hook gets the writer before YO0r.Save writes it. Unlike C1WL, this passes true
            /// to lOke and also runs the owner hook.
            /// </summary>
            private void X1Wy(GOad document, string[] path, HIxT package)
            {
                using (Stream stream = lIcW.StreamExtensions.CreateGZipOutput(package.nIxn(path, null)))
                {
                    PackageContext writer = new PackageContext(document, null);
                    writer.pOkf(package);
                    writer.lOke(true);
                    writer.QOkN();
                    this.owner.Vyhk(writer, document);
                    fO0g.YO0r.Save(writer, stream);
                }
            }

            /// <summary>
            /// Copies each key returned by the owner's zyht into the package through B1WU, in the
            /// order zyht yields them.
            /// </summary>
            private void P1W1()
            {
                foreach (KeyData key in this.owner.zyht())
                {
                    this.B1WU(key);
                }
            }

            /// <summary>
            /// Package keys get a stream at their package-root path in M1XG, and HIxT.pIx2 fills it
            /// from the owner store's header entry and store. Other keys are copied byte-for-byte
            /// from the owner's store to the same path, unless cIrR.kIrC.uIgx accepts the key, in
            /// which case nothing is written.
            /// </summary>
            private void B1WU(KeyData key)
            {
                if (PackageStore.Extensions.KeyHelper.IsPackage(key))
                {
                    string[] path = NOtZ.aOdy(PackageStore.Extensions.KeyHelper.PackageRootPath(key.Path));
                    using (Stream stream = this.M1XG().nIxn(path, null))
                    {
                        HIxT.pIx2(this.owner.GyhJ().NOwT().Header.rINm(key, false), this.owner.GyhJ().NOwT(), stream, null);
                    }

                    // Returning here keeps a package key from also being copied as a plain entry
                    // below.
                    return;
                }

                if (!cIrR.kIrC.uIgx(key))
                {
                    string[] path = NOtZ.aOdy(key.Path);
                    using (Stream stream2 = this.owner.GyhJ().FOEE((AOEI)key))
                    {
                        using (Stream stream3 = this.M1XG().nIxn(path, null))
                        {
                            stream2.CopyTo(stream3);
                        }
                    }
                }
            }

            /// <summary>
            /// Reads the owner-store entry whose key is built from two empty Guids and N1X8, and
            /// copies it unchanged into the package at the given path.
            /// </summary>
            private void q1WO(string[] path)
            {
                using (Stream stream = this.owner.GyhJ().FOEE(AOEI.Create(Guid.Empty, Guid.Empty, N1X8)))
                {
                    using (Stream stream2 = this.M1XG().nIxn(path, null))
                    {
                        stream.CopyTo(stream2);
                    }
                }
            }

            /// <summary>
            /// Works only for items that are ky16. Any other type throws InvalidCastException, and
            /// null fails when ly1J is called.
            /// </summary>
            private static List<Guid> R1WA(object item)
            {
                return ((ky16)item).ly1J();
            }

            /// <summary>
            /// While e1ZG is set, the save is not done; only q1ZE is raised and the method returns.
            /// Otherwise the owner's Xyhx runs, settings are copied if asked, and e1Xt is written
            /// compressed to x1Z3. The package is then saved and the owner's byhr hook runs last.
            /// </summary>
            public void C1WL(bool updateSettings = true)
            {
                if (this.e1ZG)
                {
                    this.q1ZE = true;
                    return;
                }

                this.owner.Xyhx();
                if (updateSettings)
                {
                    this.e1Xt().DocumentSettings = this.owner.DocumentSettings;
                }

                // Disposing this stream at the end of the using block completes the GZip output
                // before M1XG().Save() runs below.
                using (Stream stream = lIcW.StreamExtensions.CreateGZipOutput(this.M1XG().nIxn(x1Z3, null)))
                {
                    OOa2.PackageContext foaJ = new OOa2.PackageContext(this.e1Xt(), null);
                    foaJ.lOke(false);
                    foaJ.pOkf(this.M1XG());
                    foaJ.QOkN();
                    fO0g.YO0r.Save(foaJ, stream);
                }

                this.M1XG().Save();
                this.owner.byhr();
            }

            /// <summary>
            /// Returns false with error set when the file fails the w1pk check, or when a loading
            /// handler cancels. It also returns false, without an error text, when no version is
            /// found. Only Open and Upgrade keep the package by handing it to h1XE; Import closes
            /// it.
            /// </summary>
            public bool x1WF(string fileName, out string error, TeamLoadType loadType)
            {
                HIxT package = new HIxT(File.Open(fileName, FileMode.Open), Quaratia.IO.AccessMode.ReadWrite, true);
                this.L1Xf()?.Reset();
                error = "";
                if (l1pl.H1pK.w1pk(new FileInfo(fileName)))
                {
                    error = eIcP.AIc8(ValderoErrorType.OpenFileReadOnly, "", "");
                    return false;
                }

                // Handlers of the owner's Gymv event can set Cancel, and their message becomes the
                // error returned to the caller.
                MymN loadingArgs = new MymN(fileName);
                this.owner.Gymv(loadingArgs);
                if (loadingArgs.Cancel)
                {
                    error = loadingArgs.Wym1();
                    return false;
                }

                // The current store and name are captured before Xyhx and kymt replace them, so
                // the version failure below can hand them back to the owner.
                QOEi.NOEb previousStore = this.owner.GyhJ();
                string previousName = this.owner.Byoa;
                this.owner.Xyhx();
                this.owner.FileName = fileName;
                this.owner.kymt();
                // The t1Zr entry of the opened file is copied into the new store's root entry, at
                // a path that is looked up from a resource.
                using (Stream stream = package.gLD9(t1Zr))
                {
                    using (Stream stream2 = this.owner.GyhJ().NOwT().PIxv(lLQ0.ELQe.ULf1(229136), null))
                    {
                        stream.CopyTo(stream2);
                    }
                }

                this.n1Wg(package, true);
                this.i1WN(package, true);
                // Open resets the owner with QyhT and zyoT(false), rebuilds the context from x1Z3,
                // then calls jyhO(true) and raises a FileLoad change. Import only calls Eyh1.
                // Upgrade calls Eyh1 and then does the same context rebuild as Open, without the
                // reset or the oymQ call. Any other value throws.
                switch (loadType)
                {
                    case TeamLoadType.Open:
                        this.owner.QyhT();
                        this.owner.zyoT(false);
                        using (Stream stream3 = lIcW.StreamExtensions.CreateGZipInput(package.gLD9(x1Z3)))
                        {
                            // The loaded context is bound to the owner's document before
                            // references are resolved. After xOkM and kOkq, its jOk6 result is
                            // passed to y1Xd; Upgrade repeats this exact order.
                            PackageContext foaJ = (PackageContext)YO0r.Load(stream3, 72.0, false);
                            foaJ.GOkA(this.owner.gyor());
                            PackageContext.ResolveReferences(foaJ, false);
                            foaJ.xOkM();
                            foaJ.kOkq();
                            this.y1Xd(foaJ.jOk6());
                        }

                        this.owner.jyhO(true);
                        this.owner.oymQ(DocumentChangeAction.FileLoad);
                        break;
                    case TeamLoadType.Import:
                        this.owner.Eyh1(DocumentChangeAction.FileLoad, true, false);
                        break;
                    case TeamLoadType.Upgrade:
                        this.owner.Eyh1(DocumentChangeAction.FileLoad, true, false);
                        using (Stream stream4 = lIcW.StreamExtensions.CreateGZipInput(package.gLD9(x1Z3)))
                        {
                            PackageContext foaJ2 = (PackageContext)YO0r.Load(stream4, 72.0, false);
                            foaJ2.GOkA(this.owner.gyor());
                            PackageContext.ResolveReferences(foaJ2, false);
                            foaJ2.xOkM();
                            foaJ2.kOkq();
                            this.y1Xd(foaJ2.jOk6());
                        }

                        this.owner.jyhO(true);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(lLQ0.ELQe.ULf1(371284));
                }

                string message;
                TV0l version;
                c1Ws(package, out version, out message);
                // Only a null version aborts here. The owner gets back the store and name captured
                // earlier, and byhr still runs before false is returned.
                if (version == null)
                {
                    this.owner.Jyh2(previousStore);
                    this.owner.Byoa = previousName;
                    this.owner.byhr();
                    return false;
                }

                this.owner.xyoU(version);
                switch (loadType)
                {
                    case TeamLoadType.Open:
                    case TeamLoadType.Upgrade:
                        this.currentText = fileName;
                        this.h1XE(package);
                        this.owner.byhr();
                        break;
                    case TeamLoadType.Import:
                        package.Close(false);
                        break;
                }

                return true;
            }

            /// <summary>
            /// Picks the newest update entry with J1W9. With no entry, it returns false with a
            /// localized message and a null version. Otherwise it reads the entry's GZip content
            /// through ReadUpdateInfo, which supplies the returned flag, the message and the final
            /// version. The package must be an HIxT, or the cast throws.
            /// </summary>
            public static bool c1Ws(object package, out TV0l version, out string message)
            {
                EntryInfo entry = J1W9(package);
                if (entry == null)
                {
                    message = sIVi.UIVh(lLQ0.ELQe.ULf1(371334));
                    version = null;
                    return false;
                }

                KeyData key = entry.Key;
                version = TV0l.NV0k(mVap.Last<string>((IList<string>)key.Path));
                bool flag;
                using (Stream stream = lIcW.StreamExtensions.CreateGZipInput(((HIxT)package).gLD9(entry.Key)))
                {
                    flag = PackageUtilities.ReadUpdateInfo(stream, false, out message, out version);
                }

                return flag;
            }

            /// <summary>
            /// Returns null when Q1Wd yields no entries. Otherwise each entry's version is parsed
            /// from the last segment of its key path, and the entry with the greatest one is kept,
            /// starting from the AV0J baseline. The comparison is strict, so for parsed versions v1
            /// &lt; v2 == v3 the second entry wins. If none beats the baseline, entries[0] is
            /// returned.
            /// </summary>
            private static EntryInfo J1W9(object package)
            {
                List<EntryInfo> entries = mVap.lVD1<EntryInfo>(Q1Wd(package));
                if (mVap.owv(entries))
                {
                    return null;
                }

                TV0l newestVersion = TV0l.AV0J();
                EntryInfo newest = entries[0];
                foreach (EntryInfo entry in entries)
                {
                    TV0l version = TV0l.NV0k(mVap.Last<string>((IList<string>)entry.Key.Path));
                    if (version > newestVersion)
                    {
                        newestVersion = version;
                        newest = entry;
                    }
                }

                return newest;
            }

            /// <summary>
            /// Yields one name per id, in the same order. An id missing from the document gets a
            /// fixed fallback string, so the array length always equals the number of ids.
            /// </summary>
            public string[] m1WH(IEnumerable<Guid> ids, DesignDocument document)
            {
                List<string> list = new List<string>();
                foreach (Guid guid in ids)
                {
                    mOlh item = document.gODS(guid);
                    list.Add(item != null ? item.SOlJ() : lLQ0.ELQe.ULf1(30002));
                }

                return list.ToArray();
            }

            /// <summary>
            /// After logging the id count, w1XI builds the change set. Bynm then receives every id
            /// from Jynd that was not requested. For example, requested {a, b} with Jynd {a, b, c}
            /// passes {c}.
            /// </summary>
            public void X1WT(IEnumerable<Guid> ids, out byv5 changes)
            {
                this.A10A(lLQ0.ELQe.ULf1(371412) + mVap.Count(ids).ToString());
                List<Guid> remaining = new List<Guid>();
                changes = w1XI(ids);
                remaining.AddRange(changes.Jynd());
                PVPe<Guid> set = new PVPe<Guid>(remaining);
                set.Remove(ids);
                changes.Bynm(set);
            }

            /// <summary>
            /// Builds a summary: the optional comment, a header, then one line per flagged
            /// category, per changed requested id and per added item, then a footer. headerLength
            /// is taken after the header; if nothing is appended before the footer, the comment is
            /// returned unchanged.
            /// </summary>
            public string r1Wj(string comment, bool isUpdate, IEnumerable<Guid> ids, byv5 changes, bool markAllAdded)
            {
                IEnumerable<mOlh> addedItems = changes.kyno();
                StringBuilder builder = new StringBuilder();
                string modifiedLabel = sIVi.UIVh(lLQ0.ELQe.ULf1(371476));
                if (StringExtensions.IsNotNullOrEmpty(comment))
                {
                    builder.Append(comment);
                    builder.Append(lLQ0.ELQe.ULf1(102070));
                }

                builder.Append(lLQ0.ELQe.ULf1(371498));
                builder.Append(isUpdate ? sIVi.UIVh(lLQ0.ELQe.ULf1(371592)) : sIVi.UIVh(lLQ0.ELQe.ULf1(371534)));
                int headerLength = builder.Length;
                // Each flag that is true on the change set adds one line in the shared format: the
                // modified label paired with that category's label.
                if (changes.fynx())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(98534))));
                }

                if (changes.lynN())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(79536))));
                }

                if (changes.JynI())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(371672))));
                }

                if (changes.vynU())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(371712))));
                }

                if (changes.aynM())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(371748))));
                }

                if (changes.FynF())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(371808))));
                }

                if (changes.Yyv2())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(371846))));
                }

                if (changes.YynH())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(36572))));
                }

                if (changes.Uynb())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(149582))));
                }

                if (changes.YynY())
                {
                    builder.Append(string.Format(lLQ0.ELQe.ULf1(371642), modifiedLabel, sIVi.UIVh(lLQ0.ELQe.ULf1(371876))));
                }

                // An id with no state, or whose state passes Gyee, gets the first label. An
                // unmodified id is skipped, and a modified id gets modifiedLabel. markAllAdded
                // then replaces the label for every id that was not skipped. Item kind picks one
                // of three kind labels.
                foreach (Guid current in ids)
                {
                    mOlh item = this.owner.gyor().gODS(current);
                    Rye3 state = this.J10B(current);
                    string text;
                    if (state == null || state.Gyee())
                    {
                        text = sIVi.UIVh(lLQ0.ELQe.ULf1(371908));
                    }
                    else if (!state.IsModified)
                    {
                        continue;
                    }
                    else
                    {
                        text = modifiedLabel;
                    }

                    if (markAllAdded)
                    {
                        text = sIVi.UIVh(lLQ0.ELQe.ULf1(371926));
                    }

                    string kind = item.fOl5();
                    string kindLabel;
                    if (kind == lLQ0.ELQe.ULf1(12554))
                    {
                        kindLabel = sIVi.UIVh(lLQ0.ELQe.ULf1(371954));
                    }
                    else if (kind == lLQ0.ELQe.ULf1(2338))
                    {
                        kindLabel = sIVi.UIVh(lLQ0.ELQe.ULf1(371970));
                    }
                    else
                    {
                        kindLabel = sIVi.UIVh(lLQ0.ELQe.ULf1(371996));
                    }

                    builder.Append(string.Format(lLQ0.ELQe.ULf1(372020), text, kindLabel, item.SOlJ()));
                }

                // Items from the change set's added list always get the same added label, with the
                // same kind mapping and line format as above.
                foreach (mOlh addedItem in addedItems)
                {
                    string addedLabel = sIVi.UIVh(lLQ0.ELQe.ULf1(372066));
                    string kind = addedItem.fOl5();
                    string kindLabel;
                    if (kind == lLQ0.ELQe.ULf1(12554))
                    {
                        kindLabel = sIVi.UIVh(lLQ0.ELQe.ULf1(371954));
                    }
                    else if (kind == lLQ0.ELQe.ULf1(2338))
                    {
                        kindLabel = sIVi.UIVh(lLQ0.ELQe.ULf1(371970));
                    }
                    else
                    {
                        kindLabel = sIVi.UIVh(lLQ0.ELQe.ULf1(371996));
                    }

                    builder.Append(string.Format(lLQ0.ELQe.ULf1(372020), addedLabel, kindLabel, addedItem.SOlJ()));
                }

                // num is taken before the footer is appended, so comparing it with headerLength
                // shows whether any category or item line was written.
                int num = builder.Length;
                builder.Append(lLQ0.ELQe.ULf1(372088));
                return (headerLength == num) ? comment : builder.ToString();
            }
        }
    }
}
