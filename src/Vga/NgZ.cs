/*
 * For each file found in a directory under a base path, ensures a matching start and end marker
 * pair exists in one shared text file, empties whatever lies between them, and fills it with
 * entries gathered from that page's sitemap tree. wjH8 drives the loop and writes the file once at
 * the end. AppendUsedOnEntries walks the tree recursively. Both methods share the document given
 * to the constructor, whose open document changes with each page file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace Vga
{
    public class NgZ
    {
        private readonly iej.eew document;

        public NgZ(doC.coO document)
        {
            // The cast through object lets these two types be converted at all; a non-null
            // argument that is not an iej.eew throws InvalidCastException here.
            this.document = (iej.eew)(object)document;
        }

        public void wjH8()
        {
            string basePath = B7o.O78.Dq5B().IFsA();
            // Drops the last occurrence of this string and everything after it from the base path.
            basePath = basePath.Remove(basePath.LastIndexOf(fraD.xraI.qESJ(76140), StringComparison.Ordinal));
            string[] pageFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(new string[] { basePath, fraD.xraI.qESJ(76140), fraD.xraI.qESJ(3770), fraD.xraI.qESJ(76158), fraD.xraI.qESJ(76172), fraD.xraI.qESJ(4154) }), fraD.xraI.qESJ(24098), SearchOption.TopDirectoryOnly);
            if (FHt.jHD.pqo(pageFiles))
            {
                return;
            }
            string path = System.IO.Path.Combine(basePath, fraD.xraI.qESJ(76206), fraD.xraI.qESJ(76218), fraD.xraI.qESJ(76248));
            string text = System.IO.File.ReadAllText(path);
            System.Text.StringBuilder script = new System.Text.StringBuilder(text);
            // Sections for pages not yet in the file are inserted directly after this anchor.
            int anchorIndex = text.IndexOf(fraD.xraI.qESJ(76284), StringComparison.Ordinal);
            foreach (string pageFile in pageFiles)
            {
                string pageName = System.IO.Path.GetFileName(pageFile).Replace(fraD.xraI.qESJ(10384), "");
                string startMarker = string.Format(fraD.xraI.qESJ(76410), pageName);
                string endMarker = string.Format(fraD.xraI.qESJ(76556), pageName);
                // Searched in text rather than script; text is refreshed at the end of every pass,
                // so both hold the same content and positions at this point.
                int index = text.IndexOf(startMarker, StringComparison.Ordinal);
                if (index == -1)
                {
                    // New section: the start marker followed at once by the end marker, with
                    // nothing between them yet.
                    index = anchorIndex + fraD.xraI.qESJ(76284).Length;
                    script.Insert(index, startMarker);
                    script.Insert(index + startMarker.Length, endMarker);
                }
                else
                {
                    int contentStart = index + startMarker.Length;
                    // Existing section: deletes the old content between the markers. For example,
                    // a start marker at 100 that is 20 characters long and an end marker at 150
                    // remove the 30 characters from 120.
                    script.Remove(contentStart, text.IndexOf(endMarker, StringComparison.Ordinal) - contentStart);
                }
                System.Text.StringBuilder usedOn = new System.Text.StringBuilder(string.Concat(fraD.xraI.qESJ(76698), string.Format(fraD.xraI.qESJ(76718), pageName)));
                // Opening the page changes what bF35() returns, so the sitemap read below belongs
                // to this page.
                this.document.OpenDocument(pageFile, false);
                if (this.document.bF35().Sitemap.Tree.tguf() > 0)
                {
                    this.AppendUsedOnEntries(this.document.bF35().Sitemap.Tree.Children[0], usedOn);
                }
                usedOn.AppendFormat(fraD.xraI.qESJ(76806), fraD.xraI.qESJ(76832));
                // In both branches the new content lands right after the start marker and before
                // the end marker.
                script.Insert(index + startMarker.Length, usedOn.ToString());
                // Keeps text equal to script so the next page's IndexOf positions are valid for
                // the builder.
                text = script.ToString();
            }
            System.IO.File.WriteAllText(path, script.ToString(), System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Appends entries for a node, then recurses into its first child and then its next
        /// sibling. This gives a pre-order walk of the whole subtree plus the remaining siblings,
        /// with a stack depth that grows with both tree depth and sibling count.
        /// </summary>
        private void AppendUsedOnEntries(s9X.g9f node, System.Text.StringBuilder builder)
        {
            object item = this.document.bF35().Sitemap.agJs(node);
            m9H.C9U page = item as m9H.C9U;
            if (page != null)
            {
                string name = page.Name;
                builder.AppendFormat(fraD.xraI.qESJ(76844), fraD.xraI.qESJ(76832), name);
                builder.AppendFormat(fraD.xraI.qESJ(76884), fraD.xraI.qESJ(76832), name);
            }
            else
            {
                // Any item that is not a page is unboxed as a Guid, and any other type throws
                // here.
                Guid id = (System.Guid)item;
                MzC.xzO master = this.document.bF35().UnOh(id);
                string masterName = master.jnjj();
                builder.AppendFormat(fraD.xraI.qESJ(76844), fraD.xraI.qESJ(76832), masterName);
                builder.AppendFormat(fraD.xraI.qESJ(76884), fraD.xraI.qESJ(76832), masterName);
                object package = this.document.MF3x().OpenDocument(master.PackageId, master.fnrt());
                E92.f9C diagramPackage = package as E92.f9C;
                if (diagramPackage != null)
                {
                    // Gathers translation strings from every diagram object; only those passing
                    // the check below are appended.
                    IEnumerable<string> translations = FHt.jHD.D2EN<FRF.sR1, string>(diagramPackage.Diagram.DiagramObjects, diagramObject => diagramObject.GetTranslationStrings(), false);
                    foreach (string translation in translations)
                    {
                        if (!hUM.aUs.D2qK(translation))
                        {
                            builder.AppendFormat(fraD.xraI.qESJ(76884), fraD.xraI.qESJ(76832), translation);
                        }
                    }
                }
                string value = K95.f9F.MgRc(this.document.MF3x(), master.PackageId);
                if (hUM.aUs.Y2qf(value))
                {
                    builder.AppendFormat(fraD.xraI.qESJ(76884), fraD.xraI.qESJ(76832), hUM.aUs.K2qN(value));
                }
            }

            if (node.tguf() > 0)
            {
                this.AppendUsedOnEntries(node.Children[0], builder);
            }
            // Moves on to the next sibling while the parent still has children after this one.
            if (node.ParentNode.tguf() > node.IndexInParent + 1)
            {
                s9X.g9f sibling = node.ParentNode.Children[node.IndexInParent + 1];
                this.AppendUsedOnEntries(sibling, builder);
            }
        }
    }
}
