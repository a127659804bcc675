/*
 * Captures the screen's horizontal DPI once, when the type is first used, and exposes it as the
 * read-only static yBsi. The static constructor first calls VxDz.txDm.oWct5B, then creates a
 * throwaway Button only to get a Graphics object, whose DpiX supplies the value. Because the
 * runtime runs a static constructor at most once, the number stays fixed for the life of the
 * process even if display scaling changes later.
 */
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using Quaratia.RP.URLFormatter;
using Quaratia.RP.Desktop;
using Quaratia.RP.Desktop.Configuration;
using Quaratia.RP.Desktop.Document;
using Quaratia.RP.Desktop.Document.MarkerAPI;
using Quaratia.RP.Desktop.Document.Submission;
using Quaratia.RP.Desktop.Util;
using BParameter = Quaratia.RP.Desktop.Document.MarkerAPI.BParameter;
using Quaratia.RP.Pop3;
using Quaratia.RP.Publishing;
using Quaratia.RP.Util.Socket;
using Quaratia.RP.Wireframe.Util;
using Quaratia.RP.WorkflowObjects;
using Quaratia.Shared.Util;
using Quaratia.UI.Base.UI.Diagnostics;
using Quaratia.Widgets.Forms;
using Quaratia.Widgets.Graph;
using Quaratia.Widgets.Tables;
using Scenegraph;
using Scenegraph.Widgets;
using FPRPC;
using mxjo;
using Quaratia.Core.Ai;
using Quaratia.Version;
using Quaratia.RP.Desktop.Ai;
using Quaratia.RP.Desktop.FirstRun;
using Quaratia.Core;
using Quaratia.Core.Language;
using Quaratia.Core.Models.CoPoint;
using Quaratia.RP;
using Quaratia.Core.Models;
using Quaratia.Core.Models.KMS.Sql;
using Quaratia.Wireframe.Models.Interactions.Cases;
using Quaratia.Core.Models.Pages;
using Quaratia.Core.Models.Widgets;
using Quaratia.RD.DataSet.Support;
using SqlParser;
using Quaratia.Wireframe.Models.Layouts;
using Quaratia.KMS.Shared;
using Quaratia.Wireframe.Rendering.Support;
using Scenegraph.Sections;
using Quaratia.RD.DataSet.Support.Wizard;
using Quaratia.RD.DataSet.Wizard;
using Quaratia.Wireframe.Models;
using Quaratia.Wireframe.Models.Widgets.SubWidgets;
using Quaratia.Wireframe.Services.Sprites;
using Quaratia.Wireframe.Services.Sprites.Gallery;
using Quaratia.Wireframe.Services.Sprites.Gallery.GalleryDownload;
using Microsoft.Win32;
using Quaratia.Wireframe.Rendering;
using Quaratia.Core.Models.InspectorProperties;
using Quaratia.Core.Models.Legacy;
using Quaratia.Core.Models.Widgets.Templates;
using Quaratia.Core.Models.Widgets.Templates.Support;
using Quaratia.Platform.Configuration;
using Quaratia.Wireframe.Models.Widgets;
using Quaratia.Wireframe.Models.CoPoint;

namespace zxjE
{
    public abstract class Axjh
    {
        /// <summary>
        /// Dots per inch along the x axis, e.g. 96 at 100% Windows scaling or 144 at 150%; assigned
        /// only in the static constructor.
        /// </summary>
        public static readonly double yBsi;

        static Axjh()
        {
            VxDz.txDm.oWct5B();
            // The using blocks dispose the Graphics and then the button as soon as DpiX is read,
            // so the window handle that CreateGraphics forces into existence does not outlive the
            // measurement. If this throws, type initialization fails and every later use of Axjh
            // raises TypeInitializationException.
            using (var dummy = new System.Windows.Forms.Button())
            using (var g = dummy.CreateGraphics())
            {
                yBsi = g.DpiX;
            }
        }
    }
}
