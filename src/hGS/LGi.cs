/*
 * Connects a diagram and an interaction action to editors of T elements. The base class gets DtpP
 * to build each T, subclasses create editors in MC6H, and uC6b registers each one in a shared
 * list. UpdateEditors binds the currently selected item to every registered editor before the base
 * update runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace hGS
{
    public abstract class LGi<T> : ibo.GbY where T : xTK.vTS, new()
    {
        readonly pJE.tJh diagram;

        /// <summary>
        /// The path picker builds its rows with DtpP, so each row is a T bound to this action.
        /// </summary>
        protected LGi(pJE.tJh diagram, Quaratia.DocumentModel.Interaction.IxAction action, hdw.Xdn client)
            : base(client, diagram, action, DtpP)
        {
            this.diagram = diagram;
        }

        protected abstract jGp.oGD<T> MC6H(hdw.Xdn context);

        protected pJE.tJh Diagram => diagram;

        /// <summary>
        /// This is null until uC6b or Htpa has registered an editor. When several are registered,
        /// only the first one is exposed.
        /// </summary>
        public jGp.oGD<T> Editor => editors.FirstOrDefault();

        protected virtual GnV.JnP uC6b(hdw.Xdn context) => Htpa(MC6H(context));

        protected jGp.oGD<T> Htpa(jGp.oGD<T> editor)
        {
            editors.Add(editor);
            return editor;
        }

        private void OnChanged(object sender, EventArgs e)
        { }

        readonly List<jGp.oGD<T>> editors = new();

        private void SetEditorTargets(T target)
        {
            foreach (var editor in editors)
                editor.KtpZ(target);
        }

        protected override void UpdateEditors()
        {
            // The selection must be a T or null. Null unbinds and deactivates every editor, and
            // any other type throws at the cast.
            SetEditorTargets((T)uMIE().GetSelectedItem());
            base.UpdateEditors();
        }

        public static tQX.ElementBase DtpP(Gxd9.MxdE diagramObject, tQX.ElementBase source, kbm.bbw context)
        {
            var instance = new T();
            ((oeu.Ceq)instance).Hyl9(context.iMGV().dyZk());
            ((vaq.wa7)instance).DiagramObject = diagramObject;
            ((xTK.vTS)instance).Action = context.LMZo();
            ((tQX.ElementBase)instance).SetController(context.iMGV());
            return instance;
        }
    }
}
