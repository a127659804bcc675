using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utils;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        private Quaratia.DocumentModel.Objects.Repeater i1V0;

        private int O1VW;

        /// <summary>
        /// Returns -1 outside a repeater, whatever item id was passed.
        /// </summary>
        public int ItemId
        {
            get
            {
                if (i1V0 == null)
                {
                    return -1;
                }

                return O1VW;
            }
        }

        private pJE.tJh C1VQ;

        private int i1V5;

        private bool a1V4;

        public pJE.tJh TopDiagram
        {
            get
            {
                return v1Vf;
            }
            private set
            {
                v1Vf = value;
            }
        }

        private pJE.tJh v1Vf;

        private CF6.oFZ i1VZ;

        private CF6.oFZ r1Vz;

        private bool K1Ix;

        /// <summary>
        /// With no current trap, only the item scope is opened. Otherwise the object is appended to
        /// the trap paths, and disposal pops it again.
        /// </summary>
        public IDisposable u1Vw(YJv.oJ2 obj, int? itemId = null)
        {
            if (i1VZ == null)
            {
                return PushItem(obj.EmsJ(), itemId);
            }
            List<IDisposable> list = new List<IDisposable>();
            ReferenceDiagramObject referenceDiagramObject = obj as ReferenceDiagramObject;
            if (referenceDiagramObject != null)
            {
                i1VZ.F0Ja().Add(obj.EmsJ());
                list.Add(CF6.oFZ.f0J0(referenceDiagramObject.Diagram));
            }
            i1VZ.H0JO().Add(obj.EmsJ());
            list.Add(PushItem(obj.EmsJ(), itemId));
            A1g6(referenceDiagramObject?.Diagram);
            // Keeps the previous repeater and row so disposal restores the outer context for
            // nested repeaters.
            Repeater repeater = i1V0;
            int num = O1VW;
            if (itemId.HasValue)
            {
                i1V0 = (Repeater)obj;
                O1VW = itemId.Value;
            }
            return new DisposableAction(delegate
            {
                foreach (IDisposable trap in list)
                {
                    trap.Dispose();
                }
                Y1Vt(obj);
                i1V0 = repeater;
                O1VW = num;
            }, null);
        }

        /// <summary>
        /// The stylesheet values that cases changed while the current item is evaluated, each kept
        /// as the step that puts the old value back. The steps that change those values (build A's
        /// SetStyleInner, ApplyToImage and DoApplyToOpacity) are lost; they add their undo here.
        /// </summary>
        private readonly List<Action> backupStylesheetProperties = new List<Action>();

        /// <summary>
        /// Puts back the stylesheet values that cases changed since the last call and clears the
        /// backup. The latest change is undone first, so a value changed twice ends at the value
        /// it had before the first change.
        /// </summary>
        public void RestoreBackupStylesheetProperties()
        {
            for (int index = backupStylesheetProperties.Count - 1; index >= 0; index--)
            {
                backupStylesheetProperties[index]();
            }
            backupStylesheetProperties.Clear();
        }

        public void Y1Vt(YJv.oJ2 obj, IDisposable traps = null)
        {
            if (traps != null)
            {
                traps.Dispose();
            }
            if (i1VZ != null)
            {
                ReferenceDiagramObject referenceDiagramObject = obj as ReferenceDiagramObject;
                R1gD(referenceDiagramObject?.Diagram);
                // Removes the most recently pushed id. Calls must pair with u1Vw in LIFO order.
                Guid value = i1VZ.H0JO().Last();
                i1VZ.F0Ja().Remove(value);
                i1VZ.H0JO().Remove(value);
            }
        }

        /// <summary>
        /// Takes the last context id off the path (and off its master ids when it names a master)
        /// and makes it the path's target, so the path then names the enclosing panel, repeater or
        /// master. With copy the caller's path is left alone and a changed copy is returned.
        /// </summary>
        private CF6.oFZ RemoveLastContext(CF6.oFZ path, bool copy)
        {
            if (copy)
            {
                path = (CF6.oFZ)path.Copy();
            }
            Guid last = path.H0JO().Last();
            path.H0JO().RemoveAt(path.H0JO().Count - 1);
            path.F0Ja().Remove(last);
            path.SetWidgetId(last);
            return path;
        }

        public void R1gD(pJE.tJh diagram = null)
        {
            if (diagram == null)
            {
                diagram = C1VQ;
            }

            foreach (YJv.oJ2 diagramObject in k1gC(diagram))
            {
                diagramObject.SetStateStyle(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, true, false);
            }
        }

        /// <summary>
        /// The objects of the diagram with those inside panels and repeaters, not inside masters.
        /// Build A also passed each object through an iterator (C1gR) whose body is lost; each
        /// object stands for itself here.
        /// </summary>
        private IEnumerable<YJv.oJ2> k1gC(pJE.tJh diagram)
        {
            return LJz.DiagramObjectExtensions.FlattenObjects(diagram.DiagramObjects, false, true, false, true, false, false, null);
        }

        public void A1g6(pJE.tJh diagram = null)
        {
            if (diagram == null)
            {
                diagram = C1VQ;
            }

            foreach (YJv.oJ2 diagramObject in k1gC(diagram))
            {
                u1gP(diagramObject);
            }
        }

        /// <summary>
        /// Disabled overrides every other state except hint: error, selected, hover and pressed are not
        /// applied to a disabled object.
        /// </summary>
        private void u1gP(YJv.oJ2 diagramObject)
        {
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState state = Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal;
            PlainTextObject textObject = diagramObject as PlainTextObject;
            // Empty plain text shows its hint style; this combines with any other state.
            if (textObject != null && string.IsNullOrEmpty(textObject.Text))
            {
                state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Hint;
            }

            if (diagramObject.Disabled)
            {
                state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled;
                diagramObject.SetStateStyle(state, true, false);
                return;
            }

            if (diagramObject.Error)
            {
                state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Error;
            }

            if (diagramObject.Selected)
            {
                state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected;
            }

            if (v1g4(diagramObject))
            {
                state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver;
                // Pressed is applied only together with hover, so a press outside the object does not
                // style it.
                if (K1Ix)
                {
                    state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown;
                }
            }

            diagramObject.SetStateStyle(state, true, false);
        }

        /// <summary>
        /// Refreshes appearance now and returns a scope whose disposal restores the diagram's
        /// objects to the normal style, the pairing that u1Vw and Y1Vt use (build A's restore
        /// closure for this scope is lost).
        /// </summary>
        public IDisposable v1g5(pJE.tJh diagram)
        {
            A1g6(diagram);
            return new DisposableAction(delegate
            {
                R1gD(diagram);
            }, null);
        }

        private bool v1g4(YJv.oJ2 diagramObject)
        {
            if (K1g8())
            {
                return diagramObject.EmsJ() == r1Vz.d0J3();
            }

            return false;
        }

        /// <summary>
        /// The hover path counts only when its path list matches the current root path element
        /// by element, so an object with the same id under a different reference does not show hover.
        /// </summary>
        private bool K1g8()
        {
            if (r1Vz == null)
            {
                return false;
            }

            if (i1VZ.F0Ja().Count != r1Vz.F0Ja().Count)
            {
                return false;
            }

            for (int index = 0; index < i1VZ.F0Ja().Count; index++)
            {
                if (i1VZ.F0Ja()[index] != r1Vz.F0Ja()[index])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
