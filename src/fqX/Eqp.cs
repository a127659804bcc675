/*
 * Connects a client to one editor panel: the constructor stores the client, subscribes to its
 * events, to editor updates and to geometry edits, and then creates either an mqU panel 250 wide
 * or an Eq5 built with the options c. Setting DiagramObjects, matching editor updates and DCDF all
 * lead to Update. Update passes this object to Client.Editor.QMnT when Client.cCQu() is true, and
 * otherwise refreshes the panel directly. Client events call the panel's UCD5, and geometry edits
 * go to its SCDU. Dispose detaches all three handlers and calls Client.Editor.SMn0 with this
 * object.
 */
using Quaratia.Platform;
using fqW;
using gxqi;
using hdw;
using hus;
using L2v;
using Lq1;
using S2p;
using System;
using System.Collections.Generic;
using Wgh;
using YJv;

namespace fqX
{
    public class Eqp : IDisposable, Vp0.Gpt
    {
        public readonly XqD Yt49;

        public Eff.wfO Xt4H;

        private readonly Xdn client;

        private List<oJ2> diagramObjects;

        /// <summary>
        /// Reads and writes through the Eq5 panel, so this works only when the constructor's b was
        /// false; with an mqU panel the cast throws InvalidCastException.
        /// </summary>
        public GnV.JnP Options
        {
            get
            {
                return ((Eq5)Yt49).wt4p.stK9();
            }

            set
            {
                ((Eq5)Yt49).wt4p.ktKH(value);
            }
        }

        public GnV.JnP SecondaryOptions
        {
            get
            {
                return ((Eq5)Yt49).wt4p.gtKV();
            }

            set
            {
                ((Eq5)Yt49).wt4p.ztK2(value);
            }
        }

        internal Xdn Client
        {
            get
            {
                return client;
            }
        }

        public Eqp(Xdn a, bool b, GnV.JnP c = null)
        {
            client = a;
            Subscribe();
            Yt49 = (b ? ((XqD)new yqg.mqU(this)
            {
                Width = 250.0
            }) : ((XqD)new Eq5(this, c)));
        }

        private void Subscribe()
        {
            Client.dCAI(OnClientEvent);
            Client.DCA6().UpdateEditors.Info.uW9Q(OnEditorsUpdated);
            Client.Editor.AddGeometryEditHandler(OnGeometryEdited);
        }

        private void Unsubscribe()
        {
            Client.vCA9(OnClientEvent);
            Client.DCA6().UpdateEditors.Info.yW9G(OnEditorsUpdated);
            Client.Editor.RemoveGeometryEditHandler(OnGeometryEdited);
        }

        /// <summary>
        /// Setting the list refreshes at once; only the reference is stored, so later changes
        /// inside the list show on the next Update.
        /// </summary>
        public List<oJ2> DiagramObjects
        {
            get
            {
                return diagramObjects;
            }
            set
            {
                diagramObjects = value;
                Update();
            }
        }

        private void OnEditorsUpdated(object a, EventArgs b)
        {
            if (zgc.tTqa(DiagramObjects))
            {
                Update();
            }
        }

        public void Update()
        {
            if (Client.cCQu())
            {
                Client.Editor.QMnT(this);
            }
            else
            {
                Yt49.Update();
            }
        }

        public void Focus()
        {
            Yt49.mCDS();
        }

        private void OnClientEvent(object a, n22 b)
        {
            Yt49.UCD5();
        }

        private void OnGeometryEdited(object a, ValueEventArgs<(Qxqy, GeometryEditType)> b)
        {
            Yt49.SCDU(b.Value.Item1, b.Value.Item2);
        }

        public void DCDF()
        {
            Update();
        }

        public void Dispose()
        {
            Client.Editor.SMn0(this);
            Unsubscribe();
        }
    }
}
