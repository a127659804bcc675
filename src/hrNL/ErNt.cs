/*
 * Keeps a document's data list together with a list of named views that each hold entries from
 * that list. Views are added, removed, renamed, looked up, deep-copied or merged in from another
 * instance. Each attached view's pn6z event is forwarded as this object's views-changed event, and
 * replacing the data list raises the data-changed event. Both events are held in WeakEvent
 * objects, so subscribing through mn6G or nn6g does not keep the subscriber alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using MryA;
using mryS;
using DocumentDataItems;
using qrN5;
using rHg;
using OldDocumentDatas;
using hrN1;
using kHp;
using FHt;
using Lraj;
using SzW;
using EventHelpers;
namespace hrNL {
    public class erNt : pryg {
        List<hrNc> views;
        DocumentDataList data;
        private readonly WeakEvent dataChangedHandlers;
        private readonly WeakEvent viewsChangedHandlers;
        public erNt(bryn a)
            : base(a)
        {
            global::Lraj.eraw.uYtZJ6();
            views = new List<hrNc>();
            dataChangedHandlers = new WeakEvent();
            viewsChangedHandlers = new WeakEvent();
            data = new DocumentDataList(TngZ());
        }
        public erNt(rz2 a, Guid b)
            : base(a, b)
        {
            global::Lraj.eraw.uYtZJ6();
            views = new List<hrNc>();
            dataChangedHandlers = new WeakEvent();
            viewsChangedHandlers = new WeakEvent();
        }
        public List<hrNc> BnA0() {
            return views;
        }
        /// <summary>
        /// Replaces the whole list, then for each view hooks pn6z to OnViewChanged and passes its
        /// Pn6F to Kns7 on the data list, raising views-changed once at the end rather than per
        /// view.
        /// </summary>
        public void WnAC(List<hrNc> a) {
            views = a;
            foreach (hrNc item in views) {
                item.pn6z += OnViewChanged;
                Dn6r().Kns7(item.Pn6F);
            }
            hnAW(EventArgs.Empty);
        }
        public IEnumerable<string> snAt() {
            return FHt.jHD.Select<hrNc, string>(BnA0(), (hrNc view) => view.Name);
        }
        public DocumentDataList Dn6r() {
            return data;
        }
        /// <summary>
        /// Only swaps the reference and raises data-changed; views already attached keep the
        /// entries and Pn6F registrations they had with the previous list.
        /// </summary>
        public void in6j(DocumentDataList a) {
            data = a;
            OnDataChanged(EventArgs.Empty);
        }
        public override string TypeName {
            get {
                return global::fraD.xraI.qESJ(296756);
            }
        }
        public void mn6G(EventHandler a) {
            dataChangedHandlers.Add(a, true);
        }
        public void Wn6O(EventHandler a) {
            dataChangedHandlers.Remove(a);
        }
        void OnDataChanged(EventArgs a) {
            dataChangedHandlers.Raise(this, a);
        }
        public void nn6g(EventHandler a) {
            viewsChangedHandlers.Add(a, true);
        }
        public void Un6q(EventHandler a) {
            viewsChangedHandlers.Remove(a);
        }
        protected void hnAW(EventArgs a) {
            viewsChangedHandlers.Raise(this, a);
        }
        /// <summary>
        /// Undoes what WnAC did, unhooking pn6z and passing each Pn6F to ynsG, before the base
        /// class disposes.
        /// </summary>
        public override void Dispose() {
            foreach (hrNc item in views) {
                item.pn6z -= OnViewChanged;
                Dn6r().ynsG(item.Pn6F);
            }
            base.Dispose();
        }
        /// <summary>
        /// Renames only the first view whose name equals a; if none matches, nothing changes and no
        /// event is raised.
        /// </summary>
        public void hnAw(string a, string b) {
            foreach (hrNc item in views) {
                if (item.Name == a) {
                    item.Name = b;
                    return;
                }
            }
        }
        /// <summary>
        /// Two nulls are equal and one null is not; otherwise both must be hrNc, or the cast
        /// throws. Views match when their names match and their mn6S entries match pairwise in
        /// order through WnsE, so two views holding the same entries in different orders compare
        /// unequal.
        /// </summary>
        public static bool YnAM(object a, object b) {
            if (a == null) {
                if (b == null) {
                    return true;
                }
            }
            if (a == null) {
                return false;
            }
            if (b == null) {
                return false;
            }
            hrNc first = (hrNc)a;
            hrNc second = (hrNc)b;
            if (first.Name != second.Name) {
                return false;
            }
            if (FHt.jHD.Count(first.mn6S()) != FHt.jHD.Count(second.mn6S())) {
                return false;
            }
            for (int c = 0; c < FHt.jHD.Count(first.mn6S()); c++) {
                if (!FHt.jHD.S21S<DocumentDataEntry>(first.mn6S(), c).WnsE(FHt.jHD.S21S<DocumentDataEntry>(second.mn6S(), c))) {
                    return false;
                }
            }
            return true;
        }
        public static bool NnAa(object a, object b) {
            return ((DocumentDataEntry)a).WnsE((DocumentDataEntry)b);
        }
        /// <summary>
        /// Copies the data list first, then copies each view and refills it from the new list by
        /// entry name, so the copied views reference entries in a rather than in this object's
        /// list.
        /// </summary>
        public void WnAH(out DocumentDataList a, out List<hrNc> b) {
            a = (DocumentDataList)Dn6r().Copy(TngZ());
            b = new List<hrNc>();
            foreach (hrNc view in views) {
                hrNc item = (hrNc)view.Copy(TngZ());
                IEnumerable<DocumentDataEntry> targetOfPageDataContainers = view.mn6S();
                item.Gn6R();
                foreach (DocumentDataEntry source in targetOfPageDataContainers) {
                    item.Tn6l(a.Yn6M(source.Name));
                }
                b.Add(item);
            }
        }
        /// <summary>
        /// Unlike WnAC, this hooks only pn6z and does not call Kns7 for the view's Pn6F.
        /// </summary>
        public void EnAV(hrNc a) {
            views.Add(a);
            a.pn6z += OnViewChanged;
            hnAW(EventArgs.Empty);
        }
        void AttachViews() {
            foreach (hrNc item in views) {
                item.pn6z += OnViewChanged;
                Dn6r().Kns7(item.Pn6F);
            }
        }
        /// <summary>
        /// Raises views-changed even if a was not in the list.
        /// </summary>
        public void WnAp(hrNc a) {
            views.Remove(a);
            a.pn6z -= OnViewChanged;
            Dn6r().ynsG(a.Pn6F);
            hnAW(EventArgs.Empty);
        }
        public hrNc ynAv(string a) {
            return FHt.jHD.i2e2<hrNc>(views, (hrNc view) => (view.Name == a));
        }
        /// <summary>
        /// Returns the names in a that are not present in this data list, materialized by c2ed.
        /// </summary>
        public IEnumerable<string> ynAX(IEnumerable<string> a) {
            return FHt.jHD.c2ed<string>(FHt.jHD.G2Em<string>(a, IsMissing));
        }
        /// <summary>
        /// Merges entries named in a and views named in b from c into this object, reading types,
        /// select-list values and view contents from c.
        /// </summary>
        public void DnAB(IEnumerable<string> a, IEnumerable<string> b, erNt c, bool d = false) {
            // Both sequences are materialized here because a and b are enumerated again in the d
            // branch below.
            a = FHt.jHD.c2ed(a);
            b = FHt.jHD.j2ek(b);
            foreach (string name in a) {
                if (!Dn6r().yn6T(name)) {
                    DocumentDataType docType = c.Dn6r().In6V(name);
                    Dn6r().xn6L(name, docType, "");
                    if (docType == DocumentDataType.SelectList) {
                        Dn6r().Sn6v(name, c.Dn6r().Yn6M(name).KnsS());
                    }
                } else {
                    // An existing entry whose type differs from c's is deleted and re-added empty
                    // with c's type; an entry whose type already matches keeps its value.
                    DocumentDataType documentDataType = c.Dn6r().In6V(name);
                    DocumentDataType documentDataType2 = Dn6r().In6V(name);
                    if (documentDataType != documentDataType2) {
                        Dn6r().pn6K(name);
                        Dn6r().xn6L(name, documentDataType, "");
                    }
                    // Select-list values are copied from c even when the type was unchanged, so
                    // they always follow c.
                    if (documentDataType == DocumentDataType.SelectList) {
                        Dn6r().Sn6v(name, c.Dn6r().Yn6M(name).KnsS());
                    }
                }
            }
            foreach (string viewName in b) {
                hrNc sourceView = c.ynAv(viewName);
                // A view missing here is created over this data list and added through EnAV, which
                // raises views-changed.
                hrNc item = ynAv(viewName);
                if (item == null) {
                    item = new hrNc(TngZ(), viewName, Dn6r());
                    EnAV(item);
                }
                // The view is rebuilt from c's view in c's order; entries that this data list
                // lacks, or that Yn6M returns as null, are skipped.
                item.Gn6R();
                foreach (DocumentDataEntry source in sourceView.mn6S()) {
                    if (Dn6r().yn6T(source.Name)) {
                        DocumentDataEntry targetPageData = Dn6r().Yn6M(source.Name);
                        if (targetPageData != null) {
                            item.Tn6l(targetPageData);
                        }
                    }
                }
            }
            // When d is set, names given by i2ET over this list's names and a are deleted with
            // pn6K, and views picked by Q2EP from the current views and b are removed with WnAp.
            // The results are materialized by c2ed before the loops change the collections.
            if (d) {
                if (FHt.jHD.F2en(a)) {
                    foreach (string name in FHt.jHD.c2ed(FHt.jHD.i2ET(Dn6r().un6C(), a))) {
                        Dn6r().pn6K(name);
                    }
                }
                if (FHt.jHD.F2en(b)) {
                    foreach (hrNc item in FHt.jHD.c2ed<hrNc>(FHt.jHD.Q2EP<hrNc, string>(BnA0(), b, (hrNc view) => view.Name))) {
                        WnAp(item);
                    }
                }
            }
        }
        /// <summary>
        /// Forwards a view's change as this object's views-changed event, passing on the view's
        /// event args.
        /// </summary>
        void OnViewChanged(object a, EventArgs b) {
            hnAW(b);
        }
        bool IsMissing(string a) {
            return !Dn6r().yn6T(a);
        }
    }
}
