/*
 * Manages a tree of nodes in which each node is bound, through J01S, to either a folder object
 * (MF5) or a design Guid. Folder names and per-design keyword records from uCEn() supply each
 * node's keyword. Ids, keyword links and slash-separated folder paths are all worked out from that
 * same binding. BCFY turns a bound item into a kxsj form, and PCFi rebuilds an item from one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Quaratia.Platform.ObjectPersistanceContext;
using wxDc;
using iFk;
using LF3;
using Jr9;
using CF1;
using QxsL;
using wYP;
using txsy;
using GxsV;
using hzT;
using pxsC;
using vzf;
using gzw;

namespace MF2
{
    public class NF9 : wYl
    {
        public NF9(qzn xav10Project) : base(xav10Project) {}

        public NF9(qzn xav10Project, Guid givenPublishDesignDocument)
            : base(xav10Project, givenPublishDesignDocument) {}

        public override string TypeName
        {
            get { return $"{FxDB.bJku(302278)}"; }
        }

        /// <summary>
        /// Collects an id for every node in the whole subtree, not just the first level: a folder's
        /// FolderId, or the bound Guid itself.
        /// </summary>
        public List<Guid> GetTopLevelIds()
        {
            var guids = new List<Guid>();

            foreach (var child in Tree.GetAllNodesInSubTree())
            {
                // The TreeMap node itself is skipped, so only the nodes beneath it give ids.
                if (child is TreeMap) continue;

                object o = J01S(child);
                if (o is MF5)
                {
                    MF5 design = (MF5) o;
                    guids.Add(design.FolderId);
                }
                else
                {
                    // Anything that is not a folder is cast straight to Guid, so a node bound to
                    // any other object throws here.
                    guids.Add((Guid) o);
                }
            }

            return guids;
        }

        protected virtual string GetBaseHref()
        {
            return "";
        }

        /// <summary>
        /// Builds the link from the base href and the keywords of the tree's direct children only.
        /// </summary>
        public string GetRootKeyword()
        {
            var keywords = new brh<string>();

            foreach (TreeMapNode child in Tree.Children)
            {
                keywords.Add(xCFa(child));
            }

            return D0KM(GetBaseHref(), keywords);
        }

        protected override string DCaE(TreeMapNode child, object o, brh<string> keywords, string customHref = null)
        {
            // Check if we have a custom keyword
            string customKeyword = lCFc(child);
            // A keyword that is not empty wins over any href, so a renamed node keeps its own
            // name.
            if (customKeyword.Length > 0)
                return customKeyword;

            if (customHref != null && customHref.StartsWith(FxDB.bJku(3272)))
                customHref = FxDB.bJku(33518) + customHref;

            if (o is Guid)
            {
                // When no custom href is given, the base href from GetBaseHref is used instead.
                return D0KM(customHref ?? GetBaseHref(), keywords);
            }

            return base.DCaE(child, o, keywords, customHref);
        }

        protected virtual string GetKeywordType()
        {
            return "";
        }

        /// <summary>
        /// Renaming a design writes to its keyword record and creates that record, typed by
        /// GetKeywordType, on first use. Renaming a folder sets its Name. Any other item is left
        /// unchanged.
        /// </summary>
        public override void QCFF(TreeMapNode node, string name)
        {
            object item = J01S(node);
            if (item is Guid)
            {
                Guid design = (Guid)item;
                vzf.wzO designKeyword = uCEn().Wm04(design);

                if (designKeyword == null)
                {
                    uCEn().Am0W(design, GetKeywordType(), name);
                    return;
                }

                designKeyword.QmhF(name);

                return;
            }

            MF5 folder = item as MF5;
            if (folder != null)
            {
                folder.Name = name;
            }
        }

        /// <summary>
        /// Gives the design's keyword text or the folder's name, and "" when neither applies.
        /// </summary>
        public override string lCFc(TreeMapNode node)
        {
            object item = J01S(node);

            if (item is Guid)
            {
                vzf.wzO designKeyword = uCEn().Wm04((Guid)item);
                if (designKeyword != null)
                    return designKeyword.rmhH();
            }
            MF5 folder = item as MF5;
            if (folder != null)
            {
                return folder.Name;
            }

            return "";
        }

        public override string xCFa(TreeMapNode node)
        {
            return lCFc(node);
        }

        protected override kxsj BCFY(object i)
        {
            if (i is MF5)
            {
                MF5 folder = (MF5) i;
                return new FzG(folder);
            }
            else if (i is Guid)
            {
                Guid page = (Guid) i;
                vzf.wzO keywordObj = uCEn().Wm04(page);

                // The Sxsb form carries the page id together with the TypeName of its keyword
                // record.
                return new Sxsb(page, keywordObj.TypeName);
            }

            throw new Exception(FxDB.bJku(302322));
        }

        /// <summary>
        /// Reverses BCFY. A folder-type sitemap item becomes a new MF5 and any other sitemap item
        /// gives Rmmk(). An FzG gives its vCE1() unless that is a qzn. Everything else is converted
        /// to Sxsb, whose Value is returned.
        /// </summary>
        protected override object PCFi(kxsj parse)
        {
            GxsV.hxsP sitemap = parse as hxsP;
            if (sitemap != null)
            {
                if (sitemap.Type == hxsP.ItemType.Folder)
                {
                    return new MF5(Vmsi(), (gxsT) sitemap);
                }
                else
                {
                    return sitemap.Rmmk();
                }
            }

            if (parse is hzT.FzG)
            {
                hzT.FzG fzG = (hzT.FzG) parse;

                if (!(fzG.vCE1() is qzn))
                {
                    return fzG.vCE1();
                }
            }

            Sxsb xsb = parse.ConvertTo<Sxsb>();
            return xsb.Value;
        }

        protected DesignDocumentType GetDesignDocumentType() { return Vmsi().uCEn().sm03(); }

        /// <summary>
        /// A null node is accepted. A node is refused if j0K0 matches it with any off-limits node,
        /// or if it resolves through SCay to the same id as one.
        /// </summary>
        public override bool BCR6(ArrayList dfOffLimits, TreeMapNode n)
        {
            if (n == null) return true;
            Guid folderGuid = SCay(n);

            foreach (TreeMapNode a in dfOffLimits)
            {
                Guid aFolderGuid = SCay(a);

                if (wYl.j0K0(n, a)) return false;

                if (folderGuid == aFolderGuid) return false; // same folder
            }
            return true;
        }

        public override Guid SCay(TreeMapNode n)
        {
            object o = J01S(n);
            MF5 folder = o as MF5;

            if (folder != null) return folder.FolderId;

            return (Guid) o;
        }

        /// <summary>
        /// Starts at the node's parent and climbs to just below the root, so the node itself and
        /// non-folder ancestors add nothing. For root &gt; A &gt; B &gt; page, the path is "A/B".
        /// </summary>
        public string GetFolderPath(TreeMapNode a)
        {
            ArrayList paths = new ArrayList();
            // collect folders' names
            MF5 abMyFolder = null;
            TreeMapNode transformer = a.ParentNode;
            while (!transformer.IsRoot())
            {
                if ((abMyFolder = J01S(transformer) as MF5) != null)
                {
                    paths.Add(abMyFolder.Name);
                }
                transformer = transformer.ParentNode;
            }
            StringBuilder stb_filePath = new StringBuilder();//only folders' names
            bool isFirst = true;
            // Names were gathered from the bottom up, so they are read in reverse to put the
            // outermost folder first.
            for (int i = paths.Count - 1; i >= 0; i--)
            {
                string c = paths[i] as string;
                if (!isFirst)
                {
                    stb_filePath.Append('/');
                }
                isFirst = false;
                stb_filePath.Append(c);
            }

            return stb_filePath.ToString();
        }

        /// <summary>
        /// Each segment is matched against child folders by name, ignoring case, and the first
        /// match is taken. With isFolder, a missing segment gets a new child node bound to a new
        /// MF5, so "A/B" creates A and then B as needed.
        /// </summary>
        public TreeMapNode FindFolderNode(string path, bool isFolder = false, TreeMapNode root = null) // path['/'separated]
        {
            TreeMapNode transformer = Tree;
            if (root != null)
            {
                transformer = root;
            }

            // An empty path gives the starting node itself: the tree, or the given root.
            if (path.Length == 0) return transformer;
        
            string[] pathnames = path.Split('/');

            int i = 0;
            while (i<pathnames.Length)
            {
                string name = pathnames[i];
                TreeMapNode targetNode = null;
                foreach (TreeMapNode child in transformer.Children)
                {
                    MF5 f = J01S(child) as MF5;
                    if (f != null && f.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        targetNode = child;
                        break;
                    }
                }

                if (targetNode == null)
                {
                    // Without isFolder, one missing segment makes the whole lookup return null.
                    if (isFolder == false) return null;
                    targetNode = transformer.CreateChild();
                    WCa1(targetNode, new MF5(Vmsi(), name));
                }

                transformer = targetNode;
                i += 1;
            }
            return transformer;
        }
    }
}
