/*
 * Holds three loosely related parts: a generic three-level lookup that remaps an old value to a
 * new one per object and property, a Page that keeps a name, label, guid and child list and writes
 * them out as named fields, an ObjectReference that keeps a guid plus an optional loaded target,
 * and an Annotation with overridable text and a placeholder form. Page raises NameChanged through
 * a lazily created weak event on every Name assignment. Page.SequenceEquals builds on IsEqualTo,
 * which compares guid, then name, then children.
 */
#pragma warning disable 168, 219, 472
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace Remapping {
    public class ValueReplacementMap<TObject, TProperty, TValue> {
        /// <summary>
        /// Keyed by object, then property, then old value; inner dictionaries are created only when
        /// Register first needs them.
        /// </summary>
        private readonly Dictionary<TObject, Dictionary<TProperty, Dictionary<TValue, TValue>>> entries;

        private Dictionary<TObject, Dictionary<TProperty, Dictionary<TValue, TValue>>> GetEntries() {
            return this.entries;
        }

        /// <summary>
        /// Missing levels are created on demand. Registering the same old value twice for one
        /// object and property overwrites the earlier replacement. Null keys make Dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public void Register(TObject objKey, TProperty propKey, TValue oldValue, TValue newValue) {
            Dictionary<TProperty, Dictionary<TValue, TValue>> dictionary;
            if (!this.GetEntries().TryGetValue(objKey, out dictionary))
                this.GetEntries()[objKey] = (dictionary = new Dictionary<TProperty, Dictionary<TValue, TValue>>());
            Dictionary<TValue, TValue> dictionary2;
            if (!dictionary.TryGetValue(propKey, out dictionary2))
                dictionary[propKey] = (dictionary2 = new Dictionary<TValue, TValue>());
            dictionary2[oldValue] = newValue;
        }
        /// <summary>
        /// Any missing level yields the fallback. For example, after Register(o, p, 1, 5),
        /// GetReplacement(o, p, 1, 0) returns 5, while GetReplacement(o, p, 2, 0) or a lookup with
        /// an unregistered property returns 0.
        /// </summary>
        public TValue GetReplacement(TObject objKey, TProperty propKey, TValue oldValue, TValue fallback) { 
            Dictionary<TProperty, Dictionary<TValue, TValue>> tmp; 
            Dictionary<TValue, TValue> tmp2; 
            TValue result; 
            if (!this.GetEntries().TryGetValue(objKey, out tmp) || !tmp.TryGetValue(propKey, out tmp2) || !tmp2.TryGetValue(oldValue, out result)) { 
                return fallback; 
            } else { 
                return result; 
            } 
        } 
        public ValueReplacementMap() { 
            this.entries = new Dictionary<TObject, Dictionary<TProperty, Dictionary<TValue, TValue>>>(); 
        } 

    }
}
namespace Pages {
    public sealed class Page : MryA.pryg, Glf.old {
        private string name;
        private List<KryN.Jrye> children;
        private EventHelpers.WeakEvent nameChangedHandlers;

        private System.Guid guid;
        private string label;
        /// <summary>
        /// The name starts null, so until Name is set GetDisplayName takes its label-based branch.
        /// </summary>
        public Page(SzW.rz2 a) : base(a) {
            this.children = new List<KryN.Jrye>(0);
            this.label = "";
        }

        /// <summary>
        /// The guid argument goes only to the base constructor; this class's own guid field is set
        /// only through SetGuid.
        /// </summary>
        public Page(SzW.rz2 a, System.Guid b) : base(a, b) {
            this.children = new List<KryN.Jrye>(0);
            this.label = "";
        }

        public event EventHandler NameChanged {
            // The handler store is created on first subscription, so pages with no subscribers
            // never allocate it.
            add {
                if (this.nameChangedHandlers == null) {
                    this.nameChangedHandlers = new EventHelpers.WeakEvent();
                }
                this.nameChangedHandlers.Add(value, true);
            }
            remove {
                // Removing a handler before any was added is a no-op.
                EventHelpers.WeakEvent handlers = this.nameChangedHandlers;
                if (handlers == null) {
                    return;
                }
                handlers.Remove(value);
            }
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                // NameChanged is raised on every assignment, even when the new value equals the
                // old one.
                this.name = value;
                this.OnNameChanged(EventArgs.Empty);
            }
        }

        private void OnNameChanged(EventArgs a) {
            EventHelpers.WeakEvent handlers = this.nameChangedHandlers;
            if (handlers == null) {
                return;
            }
            handlers.Raise(this, a);
        }

        public string GetDisplayName() {
            if (string.IsNullOrEmpty(this.Name)) {
                // Used when Name is null or empty; the label passes through llg.GlS.RYNU before
                // being wrapped in the text.
                return "unnamed (" + llg.GlS.RYNU(this.GetLabel()) + ")";
            }
            return this.Name;
        }
        public Guid GetGuid() {
            return this.guid;
        }

        public void SetGuid(Guid a) {
            this.guid = a;
        }
        public string GetLabel() {
            return this.label;
        }

        public void SetLabel(string a) {
            this.label = a;
        }

        public IEnumerable<KryN.Jrye> GetChildren() {
            // The internal list itself is returned, not a copy.
            return this.children;
        }
        public void SetChildren(IEnumerable<KryN.Jrye> a) {
            // The incoming sequence is copied into a new list, so later changes to the caller's
            // collection do not reach this page; each child then gets RnGV(this).
            this.children = new List<KryN.Jrye>(a);
            this.AttachChildren();
        } 
        private void AttachChildren() {
            foreach (KryN.Jrye child in this.GetChildren()) { 
                child.RnGV(this); 
            } 
        }
        public int GetChildCount() {
            return this.children.Count;
        }
        public override string TypeName { 
            get { 
                return "Page"; 
            } 
        }
        public KryN.Jrye GetChild(int a) {
            return this.children[a];
        }

        public override void CommitObjectData() {
            // The base data is committed first, then this page's fields. The "name" key stores the
            // label and "fname" stores Name.
            base.CommitObjectData();
            this.Fngw().SetValue("guid", Dry3.BryG.Create(this.GetGuid()));
            this.Fngw().SetValue("name", (dryh.Vryk)this.GetLabel());
            this.Fngw().SetValue("fname", (dryh.Vryk)this.Name);
            // The array is stored under "children" first and then filled with one uzg.SzS wrapper
            // per child, in list order.
            LzU.lzJ childArray = new LzU.lzJ();
            this.Fngw().SetValue("children", childArray);
            foreach (KryN.Jrye child in this.children) { 
                childArray.PYzA(new uzg.SzS(child)); 
            } 
        } 
        /// <summary>
        /// Name uses ordinal string equality, and children are compared via KryN.Jrye.FnGa. The
        /// label is not compared. A null argument throws NullReferenceException.
        /// </summary>
        public bool IsEqualTo(Page a) {
            if (this.GetGuid() != a.GetGuid()) { 
                return false; 
            } 

            if (this.Name != a.Name) { 
                return false; 
            } 

            return KryN.Jrye.FnGa(this.GetChildren(), a.GetChildren()); 
        } 
        /// <summary>
        /// Each sequence is passed with a guid selector through the FHt.jHD helpers into a list.
        /// The lists must match in count and then pair by pair by index.
        /// </summary>
        public static bool SequenceEquals(IEnumerable<Page> a, IEnumerable<Page> b) {
            List<Page> list = FHt.jHD.c2ed<Page>(FHt.jHD.u2Et<Page, Guid>(a, new kHp.VHP<Page, Guid>((Page page) => page.GetGuid()))); 
            List<Page> list2 = FHt.jHD.c2ed<Page>(FHt.jHD.u2Et<Page, Guid>(b, new kHp.VHP<Page, Guid>((Page page) => page.GetGuid()))); 
            if (list.Count != list2.Count) { 
                return false; 
            } 

            for (int i = 0; i < list.Count; i++) { 
                if (list[i].IsDifferentFrom(list2[i])) { 
                    return false; 
                } 
            } 
            return true;
        }
        public bool IsDifferentFrom(Page a) {
            return !this.IsEqualTo(a);
        }
    }
}
namespace References {
    public class ObjectReference : IDisposable {
        private fryx.hryb owner;
        private MryA.pryg target;
        private SzW.rz2 document;
        private readonly Guid guid;
        private bool flagged;
        /// <summary>
        /// Document and guid are read from the target through TngZ and vngU. The target is kept, so
        /// IsLoaded is true from the start.
        /// </summary>
        public ObjectReference(MryA.pryg a) {
            this.owner = null;
            this.SetDocument(a.TngZ());
            this.guid = a.vngU();
            this.target = a;
        }

        /// <summary>
        /// Only the guid is known; target and document stay null until loaded or attached.
        /// </summary>
        public ObjectReference(Guid a) {
            this.guid = a;
        }

        /// <summary>
        /// Disposing also disposes a loaded target and clears it, so IsLoaded then returns false.
        /// </summary>
        public void Dispose() {
            this.owner = null;
            this.SetDocument(null);
            if (this.target != null)  {
                this.target.Dispose();
                this.target = null;
            }
        }
        /// <summary>
        /// Sets the owner and document together; the target is untouched.
        /// </summary>
        public void Attach(fryx.hryb a, SzW.rz2 b) {
            this.owner = a;
            this.SetDocument(b);
        }

        public SzW.rz2 GetDocument() {
            return this.document;
        }

        private void SetDocument(SzW.rz2 a) {
            this.document = a;
        }
        public Guid GetGuid() {
            return this.guid;
        }
        public bool IsLoaded() {
            return this.target != null;
        }
        public bool IsFlagged() {
            return this.flagged;
        }
        private void SetFlagged(bool a) {
            this.flagged = a;
        }
        /// <summary>
        /// One-way in the code shown: SetFlagged is private and is only ever called with true.
        /// </summary>
        public void Flag() {
            this.SetFlagged(true);
        }
        /// <summary>
        /// LoadTarget runs only while the target is null; whatever target is set afterwards is
        /// returned, which can still be null.
        /// </summary>
        public MryA.pryg GetTarget() {
            if (this.target == null) {
                this.LoadTarget();
            }
            return this.target;
        }
        private void LoadTarget() {
        }
    }
}
namespace Annotations {
    [DebuggerDisplay("{GetType().Name}: {Name} - {UniqueIdentifier}")]
    public class Annotation : MryA.pryg, srMT.irMv {
        private bool isPlaceholder;
        private string name;
        private Guid guid;
        private readonly OverrideValues.OverridableValue<string> text;
        /// <summary>
        /// Creates a fresh random guid for each new annotation, then sets the name and text.
        /// </summary>
        public Annotation(SzW.rz2 a, string b, string c = "") : base(a) {
            this.text = new OverrideValues.OverridableValue<string>("", true);
            this.SetGuid(Guid.NewGuid());
            this.Name = b;
            this.SetText(c);
        }

        /// <summary>
        /// The guid goes only to the base constructor; the name stays null and the text keeps its
        /// initial empty value.
        /// </summary>
        public Annotation(SzW.rz2 a, Guid b) : base(a, b) {
            this.text = new OverrideValues.OverridableValue<string>("", true);
        }
        /// <summary>
        /// The first argument is cast to SzW.rz2, so any other type throws InvalidCastException.
        /// The guid text serves as the name, while GetDisplayName hides it by returning an empty
        /// string.
        /// </summary>
        public static Annotation CreatePlaceholder(object a, Guid b) {
            Annotation result = new Annotation((SzW.rz2)a, "", "");
            result.SetPlaceholder(true);
            result.SetGuid(b);
            result.Name = b.ToString();
            return result;
        }

        public bool IsPlaceholder() {
            return this.isPlaceholder;
        }

        public void SetPlaceholder(bool a) {
            this.isPlaceholder = a;
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        public string GetDisplayName() {
            if (this.IsPlaceholder())
                return "";
            return this.Name;
        }

        public Guid GetGuid() {
            return this.guid;
        }

        private void SetGuid(Guid a) {
            this.guid = a;
        }

        public override string TypeName {
            get {
                return "Annotation";
            }
        }


        public string GetText() {
            return this.text.Value;
        }

        public void SetText(string a) {
            this.text.Value = a;
        }

        /// <summary>
        /// Passes the options to the text value's e2nF with a null second argument; GetText then
        /// reads the text value's Value.
        /// </summary>
        public void BindText(Interactions.OverrideOptions a) {
            this.text.e2nF(a, null);
        }
        public bool HasError() {
            return false;
        }

        public override string ToString() {
            return "Annotation (Name: " + this.Name + "; Guid: " + this.GetGuid().ToString();
        }
    }
}
