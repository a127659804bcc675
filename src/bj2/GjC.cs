using System.Collections.Generic;
using System.Linq;
using dln;

namespace bj2
{
    /// <summary>
    /// Build B's tree of a view set's adaptive views (build A: COvE.KOvG): each view sits under the
    /// view it is based on, starting from the default view, and siblings keep the views' own order
    /// (ulx.CompareTo). olb.ElV rebuilds its list of alternates from jYBx.
    /// </summary>
    public class GjC
    {
        private readonly Node root;

        /// <summary>
        /// AddChildren takes matched views out of viewList, so whatever is left has no place under
        /// the root. Leftovers whose base is not among the other leftovers are based on the
        /// default view again, and a second pass tries to attach them; views still left after it
        /// are dropped.
        /// </summary>
        public GjC(ulx rootView, IEnumerable<ulx> views)
        {
            root = new Node(rootView);
            List<ulx> viewList = views.ToList();
            AddChildren(root, viewList);
            if (viewList.Any())
            {
                foreach (ulx view in viewList.Where(child => !HasParentIn(child, viewList)).ToList())
                {
                    view.BaseViewId = ulx.JYNA;
                }
                AddChildren(root, viewList);
            }
        }

        private static bool HasParentIn(ulx child, IEnumerable<ulx> views)
        {
            return views.Any(parent => parent.Id == child.BaseViewId);
        }

        /// <summary>
        /// Depth-first: each matched view leaves the list before the recursion, so no view is
        /// placed twice and the loop ends once nothing matches.
        /// </summary>
        private static void AddChildren(Node parent, List<ulx> views)
        {
            ulx line = views.FirstOrDefault(view => parent.View.LYbL(view));
            while (line != null)
            {
                views.Remove(line);
                Node child = new Node(line);
                AddChildren(child, views);
                parent.Add(child);
                line = views.FirstOrDefault(view => parent.View.LYbL(view));
            }
        }

        /// <summary>
        /// The views below the default view, each followed by the views based on it (the default
        /// view itself is not included).
        /// </summary>
        public IEnumerable<ulx> jYBx()
        {
            return root.Descendants().Select(node => node.View);
        }

        private class Node : System.IComparable
        {
            private readonly ulx view;
            private readonly List<Node> children = new List<Node>();

            public Node(ulx view)
            {
                this.view = view;
            }

            public ulx View
            {
                get { return view; }
            }

            /// <summary>
            /// The list is sorted again on every add, so children always stay in ulx order.
            /// </summary>
            public void Add(Node child)
            {
                children.Add(child);
                children.Sort();
            }

            public IEnumerable<Node> Descendants()
            {
                foreach (Node child in children)
                {
                    yield return child;
                    foreach (Node node in child.Descendants())
                    {
                        yield return node;
                    }
                }
            }

            public int CompareTo(object other)
            {
                return view.CompareTo(((Node)other).view);
            }
        }
    }
}
