/*
 * Models one node in a tree of collapsible list sections, each with a title, a set of filter keys,
 * its own items and optional child sections. Building a node attaches it under its parent, and
 * each ancestor's key list grows to include the new node's keys. The usual call order is qj8m
 * first to wire the header and toggle, then cjtj to fill the items of the whole tree, then Bj8f to
 * lay out the headers. gjtG decides whether a section's header shows, and that choice drives the
 * header layout, label visibility and the sj8w lookup. Header clicks and toggle presses are passed
 * on to listeners registered through the KjtY and mjtI pairs.
 */
using Quaratia.Platform.Controls;
using CRj;
using cwp;
using DfF;
using EventHelpers;
using FHt;
using fraD;
using FRF;
using Quaratia.Controls;
using kHp;
using P57;
using Qw3;
using sWC;
using System;
using System.Collections.Generic;

namespace TAF
{
    public class fA1
    {
        /// <summary>
        /// Starts as this node's own keys, then also gains the keys of every descendant through
        /// AddChild, so items are matched against the whole subtree.
        /// </summary>
        private readonly List<string> filterKeys;

        private readonly List<WidgetSpecificProps> props;

        public Dictionary<WidgetSpecificProps, kwG> Hjtl;

        private readonly string key;

        private readonly string title;

        private fA1 parent;

        private readonly List<fA1> children;

        private MWO toggleButton;

        private readonly WeakEvent headerClickHandlers;

        private readonly WeakEvent toggleHandlers;

        private readonly List<kwG> labels;

        private bool isActive;

        /// <summary>
        /// Stays null until cjtj runs, and gjtG, Bj8f and HasDifferentCount read its Count.
        /// </summary>
        private List<sR1> items;

        private bool expanded;

        public List<WidgetSpecificProps> Props
        {
            get
            {
                return this.props;
            }
        }

        public fA1(fA1 parent, string keys, string title, string key, params WidgetSpecificProps[] props) : this(parent, keys, title, key, (IEnumerable<WidgetSpecificProps>)props)
        {
        }

        public fA1(fA1 parent, string keys, string title, string key, IEnumerable<WidgetSpecificProps> props)
        {
            this.Hjtl = new Dictionary<WidgetSpecificProps, kwG>();
            this.headerClickHandlers = new WeakEvent();
            this.toggleHandlers = new WeakEvent();
            this.labels = new List<kwG>();
            this.key = key;
            // A null title falls back to the key.
            this.title = (title ?? this.key);
            this.props = jHD.c2ed<WidgetSpecificProps>(props);
            this.filterKeys = jHD.U2eZ<string>(keys);
            this.children = new List<fA1>();
            // This runs last so that filterKeys is already filled when the parent's AddChild
            // copies it upward.
            this.SetParent(parent);
        }

        private void SetParent(fA1 value)
        {
            // With a null parent this test fails, because the field starts null, so a root node
            // never calls AddChild.
            if (this.parent != value)
            {
                this.parent = value;
                this.parent.AddChild(this);
            }
        }

        private void AddChild(fA1 child)
        {
            // Walks from this node up to the root and appends the child's keys to each one. For
            // example, attaching C under B under A adds C's keys to both B and A.
            for (fA1 group = this; group != null; group = group.parent)
            {
                group.Qj8Z().AddRange(child.Qj8Z());
            }
            this.children.Add(child);
        }

        public SectionHeading Header { get; private set; }

        public AwM Dj8v()
        {
            return (AwM)this.Header.Content;
        }

        public MWO Qj8B()
        {
            return this.toggleButton;
        }

        private void SetToggleButton(MWO value)
        {
            this.toggleButton = value;
        }

        /// <summary>
        /// Must run before any method that touches Header or the toggle button, which stay null
        /// until then.
        /// </summary>
        public void qj8m(SectionHeading header, MWO toggle)
        {
            this.Header = header;
            this.SetToggleButton(toggle);
            this.Header.CollapsedChanged += new EventHandler(this.OnHeaderClick);
            this.Qj8B().eYmH(new EventHandler<H55>(this.OnToggle));
        }

        private void OnHeaderClick(object sender, EventArgs e)
        {
            // When the header reports IsCollapsed, the click goes to the header's Content object instead of
            // the listeners. In either case JYUA runs afterwards.
            if (this.Header.IsCollapsed)
            {
                this.Dj8v().oFSc();
            }
            else
            {
                this.RaiseHeaderClicked(EventArgs.Empty);
            }
            this.Header.JYUA();
        }

        public void KjtY(EventHandler handler)
        {
            this.headerClickHandlers.Add(handler, true);
        }

        public void zjtn(EventHandler handler)
        {
            this.headerClickHandlers.Remove(handler);
        }

        private void RaiseHeaderClicked(EventArgs e)
        {
            this.headerClickHandlers.Raise(this, e);
        }

        public void mjtI(EventHandler handler)
        {
            this.toggleHandlers.Add(handler, true);
        }

        public void ujtE(EventHandler handler)
        {
            this.toggleHandlers.Remove(handler);
        }

        private void RaiseToggled(EventArgs e)
        {
            this.toggleHandlers.Raise(this, e);
        }

        /// <summary>
        /// Collapses the section and passes the now-false state to the button, along with the same
        /// text OnToggle uses for the collapsed state.
        /// </summary>
        private void ResetExpanded()
        {
            this.Qjtg(false);
            this.Qj8B().lYka(this.gjt2());
            this.Qj8B().Text = nf1.i2JE(xraI.qESJ(35408));
        }

        /// <summary>
        /// Flips the expanded flag, then sets the button text from the new state before raising the
        /// toggle event.
        /// </summary>
        private void OnToggle(object sender, H55 e)
        {
            this.Qjtg(!this.gjt2());
            this.Qj8B().Text = (this.gjt2() ? nf1.i2JE(xraI.qESJ(87590)) : nf1.i2JE(xraI.qESJ(35408)));
            this.RaiseToggled(EventArgs.Empty);
        }

        public void Xj8K(kwG label)
        {
            this.labels.Add(label);
        }

        public bool Kj80()
        {
            return this.isActive;
        }

        /// <summary>
        /// Pushes the flag down through every descendant, so setting a parent overrides the values
        /// its children had.
        /// </summary>
        public void Mj8C(bool value)
        {
            this.isActive = value;
            using (List<fA1>.Enumerator child = this.children.GetEnumerator())
            {
                while (child.MoveNext())
                {
                    child.Current.Mj8C(value);
                }
            }
        }

        public string gj8t()
        {
            return this.title;
        }

        public IEnumerable<sR1> hjtr()
        {
            return this.items;
        }

        /// <summary>
        /// Each child filters the full allItems rather than this node's subset. Because of the
        /// recursion, children are reset to collapsed before their parent.
        /// </summary>
        public void cjtj(IEnumerable<sR1> allItems)
        {
            this.items = jHD.c2ed<sR1>(LogicExtensions.OfTypeNames(allItems, this.Qj8Z()));
            using (List<fA1>.Enumerator child = this.children.GetEnumerator())
            {
                while (child.MoveNext())
                {
                    child.Current.cjtj(allItems);
                }
            }
            if (this.Qj8Z().Count == 1 && jHD.F2en<sR1>(allItems))
            {
                jHD.Count(allItems);
            }
            this.ResetExpanded();
        }

        /// <summary>
        /// This is a depth-first walk, parent before children. hasPrevious is shared across it, so
        /// only the first shown header gets no separator. For example, with root shown, child
        /// hidden and grandchild shown, root has no separator and grandchild has one.
        /// </summary>
        public void Bj8f(bool showCount, ref bool hasPrevious)
        {
            if (this.gjtG())
            {
                string number = null;
                if (showCount)
                {
                    number = this.items.Count.ToString();
                }
                this.Header.Number = number;
                this.Header.Text = this.gj8t();
                this.Header.ShowSeparator = hasPrevious;
                hasPrevious = true;
                // A header that is already visible gets WYUT instead of being set visible again.
                if (this.Header.Visible)
                {
                    this.Header.WYUT(true, false);
                }
                else
                {
                    this.Header.Visible = true;
                }
                // A shown header hides this node's labels, and a hidden one shows them.
                foreach (kwG label in this.labels)
                {
                    label.Visible = false;
                }
            }
            else
            {
                this.Header.Visible = false;
                foreach (kwG label in this.labels)
                {
                    label.Visible = true;
                }
            }
            foreach (fA1 child in this.children)
            {
                child.Bj8f(showCount, ref hasPrevious);
            }
        }

        /// <summary>
        /// Shown only when three conditions hold. The items must pass the negated g21B check. If
        /// pqo holds for Props, a parent must exist and be hidden. Every child's item count must
        /// also differ from this node's count, so a child holding the same items hides this header.
        /// </summary>
        public bool gjtG()
        {
            return !jHD.g21B(this.hjtr())
                && (!jHD.pqo(this.Props) || (this.parent != null && !this.parent.gjtG()))
                && jHD.All<fA1>(this.children, new VHP<fA1, bool>(this.HasDifferentCount));
        }

        public bool gjt2()
        {
            return this.expanded;
        }

        internal void Qjtg(bool value)
        {
            this.expanded = value;
        }

        public List<string> Qj8Z()
        {
            return this.filterKeys;
        }

        /// <summary>
        /// Starts from this node's Hjtl and then merges in the entries of each ancestor, going
        /// upward. The walk stops at the first ancestor whose header is shown, and that ancestor's
        /// entries are not included.
        /// </summary>
        public Dictionary<WidgetSpecificProps, kwG> sj8w()
        {
            Dictionary<WidgetSpecificProps, kwG> result = new Dictionary<WidgetSpecificProps, kwG>();
            jHD.n21h<WidgetSpecificProps, kwG>(result, this.Hjtl);
            for (fA1 group = this.ij8a(); group != null && !group.gjtG(); group = group.ij8a())
            {
                jHD.n21h<WidgetSpecificProps, kwG>(result, group.Hjtl);
            }
            return result;
        }

        public fA1 ij8a()
        {
            return this.parent;
        }

        /// <summary>
        /// Needs cjtj to have run on both nodes, since it reads their item lists.
        /// </summary>
        private bool HasDifferentCount(fA1 child)
        {
            return child.items.Count != this.items.Count;
        }
    }
}
