/*
 * Part of a grid definition that finds the object at a given position with per-position caches,
 * lets a registered object take over those lookups, and runs clipboard commands. Cut, Copy and
 * Paste first offer the action to the items in Eci8 and fall back to Eci5 only when none of them
 * handles it. OcO8 rewrites text formatting either in the object returned by OcjB or, failing
 * that, in each text object from ccHV through one composite edit. The Client setter moves three
 * event handlers from the old client to the new one.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        /// <summary>
        /// With includeGroups false, a set xciJ wins for every position; otherwise the scBA cache
        /// is used, or the first matching candidate is found and the search descends through nested
        /// containers to the innermost object at id. With includeGroups true, only candidates
        /// passing ILC2 are considered, there is no descent, and scBA is neither read nor written.
        /// </summary>
        private object tcOa(global::Quaratia.Geometry.Vector2D id, bool includeGroups = false)
        {
            if (!includeGroups)
            {
                // The xciJ value is returned before the cache is read and is never stored in it.
                if (xciJ != null)
                    return xciJ;
                if (scBA.ContainsKey(id))
                    return scBA[id];
            }

            object result = null;
            foreach (eI6b.FI6j candidate in eVaz.mVap.XVRw<eI6b.FI6j>(acsz()))
            {
                if (includeGroups && !candidate.ILC2())
                    continue;
                if (!candidate.cLRQ(id, includeGroups))
                    continue;

                result = candidate;
                if (!includeGroups)
                {
                    DiagramObjectContainer container = result as DiagramObjectContainer;
                    // Each pass asks the current container for its child at id, so the result ends
                    // up being the deepest object found; a container with no child there stops the
                    // loop and is itself the result.
                    while (container != null)
                    {
                        eI6b.FI6j diagramObject = eIpl.DiagramObjectExtensions.GetAt(container.DiagramObjects, id, ocj8());
                        if (diagramObject == null)
                            break;

                        result = diagramObject;
                        container = result as DiagramObjectContainer;
                    }
                }
                // Only the first candidate that matches is used, in the order XVRw yields them.
                break;
            }

            // A null result is cached too, so a later lookup at the same id returns null from scBA
            // without scanning again.
            if (!includeGroups)
                scBA[id] = result;
            return result;
        }

        public void McOk(ecly.jclI editor)
        {
            xciJ = editor;
        }

        /// <summary>
        /// Clears the registration only when the same instance is passed, so releasing an object
        /// that is no longer registered leaves the current one in place.
        /// </summary>
        public void vcO7(ecly.jclI editor)
        {
            if (xciJ != editor)
                return;

            xciJ = null;
        }

        /// <summary>
        /// Group-aware lookups are kept in ecBq, apart from scBA; a null result is cached here as
        /// well.
        /// </summary>
        eI6b.FI6j McOD(global::Quaratia.Geometry.Vector2D id)
        {
            if (!ecBq.ContainsKey(id))
                return ecBq[id] = tcOa(id, true) as eI6b.FI6j;

            return ecBq[id];
        }

        internal eI6b.FI6j dcOC(global::Quaratia.Geometry.Vector2D id)
        {
            return RcsS().Kcuu(id);
        }

        public void rcOR(eI6b.FI6j container, bool forceText = false)
        {
            RcsS().McKv(container, forceText);
        }

        public bool fcO6()
        {
            return eVaz.mVap.AV7e(Eci8, editor => editor.fbm());
        }

        public bool CcOP()
        {
            return eVaz.mVap.AV7e(Eci8, editor => editor.fbn());
        }

        /// <summary>
        /// Nothing is cut while wc9o() is true, and the first item in Eci8 that passes cLaD and
        /// cuts successfully ends the call.
        /// </summary>
        public bool Cut()
        {
            if (wc9o())
                return false;

            foreach (xcSS.tcSZ sh in Eci8)
            {
                if (sh.cLaD())
                {
                    if (sh.Cut())
                        return true;
                }
            }

            if (Selection.Count == 0)
                return false;

            // The result of Copy is ignored, and the selection is deleted only when nLad() allows
            // it, yet the method still reports true.
            Eci5.Copy(false);
            if (nLad())
                Delete(true, null);
            return true;
        }

        internal ayq1.iyqy KcO5(SIDp.xID2 client, IEnumerable<eI6b.FI6j> floatingAndTreeObjects, bool isCutOrCopy, out Guid[] containerIds,
                                  bool clearInteractions, bool clearSpecificCaseSideEffects = false)
        {
            return TVHc.pVHy(Client, client, floatingAndTreeObjects, isCutOrCopy, out containerIds, clearInteractions, clearSpecificCaseSideEffects, false, out _);
        }

        public bool Copy(bool copyText = false)
        {
            if (wc9o())
                return false;

            foreach (xcSS.tcSZ sh in Eci8)
            {
                if (sh.cLaD())
                {
                    if (sh.Copy())
                        return true;
                }
            }

            if (Selection.Count == 0)
                return false;

            return Eci5.Copy(copyText);
        }

        public bool Paste(bool fromContextMenu = false)
        {
            // Unlike Cut and Copy, the items in Eci8 get to handle Paste before the wc9o() check.
            if (eVaz.mVap.AV7e(Eci8, _ => _.Paste(false)))
                return true;

            if (wc9o())
                return false;

            // The value from ccjH() is passed only for context-menu pastes; other pastes pass
            // null.
            return Eci5.Paste(fromContextMenu ? this.ccjH() : null);
        }

        public void vcO4(IEnumerable<eI6b.FI6j> tableObjects)
        {
            Client.OLnh().jBM(tableObjects);
        }

        public void PasteAsTable()
        {
            Eci5.PasteAsTable();
        }

        public void PasteAsImage(bool fromContextMenu)
        {
            Eci5.PasteAsImage(fromContextMenu ? this.ccjH() : null);
        }

        public void PasteAsPlainText(bool fromContextMenu)
        {
            // When OcjB returns an object, it handles the plain-text paste alone and Eci5 is not
            // used.
            if (OcjB() != null)
            {
                OcjB().uLz0();
                return;
            }
            Eci5.PasteAsPlainText(fromContextMenu ? this.ccjH() : null);
        }

        public bool OcO8(bool plainText)
        {
            long savedSelectionStart, savedSelectionLength;
            c17M.P17A tempAnnotation;

            // This path edits the text directly; it tries the value from gLzX first and uses
            // AttributedString only when that value fails F1aw.
            if (OcjB() != null)
            {
                savedSelectionStart = OcjB().sL5t();
                savedSelectionLength = OcjB().jLzW();
                tempAnnotation = OcjB().gLzX();
                if (X1aG.H1a3.F1aw(tempAnnotation))
                {
                    tempAnnotation.g17C(plainText);
                    OcjB().PLzZ(tempAnnotation);
                }
                else
                {
                    tempAnnotation = OcjB().AttributedString;
                    if (X1aG.H1a3.F1aw(tempAnnotation))
                    {
                        tempAnnotation.g17C(plainText);
                        OcjB().AttributedString = tempAnnotation;
                    }
                }

                // The selection saved above is applied again after the text is written back.
                OcjB().Select(savedSelectionStart, savedSelectionLength);
                return true;
            }

            // Each changed text becomes one command in a single composite edit; if no object
            // qualifies, the edit is empty but is still passed to ycM1.
            v1Gq.CompositeEdit commands = new v1Gq.CompositeEdit(Array.Empty<R1w1.D1wy>());
            foreach (IHasText ihasText in eVaz.mVap.qVk1<IHasText>(ccHV()))
            {
                c17M.P17A tempAnnotation2 = ihasText.AttributedString;
                if (!X1aG.H1a3.F1aw(tempAnnotation2))
                    continue;

                tempAnnotation2 = tempAnnotation2.t170();
                tempAnnotation2.g17C(plainText);
                commands.Add(kc6V.cc6c.hc6I((eI6b.FI6j)ihasText, tempAnnotation2));
            }
            return ycM1(commands, false);
        }

        public void PasteAsAnnotation()
        {
            Eci5.PasteAsAnnotation();
        }

        public void PasteIncludingLocked(bool fromContextMenu = false)
        {
            Eci5.PasteIncludingLocked(fromContextMenu ? this.ccjH() : null);
        }

        public void PasteStyle()
        {
            Eci5.PasteStyle();
        }

        public qsM.MsA Client
        {
            get
            {
                return icBL;
            }
            // The three handlers are detached from the old client before the field is replaced and
            // attached to the new one, so only the current client raises them; null is accepted on
            // both sides.
            private set
            {
                if (icBL != null)
                {
                    icBL.QLna().Eyo3(QcAr);
                    icBL.QLna().lyow(qcAx);
                    icBL.LLex().dV0d(bcOz);
                }
                icBL = value;
                if (icBL != null)
                {
                    icBL.QLna().EyoY(QcAr);
                    icBL.QLna().QyoE(qcAx);
                    icBL.LLex().CV0t(bcOz);
                }
            }
        }
    }
}
