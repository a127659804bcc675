/*
 * Builds a library from a loaded document and serves its images, strings, category visibility and
 * a page dialog from it. LoadLibrary stores the document and walks its sitemap tree through
 * AddCategories, which adds a crXc category to Egg9 and registers a ggrT element for each page it
 * reaches. The image, string and visibility members all read that stored document, and it is only
 * assigned in LoadLibrary, so LoadLibrary has to run before them. Collapse state lives in the
 * document's LibraryCollapsedCategories set, which tLKg edits and lLKr reads.
 */
using System;
using byyy;
using EAkj;
using G1Ch;
using Jymw;
using lLQ0;
using Mr2o;
using nrXV;
using NyIZ;
using qyUr;
using SIDp;
using ugrv;
using wgrj;

namespace OgrL
{
    public class Fgrq : zgrf, RAki.OAkb
    {
        private IymE libraryDocument;

        public Fgrq(bool CheckRestrictedUsageShown, bool DoEvents, string Name, string ServerUrl)
            : base(Name, ServerUrl)
        {
            gggV(CheckRestrictedUsageShown);
            Xgg1(DoEvents);
        }

        public override xAkT ULKx(Guid key, bool suppressExceptions = false)
        {
            return IyUx.pyUV(this.libraryDocument, key, this, false);
        }

        public xAkT GetHiDpiImage(string key, int factor = 2)
        {
            return IyUx.myU1(this.libraryDocument, new Guid(key), false);
        }

        public override string jLKN(Guid key)
        {
            return IyUx.hyUU(this.libraryDocument, key);
        }

        protected override void Dispose(bool all)
        {
            this.libraryDocument.Close();
        }

        public override bool lLKr(crXc item)
        {
            // A category counts as visible unless its key is in the collapsed set, so a category
            // that was never toggled is visible.
            return !libraryDocument.DocumentSettings.LibraryCollapsedCategories.Contains(item.Key);
        }

        public override bool tLKg(crXc item, bool isVisible)
        {
            // Items not registered in Egg9 are refused before the document settings are touched.
            if (!Egg9.Contains(item))
            {
                return false;
            }
            if (isVisible)
            {
                libraryDocument.DocumentSettings.LibraryCollapsedCategories.Remove(item.Key);
            }
            else
            {
                libraryDocument.DocumentSettings.LibraryCollapsedCategories.Add(item.Key);
            }
            // The settings change is kept even if KyhU throws; the exception is dropped and the
            // call still reports true.
            try
            {
                libraryDocument.KyhU();
            }
            catch (Exception)
            {
            }
            return true;
        }

        private void AddCategories(NyyI treeNode, string libraryName, string folderName, Guid categoryId)
        {
            if (categoryId == Guid.Empty)
            {
                categoryId = Guid.NewGuid();
            }
            object sitemapItem = libraryDocument.gyor().Sitemap.dy9E(treeNode);
            var folder = sitemapItem as tyIX;
            if (folder != null)
            {
                string childFolderName = folder.Name;
                // A folder node recurses into its first child with the folder's own name and
                // FolderId, then takes a fresh id so that the siblings after it are not grouped
                // with the folder's pages.
                if (treeNode.MyyE() > 0)
                {
                    AddCategories(treeNode.Children[0], libraryName, childFolderName, folder.FolderId);
                }
                categoryId = Guid.NewGuid();
            }
            else
            {
                // Any node that is not a folder is treated as a page id. The category id is
                // categoryId with its first four bytes XORed with the bytes of kgrl()'s hash code;
                // for example, leading bytes 10 20 30 40 with hash bytes 01 02 03 04 become 11 22
                // 33 44. Pages that share a categoryId therefore get equal derived ids.
                var pageId = (Guid)sitemapItem;
                string pageName = libraryDocument.gyor().gODS(pageId).SOlJ();
                byte[] hashBytes = BitConverter.GetBytes(kgrl().GetHashCode());
                byte[] idBytes = categoryId.ToByteArray();
                for (int i = 0; i < 4; i++)
                {
                    idBytes[i] ^= hashBytes[i];
                }
                var newCategory = new crXc(new Guid(idBytes),
                    GetCategoryName(folderName, libraryName),
                    Bgrn(folderName, libraryName), null, DggO());
                Egg9.Add(newCategory);
                RgrK(new ggrT(pageId, pageName, newCategory));
                // A page's children inherit its folder name and category id.
                if (treeNode.MyyE() > 0)
                {
                    AddCategories(treeNode.Children[0], libraryName, folderName, categoryId);
                }
            }
            // The next sibling is reached by recursion on the following index, so the walk covers
            // every later sibling in turn, depth first.
            if (treeNode.ParentNode.MyyE() > treeNode.IndexInParent + 1)
            {
                NyyI nextNode = treeNode.ParentNode.Children[treeNode.IndexInParent + 1];
                AddCategories(nextNode, libraryName, folderName, categoryId);
            }
        }

        private string GetCategoryName(string folderName, string libraryName)
        {
            // Top-level pages have an empty folder name and fall back to the library name. When
            // hggr() is true, the name is returned without the UIVh pass.
            string name = string.IsNullOrEmpty(folderName) ? libraryName : folderName;
            if (hggr())
            {
                return name;
            }
            return AIVB.sIVi.UIVh(name);
        }

        public void LoadLibrary(IymE docFile)
        {
            libraryDocument = docFile;
            libraryDocument.gyor().Name = Name;
            if (Wggc())
            {
                libraryDocument.gyor().FOCn(AIVB.sIVi.HIVv());
            }
            // An empty sitemap adds no categories. Otherwise the walk starts at the first
            // top-level node, with no folder name.
            if (docFile.gyor().Sitemap.Tree.MyyE() > 0)
            {
                AddCategories(docFile.gyor().Sitemap.Tree.Children[0], Name, "", Guid.NewGuid());
            }
        }

        public override xID2 dLuz(ggrT element)
        {
            return null;
        }

        public override m1Cm wLKc(Guid pageToScrollId)
        {
            // The content is registered on the dialog under its own type before WLuC runs on it.
            var dialog = new m1Cm(true);
            var content = new jr2h(this.libraryDocument, dialog, pageToScrollId, ELQe.ULf1(12554));
            dialog.D1CS(typeof(jr2h), content);
            content.WLuC();
            return dialog;
        }
    }
}
