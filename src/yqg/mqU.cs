/*
 * Toolbar panel that shows either a single-object or a multi-object geometry editor for the
 * diagram objects held by an Eqp. While disabled, or when zgc.prs is true for the list, Update
 * deactivates the panel and gives the list to the single editor. Otherwise Update keeps one of the
 * two editors as control 0 and passes it the objects. pt4c sets the enabled flag and refreshes
 * through the Eqp, and disposing the panel disposes that Eqp.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.ToolBoxes.Components;
using Quaratia.Platform;
using fqW;
using fqX;
using gxqi;
using hus;
using Wgh;
using wxDc;
using YJv;

namespace yqg
{
    public class mqU : GnV.JnP, XqD, IDisposable
    {
        private readonly Eqp updater;

        private readonly wuu.Tuq singleObjectEditor;

        private readonly du7.wuQ multiObjectEditor;

        /// <summary>
        /// Starts false, so Update takes the inactive path until pt4c(true) is called.
        /// </summary>
        private bool enabled;

        private Qqz CurrentEditor
        {
            get
            {
                return GetControl(0) as Qqz;
            }
        }

        private List<oJ2> DiagramObjects
        {
            get
            {
                return updater.DiagramObjects;
            }
        }

        public mqU(Eqp a)
        {
            updater = a;
            singleObjectEditor = new wuu.Tuq(a.Client, GeometryEditorMode.Toolbar, "", null);
            multiObjectEditor = new du7.wuQ(a.Client, GeometryEditorMode.Toolbar, FxDB.bJku(53702), null);
            AddControl(singleObjectEditor, true);
        }

        public void SCDU(Qxqy a, GeometryEditType b)
        {
            CurrentEditor.wtKT(a);
        }

        public void Update()
        {
            if (!IsEnabled() || zgc.prs(DiagramObjects))
            {
                SetActive(false);
                CurrentEditor.kt1e();
                singleObjectEditor.Objects = zgc.ITqD(DiagramObjects);
                return;
            }

            SetActive(true);
            // Uses the multi editor only for two or more objects when the first one's Q0Tn() is
            // false. Three objects with Q0Tn() false on the first go to the multi editor. One
            // object, or three with Q0Tn() true on the first, stay with the single editor.
            if (DiagramObjects.Count > 1 && !zgc.First(DiagramObjects).Q0Tn())
            {
                if (GetControl(0) is wuu.Tuq)
                {
                    ClearControls();
                    AddControl(multiObjectEditor, true);
                }

                multiObjectEditor.Objects = zgc.ITqD(DiagramObjects);
            }
            else
            {
                if (GetControl(0) is du7.wuQ)
                {
                    ClearControls();
                    AddControl(singleObjectEditor, true);
                }

                singleObjectEditor.Objects = zgc.ITqD(DiagramObjects);
            }
        }

        private bool IsEnabled()
        {
            return enabled;
        }

        public void pt4c(bool a)
        {
            enabled = a;
            updater.Update();
        }

        public override void mCDS()
        {
            Qqz qqz = GetControl(0) as Qqz;
            if (qqz != null)
            {
                qqz.btK1().BtbX().mCDS();
            }
        }

        public override void Dispose()
        {
            updater.Dispose();
            base.Dispose();
        }

        void XqD.UCD5()
        {
            Blur();
        }
    }
}
