/*
 * Builds a tree of views under a root view and exposes it flattened. The constructor takes views
 * from a working copy of the list, attaching each view that the current node's view accepts via
 * bOnR, together with that view's own subtree. Leftover views whose base view is not among the
 * other leftovers get yOnC before a second pass. Nodes keep their children sorted by view
 * comparison, and removal detaches a node from its parent.
 */
using System.Collections.Generic;
using System.Linq;

namespace COvE {

    public class KOvG {
        private readonly EMpZ root;

        /// <summary>
        /// views is copied into a list that AddChildren consumes, so whatever stays in it was not
        /// accepted by any node reached from the root.
        /// </summary>
        public KOvG(COnD.eOn7 rootView, IEnumerable<COnD.eOn7> views) {
            this.root = new EMpZ(rootView, null);
            var viewList = views.ToList();
            AddChildren(this.root, viewList);
            if (viewList.Any<COnD.eOn7>()) {
                // Only leftovers whose BaseViewId matches no other leftover's Id get yOnC.
                // Leftovers whose base view is itself still unplaced are skipped here, but the
                // second pass may still attach them.
                foreach (var view in from child in viewList where !KOvG.HasParentIn(child, viewList) select child) {
                    view.yOnC();
                }
                AddChildren(this.root, viewList);
            }
        }

        private static bool HasParentIn(object child, IEnumerable<COnD.eOn7> views) {
            var childView = (COnD.eOn7)child;
            return views.Any((parent) => parent.Id == childView.BaseViewId);
        }

        /// <summary>
        /// Works depth-first. Each accepted view is removed before the recursive call so it cannot
        /// be attached twice. The search restarts after every attach because the recursion may have
        /// shrunk the list.
        /// </summary>
        private static void AddChildren(object node, List<COnD.eOn7> views) {
            var parent = (EMpZ)node;
            var line = views.FirstOrDefault((view) => parent.View.bOnR(view));
            while (line != null) {
                views.Remove(line);
                var child = new EMpZ(line, parent);
                AddChildren(child, views);
                parent.fMpS(child);
                line = views.FirstOrDefault((view) => parent.View.bOnR(view));
            }
        }

        public void TOvd(COnD.eOn7 view) {
            // Searches the nodes returned by the root's yMpC, matching views with ==. The found
            // node's subtree goes with it when it is detached from its parent.
            var node = this.root.yMpC().FirstOrDefault((item) => item.View == view);
            node.aMpl().NMpu(node);
        }

        public IEnumerable<EMpZ> tOvm() {
            return this.root.yMpC();
        }

        public IEnumerable<COnD.eOn7> pOvo() {
            return this.tOvm().Select((node) => node.View);
        }

        public class EMpZ : System.IComparable {
            private readonly COnD.eOn7 view;

            private readonly EMpZ parent;

            private readonly List<EMpZ> children;

            public EMpZ(COnD.eOn7 view, EMpZ parent = null) {
                this.view = view;
                this.parent = parent;
                this.children = new List<EMpZ>();
            }

            public COnD.eOn7 View {
                get {
                    return this.view;
                }
            }

            public EMpZ aMpl() {
                return this.parent;
            }

            /// <summary>
            /// Counts parent links: the root is 0, its child 1 and a grandchild 2.
            /// </summary>
            public int gMpk() {
                var owner = this.aMpl();
                if (owner == null) {
                    return 0;
                }
                return owner.gMpk() + 1;
            }

            private List<EMpZ> Children {
                get {
                    return this.children;
                }
            }

            /// <summary>
            /// Sorting after every add keeps Children ordered by CompareTo, which uses the views'
            /// own ordering.
            /// </summary>
            public void fMpS(EMpZ child) {
                this.Children.Add(child);
                this.Children.Sort();
            }

            public void NMpu(EMpZ child) {
                this.Children.Remove(child);
            }

            public IEnumerable<EMpZ> yMpC() {
                // Passes the direct children, plus a selector that yields each child's own yMpC,
                // to hVk5, so deeper levels are reached through that recursion.
                return eVaz.mVap.hVk5<EMpZ>(this.Children, (child) => child.yMpC());
            }

            /// <summary>
            /// Casts other to EMpZ, so an argument of another type throws InvalidCastException.
            /// </summary>
            public int CompareTo(object other) {
                return this.View.CompareTo(((EMpZ)other).View);
            }
        }
    }
}
