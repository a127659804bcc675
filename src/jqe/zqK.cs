using gxqi;
using YJv;
using System.Collections.Generic;
using LJz;
using Wgh;
using System;
using hdw;
using hus;

namespace jqe
{
    /// <summary>
    /// Keeps one handle per object whose preview style is overridden; disposing a handle restores
    /// that object's style.
    /// </summary>
    public class zqK
    {
        private readonly Dictionary<oJ2, IDisposable> trappedStyles;

        private readonly Xdn client;

        private readonly bool enabled;

        public zqK(bool enabled, Xdn client)
        {
            trappedStyles = new Dictionary<oJ2, IDisposable>();
            this.enabled = enabled;
            this.client = client;
        }

        public bool Tt4a
        {
            get
            {
                return zgc.PTqx(trappedStyles);
            }
        }

        public int rt4g
        {
            get
            {
                return trappedStyles.Count * 5;
            }
        }

        public void lt4R(List<oJ2> a)
        {
            using (client.OR8(true, null))
            {
                // Only objects not already trapped are added, so Add never meets a duplicate key.
                foreach (oJ2 item in Wgh.zgc.FTuY<oJ2>(a, trappedStyles.Keys))
                {
                    trappedStyles.Add(item, item.TrapPreviewStyle(-1));
                    item.D0ht();
                }
            }
        }

        /// <summary>
        /// Shows value for property on every object trapped by lt4R, as if it were set on the
        /// object's style; the trap undoes it when Ht4x disposes it. A base style is looked up in
        /// styleSheet by its id and its settings are shown, as applying that style would set
        /// them. The invalid rect is taken before the change, so the repaint covers both looks.
        /// </summary>
        public void Preview(Quaratia.Constants.PName property, object value, nxde.UxdK styleSheet, bool temporary)
        {
            using (client.OR8(true, null))
            {
                foreach (KeyValuePair<oJ2, IDisposable> item in trappedStyles)
                {
                    Qxqy qxqy = item.Key.InvalidRect(true);
                    List<dxd7.PropertyValue> edits = property == Quaratia.Constants.PName.BASE_STYLE
                        ? item.Key.GetEdit(styleSheet.GetStyle((Guid)value, true), false)
                        : new List<dxd7.PropertyValue> { dxd7.PropertyValue.Create(property, value, null) };
                    item.Key.SetStyle(edits, false);
                    item.Key.D0ht(qxqy);
                }
            }
        }

        public void Ht4x()
        {
            using (client.OR8(true, null))
            {
                foreach (KeyValuePair<oJ2, IDisposable> item in trappedStyles)
                {
                    // The invalid rect is taken before the style is restored, so the repaint
                    // covers the area the overridden style drew.
                    Qxqy qxqy = item.Key.InvalidRect(true);
                    item.Value.Dispose();
                    item.Key.D0ht(qxqy);
                }

                // Cleared after every handle is disposed, so a later call restores nothing twice.
                trappedStyles.Clear();
            }
        }
    }
}
