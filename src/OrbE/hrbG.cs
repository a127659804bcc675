/*
 * Links a diagram-object selection to a view. AdjustGeometry sends each geometry edit to one of
 * two view calls. Update boils the current selection down to boolean traits and passes them, with
 * the object list, to the view. The class owns the selection and disposes it with itself.
 */
using System.Collections.Generic;
using System.Linq;

using eI6b;
using pA5n = global::Geometry.Rect;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using dLvA;
using Krj5;
using kroW;
using grj8;
using mtr;

namespace OrbE
{
    public class hrbG : Jtx, zrjP, System.IDisposable
    {
        private readonly Prj4 selection;
        public readonly nro0 View;

        /// <summary>
        /// Runs DLvO.MTTr() once, before hrbG is first used.
        /// </summary>
        static hrbG()
        {
            DLvO.MTTr();
        }

        public override void rLSC() { }

        public void AdjustGeometry(pA5n adjustment, GeometryEditType editType)
        {
            // A double-click always goes to SrhB. Otherwise only a single selected object uses
            // SrhB. A null list, or zero or several objects, goes to ErhY along with the edit
            // type.
            if(editType == GeometryEditType.DoubleClick)
            {
                View.SrhB(adjustment);
                return;
            }

            List<FI6j> l = selection.DiagramObjects;
            if(l != null && l.Count == 1)
            {
                View.SrhB(adjustment);
            }
            else
            {
                View.ErhY(adjustment, editType);
            }
        }

        public void Update()
        {
            // Copies the list, so the list handed to the view keeps its contents if the
            // selection's list later changes.
            List<FI6j> objs = selection.DiagramObjects.ToList<FI6j>();
            bool flag = objs.Count > 1;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;
            bool flag7 = false;
            bool flag8 = false;
            bool flag9 = false;
            bool flag10 = false;

            // Each flag here is true only when every object matches a type or a type-and-property
            // test. An empty selection leaves them false instead of vacuously true.
            if(objs.Count > 0)
            {
                flag2 = !objs.Any((FI6j obj) => !(obj is VectorShape));

                flag3 = !objs.Any((FI6j obj) =>
                {
                    if(!(obj is RichTextObject)) { return true; }
                    return !((RichTextObject)obj).AutoFitWidth;
                });

                flag4 = !objs.Any((FI6j obj) =>
                {
                    if(!(obj is TextRectObject)) { return true; }
                    return !((TextRectObject)obj).AutoFitHeight;
                });

                flag5 = !objs.Any((FI6j obj) => !(obj is SelectionButton));
                flag6 = !objs.Any((FI6j obj) => !(obj is ImageBox));

                flag7 = !objs.Any((FI6j obj) =>
                {
                    if(!(obj is ImageBox)) { return true; }
                    return !((ImageBox)obj).PreserveCornersEnabled;
                });

                // Unlike its neighbors, true if at least one ImageBox has a non-vector base image,
                // even in a mixed selection.
                flag8 = objs.OfType<ImageBox>().Any((ImageBox imageBox) => !imageBox.IsBaseImageVector);
                flag9 = !objs.Any((FI6j obj) => !(obj is DynamicPanel));

                flag10 = !objs.Any((FI6j obj) =>
                {
                    if(!(obj is DynamicPanel)) { return true; }
                    return !((DynamicPanel)obj).IsPercentWidth;
                });
            }

            if(!View.CO95())
            {
                View.nO94(true);
                View.vO9I().Visible = true;
            }

            // The seventh argument needs two or more objects, all VectorShape: one vector shape
            // alone makes it false.
            View.vrmR(flag2, flag6, flag7, flag8, flag9, flag10, flag & flag2, flag5, flag3, flag4);
            View.Objects = objs;
            View.Erht("");
            View.Xrhi();
        }

        public override void Dispose()
        {
            // Releases the owned selection before base cleanup.
            selection.Dispose();
            base.Dispose();
        }

        void zrjP.oLSR()
        {
            COF5();
        }
    }
}
