/*
 * Holds a named page with an id, a type key and an ordered list of items, and compares such pages
 * by value. The name can be watched through a weak event that fires on every assignment. Setting
 * the items copies them and attaches each one back to this page. TLCO writes the name, id, item
 * references and type key as four entries through qOR6().COZ3, and AO0E compares two page
 * collections after ordering each by id.
 */
using System;
using System.Collections.Generic;
using HO7S;
using pIyO;
using bOe7;
using wORE;
using QOuy;
using ValueModel;
using OOXz;
using YOPF;
using jO6I;
using eVaz;

namespace RO0i
{
    public sealed class wO0b : RORG, nOXp
    {
        private string _name;

        private List<oO7Z> _items;

        private SimpleWeakEvent _nameChanged;

        private Guid _pageId;

        private string _typeKey;

        public wO0b(cOam.GOad context) : base(context) {
            dLvA.DLvO.MTTr();
            // Both constructors start with an empty item list, so counting and enumerating work
            // before VO00 is called.
            _items = new List<oO7Z>(0);
            _typeKey = lLQ0.ELQe.ULf1(15540);
        }

        public wO0b(cOam.GOad context, Guid id) : base(context, id) {
            dLvA.DLvO.MTTr();
            _items = new List<oO7Z>(0);
            _typeKey = lLQ0.ELQe.ULf1(15540);
        }

        public void TL6o(EventHandler handler) {
            // The event holder is created lazily on the first subscription, so a page nobody
            // watches never allocates it.
            if (_nameChanged == null) {
                _nameChanged = new SimpleWeakEvent();
            }
            _nameChanged.Add(handler, true);
        }

        public void FL6Q(EventHandler handler) {
            // Unsubscribing before any subscription is a no-op because the holder is still null.
            SimpleWeakEvent handlers = _nameChanged;
            if (handlers != null) {
                handlers.Remove(handler);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one.
                _name = value;
                OnNameChanged(EventArgs.Empty);
            }
        }

        private void OnNameChanged(EventArgs e)
        {
            SimpleWeakEvent handlers = _nameChanged;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public string oO0d()
        {
            if (!string.IsNullOrEmpty(Name))
            {
                return Name;
            }
            // An empty or null Name falls back to a label built around the formatted type key.
            return lLQ0.ELQe.ULf1(52480) + NOek.fOeR(UO0f()) + lLQ0.ELQe.ULf1(21124);
        }

        public Guid BO0h()
        {
            return _pageId;
        }

        public void KO0o(Guid id)
        {
            _pageId = id;
        }

        public string UO0f()
        {
            return _typeKey;
        }

        public void vO0v(string typeKey)
        {
            _typeKey = typeKey;
        }

        public IEnumerable<oO7Z> aO0e()
        {
            // This is the live list, not a copy, so callers that cast it can change the page's
            // items.
            return _items;
        }

        public void VO00(IEnumerable<oO7Z> items)
        {
            // The input is copied, so later changes to the caller's sequence do not reach the
            // page.
            _items = new List<oO7Z>(items);
            AttachItems();
        }

        private void AttachItems()
        {
            foreach (var item in aO0e())
            {
                item.xO77(this);
            }
        }

        public int TO0X()
        {
            return _items.Count;
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(308204);
            }
        }

        public oO7Z IO03(int index)
        {
            // An index outside 0 to TO0X() - 1 throws ArgumentOutOfRangeException.
            return _items[index];
        }

        public override void TLCO()
        {
            qOR6().COZ3(lLQ0.ELQe.ULf1(52514), (xO6V)Name);
            qOR6().COZ3(lLQ0.ELQe.ULf1(303146), mOPL.Create(BO0h()));
            ValueList pOKc = new ValueList();
            qOR6().COZ3(lLQ0.ELQe.ULf1(415966), pOKc);
            foreach (oO7Z item in _items)
            {
                pOKc.Append(new InternalObjectReference(item));
            }
            qOR6().COZ3(lLQ0.ELQe.ULf1(416008), (xO6V)UO0f());
        }

        public bool OO0G(wO0b other)
        {
            // Only id, name and items are compared; the type key is ignored, and other must be
            // non-null.
            if (BO0h() != other.BO0h())
            {
                return false;
            }
            if (Name != other.Name)
            {
                return false;
            }
            return oO7Z.bO7a(aO0e(), other.aO0e());
        }

        public static bool AO0E(IEnumerable<wO0b> pages, IEnumerable<wO0b> otherPages)
        {
            // Both sides are ordered by id so that pages with equal ids line up at the same index.
            List<wO0b> sorted = mVap.lVD1<wO0b>(mVap.vV7r<wO0b, Guid>(pages, page => page.BO0h()));
            List<wO0b> otherSorted = mVap.lVD1<wO0b>(mVap.vV7r<wO0b, Guid>(otherPages, page => page.BO0h()));
            // Different counts fail at once; two empty collections compare as equal.
            if (sorted.Count != otherSorted.Count)
            {
                return false;
            }
            for (int i = 0; i < sorted.Count; i++)
            {
                // One mismatched pair is enough to make the whole comparison false.
                if (sorted[i].iO0w(otherSorted[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public bool iO0w(wO0b other)
        {
            return !OO0G(other);
        }
    }
}
