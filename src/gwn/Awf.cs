/*
 * Builds a tree of pages under a master page from a flat list, attaching each page beneath the
 * view whose IsParentOf accepts it. Build removes each placed page from the working list, so a
 * page is placed at most once. Leftover pages whose BaseViewId matches no other leftover page have
 * their parent cleared before a second pass. Nodes and ViewList flatten the tree depth-first,
 * excluding the master.
 */
using Jm8;
using System.Collections.Generic;
using System.Linq;

namespace gwn
{
    /// <summary>
    /// Page列表。
    /// </summary>
    public class Awf
    {
        private readonly zxCf nodes;

        public Awf(Pma master, IEnumerable<Pma> viewList)
        {
            nodes = new zxCf(master);
            var list = viewList.ToList();

            Build(nodes, list);

            if (list.Any())
            {
                // 处理无法构造的View, 做Adaptive或Mobile版被破坏引起的问题。
                foreach (var item in list.Where(child => !Exists(child, list)))
                    item.ClearParentView();

                Build(nodes, list);
            }
        }

        private static bool Exists(object a, IEnumerable<Pma> b)
        {
            var child = (Pma)a;
            return b.Any(parent => parent.Id == child.BaseViewId);
        }

        private static void Build(object a, List<Pma> b)
        {
            var pageItem = b.FirstOrDefault(view => ((zxCf)a).View.IsParentOf(view));
            while (pageItem != null)
            {
                b.Remove(pageItem);
                var child = new zxCf(pageItem, (zxCf)a);
                // Recursing before the parent's next search means the child's whole subtree is
                // already removed from b, so the parent's later lookups never see those pages.
                Build(child, b);
                ((zxCf)a).Add(child);
                pageItem = b.FirstOrDefault(view => ((zxCf)a).View.IsParentOf(view));
            }
        }

        /// <summary>
        /// 外部调用，从列表中移除View。
        /// </summary>
        public void Remove(Pma view)
        {
            var node = nodes.Descendants().FirstOrDefault(child => child.View == view);
            // Views are matched by reference, and the master is not among Descendants, so only
            // pages below the root can be removed.
            node.Parent().Remove(node);
        }

        /// <summary>
        /// 外部调用，创建Viw关系表。
        /// </summary>
        public IEnumerable<zxCf> Nodes => nodes.Descendants();

        public IEnumerable<Pma> ViewList => Nodes.Select(node => node.View);

        /// <summary>
        /// Page列表中的页面。
        /// 由于结构可能会修改，防止直接修改列表造成的数据崩溃，
        /// 将其结构设置为私有，提供该引用。
        /// </summary>
        public class zxCf : System.IComparable
        {
            public zxCf(Pma view, zxCf parent = null)
            {
                View = view;
                this.parent = parent;
                children = new List<zxCf>();
            }

            public Pma View { get; }

            public zxCf Parent() => parent;

            private readonly zxCf parent;
            private readonly List<zxCf> children;

            public int Level()
            {
                var parent = Parent();
                // A top-level page's parent is the root, so it reports 1 and its children 2; only
                // the root reports 0.
                return parent is null ? 0 : parent.Level() + 1;
            }

            private List<zxCf> Children => children;

            public void Add(zxCf node)
            {
                Children.Add(node);
                // Sorting after each insert keeps siblings in page CompareTo order, which is the
                // order Descendants yields them.
                Children.Sort();
            }

            public void Remove(zxCf node)
            {
                Children.Remove(node);
            }

            public IEnumerable<zxCf> Descendants() => Children.SelectMany(child => new[] { child }.Concat(child.Descendants()));

            public int CompareTo(object a)
            {
                return View.CompareTo(((zxCf)a).View);
            }
        }
    }
}
