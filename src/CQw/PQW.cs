/*
 * Provides an abstract base class whose overridable iFvk runs a fixed editor sequence only when
 * neither of two editor checks returns true.
 */
using E0G;
using Gx50;
using FRF;
using Quaratia.Platform;
using Svqk;
using IOao;
using xPh3;
using Jsy9;
using Ixqk;
using sQP;
using DrkD;
using System.Windows.Forms;
using Quaratia.DocumentModel.Objects;
using Quaratia.UI;
using Quaratia.UI.Widgets;
using System.ComponentModel;
using Quaratia.DocumentModel.Archetypes;
using Quaratia.DocumentModel.Data;
using LQ5;
using Yl3;
using Nd8;
using Jsl1;
using Quaratia.AppData.Settings;
using GDse;
using gz.Drsy;
using CQw;

namespace CQw
{
    public abstract class PQW : Q0q
    {
        protected PQW(HQ4 a) : base(a, true)
        {
        }
        /// <summary>
        /// Both guards return before any call that changes state. When neither is true, HGbi(true),
        /// GGbu with the point (-30, -30) and PGDN run in that order.
        /// </summary>
        public virtual void iFvk()
        {
            if (Editor.IGb6())
                return;
            if (Editor.BGbR())
                return;
            Editor.HGbi(true);
            HQ4.GGbu(new irxv.srxh(-30, -30));
            Editor.PGDN();
        }

    }
}
