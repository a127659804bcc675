using System;
using System.Collections.Generic;

namespace orTC
{
    /// <summary>
    /// A node of build B's native window element tree (the root window or one of its elements):
    /// its bounds in its parent, its children, its host and its parent.
    /// </summary>
    public interface yrTO : IDisposable
    {
        DrxM.prxs Rect { get; set; }

        IEnumerable<QrEs.KrEP> Children { get; }

        bool Visible { get; }

        arTW.YrT2 Host { get; }

        KrT3.krTG Root { get; }

        /// <summary>The parent node, or null for the root.</summary>
        yrTO EFsg();

        /// <summary>The dots per inch the tree is drawn at.</summary>
        int EFQd();

        /// <summary>The canvas to draw this node with.</summary>
        lrbk.FrbA CFHH(Quaratia.Platform.RichTextServices.LineHeightOptions options);

        void GFHf(QrEs.KrEP child);

        void nFrK(QrEs.KrEP child);

        XrKJ.WrKo IFSr();

        /// <summary>Converts a point from this node's coordinates to the root's outside ones.</summary>
        irxv.srxh OFHq(irxv.srxh point);

        /// <summary>Converts a point from the root's outside coordinates to this node's.</summary>
        irxv.srxh hFHz(irxv.srxh point);

        /// <summary>The scroll offset of the node's content.</summary>
        irxv.srxh qFHt();

        void PFH4(double dx, double dy, bool update = true);

        /// <summary>Takes the mouse capture for this node (PFXu releases it).</summary>
        void FFXh();

        void PFXu();

        /// <summary>Gives this node the keyboard focus.</summary>
        void yFXM();

        /// <summary>The handle of the root's window; IntPtr.Zero for a node not in a tree.</summary>
        IntPtr bFXF();

        void Update();
    }
}
