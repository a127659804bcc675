using System;

namespace hdw
{
    public abstract partial class Xdn : Ppf.opO
    {
        /// <summary>
        /// The main window's menus, which each added component's root menu item joins and whose
        /// shortcuts are reapplied when the shortcut setting changes (the readable twin's menu
        /// manager); it is the window's menu host, held in startupTracker.
        /// </summary>
        private KxTS.IxTM paH
        {
            get { return startupTracker; }
        }
    }
}
