/*
 * Nested class tFx moves a design document in and out of its package file. OqYA serializes the
 * current container into the package's Wqc6 part and saves the file. sqY6 opens another file,
 * copies a part into the document package, loads it and checks its version entry; if that check
 * fails it puts back the previous package and name. zqYs and vqYK read and rewrite the listing
 * that holds version entries, and the remaining methods build change reports and expand id sets.
 * Both save and open release the document's file lock first and renew it only after the file has
 * been written or loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Quaratia.DocumentModel.Saving;
using Quaratia.International;
using Quaratia.IO;
using Aj8;
using BGc;
using CRD;
using DfF;
using FHt;
using fraD;
using fryx;
using HfI;
using hUM;
using Kfo;
using MzC;
using otd;
using Otu;
using Qzj;
using Tjk;
using UfB;
using Platform.Versioning;
using xiV;
using Storage;

namespace gD8
{
    public partial class eDa : hryb, IDisposable
    {
        public partial class tFx
        {
            /// <summary>
            /// When gqcs is set, this only sets xqcx and writes nothing, so the save is recorded
            /// instead of done. Otherwise it releases the lock, saves the container, commits with
            /// Eqns().Save() and then renews the lock.
            /// </summary>
            public void OqYA(bool a = true)
            {
                if (gqcs)
                {
                    xqcx = true;
                }
                else
                {
                    Uqc7.ReleaseFileLock();
                    if (a)
                    {
                        // The default a = true copies the document settings into Dqnm(); passing
                        // false leaves Dqnm()'s current settings in place.
                        Dqnm().DocumentSettings = Uqc7.DocumentSettings;
                    }
                    If0 file = Eqns();
                    string[] paths = Wqc6;
                    DateTime? dateTime = null;
                    // The container is written to the Wqc6 paths, which are the same paths sqY6
                    // reads back when it loads a container.
                    Stream stream = sf9.b2ys(file.U2FR(paths, dateTime));
                    try
                    {
                        // The container is built from Dqnm() and configured by these three calls
                        // before the serializer runs.
                        ezw container = new ezw(Dqnm(), null);
                        container.Gn7W(false);
                        container.kn7T(Eqns());
                        container.Dn7n();
                        vlv.Wlh.Save(container, stream);
                    }
                    finally
                    {
                        // The stream is disposed even when Save throws, and always before
                        // Eqns().Save() commits the file.
                        if (stream != null)
                        {
                            ((System.IDisposable)stream).Dispose();
                        }
                    }
                    Eqns().Save();
                    Uqc7.RenewFileLock();
                }
            }

            /// <summary>
            /// This returns false with text in b when the file fails the LqyM check or a handler
            /// cancels the open. It also returns false when no version entry is found, but then b
            /// stays empty. When c is true the container is fully loaded and the file stays open.
            /// When c is false it calls Reload and closes the file at the end.
            /// </summary>
            public bool sqY6(string a, out string b, bool c = true)
            {
                string path = a;
                If0 file = new If0(File.Open(path, FileMode.Open), AccessMode.ReadWrite, true);
                b = "";
                // On this branch b gets the OpenFileReadOnly error message and the document is
                // left untouched.
                if (i7U.c7J.LqyM(new FileInfo(a)))
                {
                    b = global::Quaratia.International.MessageText.GetValderoErrorMessage(ValderoErrorType.OpenFileReadOnly, "", "");
                    return false;
                }
                UDM.VDs openArgs = new UDM.VDs(a);
                // Handlers may set Cancel on openArgs, and Mgh3 then supplies the text returned in
                // b.
                Uqc7.OnWidgetsUpdated(openArgs);
                if (openArgs.Cancel)
                {
                    b = openArgs.Mgh3();
                    return false;
                }
                // The current package and name are kept so the failure branch below can restore
                // them.
                RjA previousStore = Uqc7.DocPackage;
                string previousName = Uqc7.lgKP;
                Uqc7.ReleaseFileLock();
                Uqc7.FileName = a;
                Uqc7.xgh9();

                // This copies the Jqc2 part of the opened file into a new entry of the now-current
                // DocPackage.
                using (Stream stream = file.BF6H(Jqc2))
                {
                    DateTime? dateTime = null;
                    using Stream stream2 = Uqc7.DocPackage.lYMu().X2Fl(xraI.qESJ(223468), dateTime);

                    stream.CopyTo(stream2);
                }

                zqYR(file, true);
                CqYi(file, true);
                if (c)
                {
                    Uqc7.KgoF();
                    Uqc7.IsTemporary = false;

                    using (Stream stream3 = sf9.F2yx(file.BF6H(Wqc6)))
                    {
                        // The container loaded from the Wqc6 part is attached to agK7(), and its
                        // Rn78() result, cast to ttG.qtq, is passed to UqnU.
                        ezw container = (ezw)vlv.Wlh.Load(stream3, 72d, false);
                        container.sn7R(Uqc7.agK7());
                        ezw.pn7F(container, false);
                        container.jn7i();
                        container.Jn73();
                        UqnU((ttG.qtq)container.Rn78());
                    }
                    Uqc7.LoadDocumentSettings(true);
                    Uqc7.OnDocumentChanged(DocumentChangeAction.FileLoad);
                }
                else
                {
                    Uqc7.Reload(DocumentChangeAction.FileLoad, true, c);
                }
                // The version is read only after loading. The message from zqYs is not passed on
                // to b.
                zqYs(file, out VersionNumber version, out string message);
                if (version == null)
                {
                    // When no version is found, the saved package and name are restored and the
                    // lock is renewed, so the caller sees the earlier document.
                    Uqc7.DocPackage = previousStore;
                    Uqc7.lgKP = previousName;
                    Uqc7.RenewFileLock();
                    return false;
                }
                Uqc7.CgKY(version);
                if (c)
                {
                    // Only when c is true does the file stay open: it is handed to mqnx and its
                    // path is kept in Eqcj.
                    Eqcj = path;
                    mqnx(file);
                    Uqc7.RenewFileLock();
                }
                else
                {
                    file.Close(false);
                }
                return true;
            }

            /// <summary>
            /// a must be an If0, because the cast below throws for any other type. An empty listing
            /// gives b = null, a localized message and false. Otherwise each entry's last path
            /// segment is parsed as a version, starting from the B2gK() baseline. Because the test
            /// is a strict &gt;, equal versions keep the earlier entry, and items[0] stays selected
            /// if none beats the baseline.
            /// </summary>
            public static bool zqYs(object a, out VersionNumber b, out string c)
            {
                List<Rf8> items = jHD.c2ed<Rf8>(GqYZ(a));
                if (jHD.pqo(items))
                {
                    b = null;
                    c = nf1.i2JE(xraI.qESJ(363204));
                    return false;
                }
                VersionNumber newest = VersionNumber.B2gK();
                Rf8 selected = items[0];
                foreach (Rf8 item in items)
                {
                    VersionNumber version = VersionNumber.B2g6(jHD.Last<string>(item.Key.Path));
                    if (version > newest)
                    {
                        newest = version;
                        selected = item;
                    }
                }
                Stream stream = sf9.F2yx(((If0)a).BF6H(selected.Key));
                try
                {
                    // The parser's return value becomes the result, and it fills both c and b.
                    return mjn.CaptureExtensionClass.ParseInfoXML(stream, false, out c, out b);
                }
                finally
                {
                    if (stream != null)
                    {
                        ((System.IDisposable)stream).Dispose();
                    }
                }
            }

            /// <summary>
            /// Ids not found in b get a fixed placeholder string, so the array has one entry per
            /// id, in input order.
            /// </summary>
            public string[] AqYx(IEnumerable<Guid> a, DesignDocument b)
            {
                List<string> list = new List<string>();
                foreach (Guid id in a)
                {
                    xzO widget = b.UnOh(id);
                    list.Add((widget != null) ? widget.jnjj() : xraI.qESJ(31236));
                }
                return list.ToArray();
            }

            /// <summary>
            /// b comes from YqnE(a), and its id set is then replaced with pgTM() minus a. For
            /// example, if pgTM() yields {A, B, C} and a = {B}, FgTa receives {A, C}.
            /// </summary>
            public void XqY9(IEnumerable<Guid> a, out jt6 b)
            {
                qqqd(xraI.qESJ(363282) + jHD.Count(a));
                List<Guid> list = new List<Guid>();
                b = YqnE(a);
                list.AddRange(b.pgTM());
                IGt<Guid> remaining = new IGt<Guid>(list);
                remaining.Remove(a);
                b.FgTa(remaining);
            }

            /// <summary>
            /// The report has an optional heading a, a line chosen by b, and a line for each flag
            /// set on d. After those come a line for each listed id in c and for each widget from
            /// d.HgTV(), and then closing text.
            /// </summary>
            public string oqYm(string a, bool b, IEnumerable<Guid> c, jt6 d)
            {
                IEnumerable<xzO> enumerable = d.HgTV();
                StringBuilder stringBuilder = new StringBuilder();
                string text = nf1.i2JE(xraI.qESJ(363346));
                if (aUs.Y2qf(a))
                {
                    stringBuilder.Append(a);
                    stringBuilder.Append(xraI.qESJ(102636));
                }
                stringBuilder.Append(xraI.qESJ(363368));
                stringBuilder.Append((!b) ? nf1.i2JE(xraI.qESJ(363404)) : nf1.i2JE(xraI.qESJ(363462)));
                // Each of the ten flags adds the same format with the text label and its own
                // message, in this fixed order.
                if (d.RgTl())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(99100))));
                }
                if (d.JgT3())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(80064))));
                }
                if (d.HgT5())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(363542))));
                }
                if (d.JgT4())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(363582))));
                }
                if (d.qgTA())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(363618))));
                }
                if (d.LgTx())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(363678))));
                }
                if (d.jgTe())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(363716))));
                }
                if (d.dgTU())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(37354))));
                }
                if (d.xgTh())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(151190))));
                }
                if (d.qgTf())
                {
                    stringBuilder.Append(string.Format(xraI.qESJ(363512), text, nf1.i2JE(xraI.qESJ(363746))));
                }
                foreach (Guid id in c)
                {
                    xzO widget = Uqc7.agK7().UnOh(id);
                    Pt3 pt = pqqo(id);
                    string itemTypeStr;
                    // An id with no Pt3, or whose Pt3 reports JgZD, gets a different label. Among
                    // the others, unmodified ids are skipped entirely and modified ones use text.
                    if (pt == null || pt.JgZD())
                    {
                        itemTypeStr = nf1.i2JE(xraI.qESJ(363778));
                    }
                    else
                    {
                        if (!pt.IsModified)
                        {
                            continue;
                        }
                        itemTypeStr = text;
                    }
                    string changeTypeStr;
                    // The fnrt() kind selects one of three change labels, and any kind not matched
                    // falls into the last one. The loop below uses the same mapping.
                    string kind = widget.fnrt();
                    if (kind == xraI.qESJ(13500))
                    {
                        changeTypeStr = nf1.i2JE(xraI.qESJ(363796));
                    }
                    else if (kind == xraI.qESJ(2338))
                    {
                        changeTypeStr = nf1.i2JE(xraI.qESJ(363812));
                    }
                    else
                    {
                        changeTypeStr = nf1.i2JE(xraI.qESJ(363838));
                    }
                    stringBuilder.Append(string.Format(xraI.qESJ(363862), itemTypeStr, changeTypeStr, widget.jnjj()));
                }
                // Every widget from HgTV() gets the same item-type label.
                foreach (xzO widget2 in enumerable)
                {
                    string itemTypeStr2 = nf1.i2JE(xraI.qESJ(363908));
                    string changeTypeStr2;
                    string kind2 = widget2.fnrt();
                    if (kind2 == xraI.qESJ(13500))
                    {
                        changeTypeStr2 = nf1.i2JE(xraI.qESJ(363796));
                    }
                    else if (kind2 == xraI.qESJ(2338))
                    {
                        changeTypeStr2 = nf1.i2JE(xraI.qESJ(363812));
                    }
                    else
                    {
                        changeTypeStr2 = nf1.i2JE(xraI.qESJ(363838));
                    }
                    stringBuilder.Append(string.Format(xraI.qESJ(363862), itemTypeStr2, changeTypeStr2, widget2.jnjj()));
                }
                stringBuilder.Append(xraI.qESJ(363930));
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Each pass adds every current id, what UqYh adds for it, and then YqYL of each id in
            /// next.s2un(). The loop stops at the first pass whose result has the same Count as the
            /// set before it. The result is current.V2uc(initial).
            /// </summary>
            private IEnumerable<Guid> mqYQ(IEnumerable<Guid> a)
            {
                IGt<Guid> initial = new IGt<Guid>(a);
                IGt<Guid> current = initial.s2un();
                while (true)
                {
                    IGt<Guid> next = new IGt<Guid>();
                    foreach (Guid id in current)
                    {
                        next.Add(id);
                        UqYh(id, next);
                    }
                    using (IEnumerator<Guid> enumerator = next.s2un().GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            Guid id = enumerator.Current;
                            next.Add(YqYL(id));
                        }
                    }
                    if (next.Count == current.Count)
                    {
                        break;
                    }
                    current = next;
                }
                return current.V2uc(initial);
            }

            private void JqYo()
            {
                // This passes the package's lYMu() part to SyncVersionPart.
                mjn.CaptureExtensionClass.SyncVersionPart(Uqc7.DocPackage.lYMu());
            }

            /// <summary>
            /// Every entry in the listing that zqYs reads, except the one whose path is array, is
            /// deleted through HqnK(). HiK.T2mW is then written at array.
            /// </summary>
            public void vqYK()
            {
                string[] array = tja.BYHY(new string[]
                {
                    string.Format(xraI.qESJ(364010), HiK.c2mf)
                });
                IEnumerable<Rf8> enumerable = kqYf(xraI.qESJ(362606));
                foreach (Rf8 rf in enumerable)
                {
                    FileKey key = rf.Key;
                    if (key.Path == array)
                    {
                        continue;
                    }
                    HqnK().Delete(key.Path, Eqns());
                }
                If0 file = Eqns();
                DateTime? now = null;
                using (Stream stream = file.U2FR(array, now))
                {
                    StreamWriter streamWriter = new StreamWriter(stream);
                    streamWriter.Write(HiK.T2mW);
                    // Closing the writer flushes the text before the using block disposes the
                    // stream.
                    streamWriter.Close();
                }
            }

            /// <summary>
            /// The default a = "" is passed straight to SqYT. vqYK passes the same key that GqYZ
            /// uses.
            /// </summary>
            private IEnumerable<Rf8> kqYf(string a = "")
            {
                return SqYT(Eqns(), a);
            }

            /// <summary>
            /// Unlike kqYf, this is static and lists any object passed in, not only Eqns().
            /// </summary>
            public static IEnumerable<Rf8> GqYZ(object a)
            {
                return SqYT(a, xraI.qESJ(362606));
            }
        }
    }
}
