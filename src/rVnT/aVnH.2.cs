using System;

namespace rVnT
{
    /// <summary>The members of the client that need its unbuilt document, page and window types.</summary>
    public partial interface aVnH
    {
        /// <summary>Adds a handler for when the client is shown.</summary>
        void qLng(EventHandler handler);

        /// <summary>The client's commands.</summary>
        OMn7.VMnk qLnu();

        /// <summary>The project the client works on.</summary>
        Jymw.IymE QLna();

        cywb.aywj DocumentSettings { get; }

        /// <summary>The project's design document, or null without a project.</summary>
        dIDy.DesignDocument hLn7();

        /// <summary>The current page.</summary>
        oVno.pVnh OLnh();

        /// <summary>The components open in the client.</summary>
        SVWj.yVWH<aVnB.TVni> XLn4();

        object DiagramEditor { get; }

        /// <summary>The selection.</summary>
        SIDp.xID2 VLeN();

        /// <summary>The current state (editor) of the page, or null.</summary>
        wORE.RORG fLer();

        /// <summary>The window that hosts the client.</summary>
        yVnf.pVnQ KLnS();

        /// <summary>The frame that owns the open file (asks to save it), or null.</summary>
        x3P.P36 uLno();

        /// <summary>Whether the document may be edited.</summary>
        bool DLeb();

        /// <summary>
        /// When skipUpgradeWarning is true the warning for older documents is not shown.
        /// </summary>
        void OpenDocument(string filename, bool skipUpgradeWarning = false);

        /// <summary>
        /// A default objectId navigates to the page alone; select selects the object after
        /// navigating.
        /// </summary>
        void nLec(Guid pageId, Guid objectId = default, bool select = false);

        void ShowContextMenu(global::Menus.MenuItem owner, global::Quaratia.Geometry.Vector2D location);

        void CommitOuterObject(bool clearEditors = true);

        void JLnW();

        void lLnE();

        /// <summary>Asks the client to close; it only sets a flag.</summary>
        void DLnw();

        void CloseClient();

        void iLeh(string a);
    }
}
