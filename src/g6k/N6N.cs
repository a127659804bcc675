/*
 * Declares a public class with an empty body, so all of its state and behavior come from the type
 * it derives from.
 */
using Quaratia.Platform;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Styles;
using Quaratia.DocumentModel.Fonts;
using Quaratia.IO.Serialization;
using Quaratia.Application.Ribbon;
using Quaratia.Application.Softmock.Markup;
using Quaratia.Application.DesktopLib;
using Quaratia.Application.DataModels;
using Quaratia.Application.DesktopViews;
using Quaratia.Application.Models;
using Quaratia.Application.Views;
using Quaratia.Application.DataModels.Interaction;
using Quaratia.Application.Actions;
using Quaratia.Application.Resources;
using Quaratia.Application.ModalDialogs.Shared;
using Quaratia.Platform.Common;
using Quaratia.Platform.Common.Widgets;
using Quaratia.Platform.Common.Icons;
using Quaratia.Platform.Common.EventArguments;
using Quaratia.Platform.Common.Fonts;
using Quaratia.Platform.Common.Colors;
using Quaratia.Platform.Common.PlatformImpl;
using Quaratia.Platform.Common.Utils;
using Quaratia.Application.Helpers;
using System.Runtime.CompilerServices;

namespace g6k
{
    /// <summary>
    /// Overrides nothing and adds no fields or members; it only gives the base type a distinct name
    /// in the g6k namespace.
    /// </summary>
    public class N6N : H4h.k4c
    {
    }
}
