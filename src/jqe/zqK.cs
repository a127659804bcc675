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
