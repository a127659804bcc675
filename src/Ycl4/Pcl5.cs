/*
 * An editor tool that scrolls the view by dragging. A press records the start point from ScjF and
 * changes the cursor. Each move shifts ScrollLocation by how far fcbH has drifted from that start.
 * Release or switching tools ends the pan. Separately, Wcl8 recomputes an enabled flag from
 * modifier keys and the editor's active tool.
 */
using B12G;
using BcuX;
using Bcum;
using BMwZ;
using Lc1K;
using Quaratia.Constants;
using q1JU;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace Ycl4
{
    public class Pcl5 : BcuW
    {
        private bool panning;
        private dAPE panStart;
        private bool enabled;
        private bool scrolling;
        public override mMwX kLky() => mMwX.gMtM();
        public override bool xLau() => true;
        public override bool QLaK() => true;
        public override bool XLal() => true;
        public override bool bLaa() => true;
        public Pcl5(Mc1u editor) : base(editor)
        {
        }
        public bool fclJ()
        {
            return enabled;
        }
        private void ycl2(bool value)
        {
            enabled = value;
        }
        public void Wcl8(Mc1u editor)
        {
            // True only while Control or Alt is held and mcud.Xcuf accepts the editor's current
            // tool, so Alt alone with a rejected tool gives false.
            bool value = (global::Quaratia.Constants.AxKeysExtensions.HasControlKey(C123.O127().UL2D()) || global::Quaratia.Constants.AxKeysExtensions.HasAltKey(C123.O127().UL2D())) && mcud.Xcuf(editor.McTM());
            // Only a real change calls CcU8, so repeated polling with the same keys leaves the
            // editor alone.
            if (fclJ() != value)
            {
                ycl2(value);
                editor.CcU8();
            }
        }
        public override bool OLam(Mc1u editor, P1J1 input, PAk1 context)
        {
            // A second press during a pan keeps the first start point and cursor.
            if (!panning)
            {
                panning = true;
                panStart = editor.ScjF();
                editor.CcL0(mMwX.KMtL());
            }
            return true;
        }
        public override bool eLao(Mc1u editor, P1J1 input, PAk1 context)
        {
            // The scrolling flag blocks a nested eLao while the ScrollLocation assignment runs.
            if (panning && !scrolling)
            {
                scrolling = true;
                // With start (10,10) and current (15,10), ScrollLocation drops by (5,0).
                editor.ScrollLocation = editor.ScrollLocation - (editor.fcbH() - panStart);
                scrolling = false;
                editor.DcOc();
            }
            return true;
        }
        public override bool DLah(Mc1u editor, P1J1 input, PAk1 context)
        {
            panning = false;
            editor.EcLW();
            return true;
        }
        public override void mLa7(Mc1u editor, BcuW tool)
        {
            // Leaving the tool mid-drag does the same cleanup as release, so later moves do
            // nothing.
            panning = false;
            editor.EcLW();
        }
    }
}
