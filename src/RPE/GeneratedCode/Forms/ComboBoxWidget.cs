/*
 * Wraps a document-model ComboBox and reports which option is selected.
 */
using System;
using System.Linq;


namespace RPE.GeneratedCode.Forms
{
    public class ComboBoxWidget : gVV.EVc
    {
        internal ComboBoxWidget (Quaratia.DocumentModel.Objects.ComboBox comboBox):base(comboBox)
        {

        }

        /// <summary>
        /// Looks up the first selected object's position in Options. Returns -1 when
        /// SelectedObjects is null or empty.
        /// </summary>
        public int GetSelectedIndex()
        {
            var cb = this.f1D<Quaratia.DocumentModel.Objects.ComboBox>();
            if (cb.SelectedObjects is not null && cb.SelectedObjects.Count() > 0)
            {
                return cb.Options.IndexOf(cb.SelectedObjects.First());
            }
            return -1;
        }
    }
}
