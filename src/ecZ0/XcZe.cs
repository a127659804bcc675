/*
 * Keeps a list of ImageBox objects and a mask flag, and hands most work to one UcZc handler built
 * in the constructor with the editor and this instance. FL0X gives ImageBoxes to the editor, sets
 * the handler's Editor and registers it. mLa7 undoes this and calls Ac93(true) to reverse the
 * earlier Ac93(false). Each method taking a point forwards it to the handler and returns true.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quaratia.DocumentModel.Objects;
using LcZV;

namespace ecZ0
{
    public class XcZe : BcuX.BcuW
    {
        /// <summary>
        /// Created once and reused by every FL0X and mLa7 pair; only its Editor reference changes
        /// between them.
        /// </summary>
        private readonly UcZc imageBoxHandler;
        private List<ImageBox> imageBoxes;
        private bool showMask;

        public XcZe(Lc1K.Mc1u editor) : base(editor)
        {
            imageBoxHandler = new UcZc(editor, this);
        }

        public List<ImageBox> ImageBoxes
        {
            get => imageBoxes;
            set => imageBoxes = value;
        }

        public bool ShowMask
        {
            get => showMask;
            set => showMask = value;
        }

        public override bool xLau() => true;

        public override bool QLaK() => true;

        public override bool XLal() => true;

        public override bool bLaa() => true;

        public override void WLkH(BcuX.BcuW control)
        {
            // When Bcum.mcud.mcuo accepts the control, the base WLkH is skipped entirely.
            if (Bcum.mcud.mcuo(control))
            {
                return;
            }

            base.WLkH(control);
        }

        public override void FL0X(Lc1K.Mc1u editor)
        {
            editor.Ac93(false);
            editor.ncMp(ImageBoxes, false, false);
            editor.HcOL(ImageBoxes);

            imageBoxHandler.Editor = editor;
            imageBoxHandler.QLaw();
            editor.JcMc(imageBoxHandler);
            // In this class ShowMask is read only here, so a later change to it has no effect
            // until the next FL0X call.
            imageBoxHandler.GcZ9(ShowMask);
        }

        public override bool eLki(Lc1K.Mc1u editor)
        {
            TcuS();
            return true;
        }

        public override bool OLam(Lc1K.Mc1u editor, q1JU.P1J1 e, xAkU.PAk1 point)
        {
            imageBoxHandler.OLam(e, point);
            return true;
        }

        public override bool eLao(Lc1K.Mc1u editor, q1JU.P1J1 e, xAkU.PAk1 point)
        {
            imageBoxHandler.eLao(e, point);
            return true;
        }

        public override bool DLah(Lc1K.Mc1u editor, q1JU.P1J1 e, xAkU.PAk1 point)
        {
            // The editor's McjN result picks between the handler's DLkE and DLah, which take the
            // same arguments.
            if (editor.McjN())
            {
                imageBoxHandler.DLkE(e, point);
            }
            else
            {
                imageBoxHandler.DLah(e, point);
            }
            return true;
        }

        public override void mLa7(Lc1K.Mc1u editor, BcuX.BcuW childctrl)
        {
            imageBoxHandler.RcZL();
            imageBoxHandler.ILat();
            // Editor is cleared only after RcZL and ILat, so both run while it is still set.
            imageBoxHandler.Editor = null;
            editor.dcMV(imageBoxHandler);
            editor.wc9m(true);
            editor.Ac93(true);
            editor.HcOL(ImageBoxes);
            editor.PcAY();
        }
    }
}
