/*
 * Describes an image-map region to the diagram model: the interaction event types it accepts, the
 * subset treated as primary, the suggested common interactions, its type name and its capability
 * flags. Each of these members returns a fixed static value, so every instance reports the same
 * answers and only the parent and id differ.
 */
using System;
using System.Collections.Generic;
using Quaratia.Utilities;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Actions;
using Quaratia.Platform.Controls;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;
using SharpDX;
using Quaratia.DocumentModel;

namespace Quaratia.DocumentModel.Objects
{
   public partial class ImageMapRegion : DiagramObject
   {
      /// <summary>
      /// Twenty event types, covering pointer, keyboard, geometry, visibility, focus and load
      /// events; the same shared array is returned on every read.
      /// </summary>
      private static readonly IxEventType[] mSupportedEvents = { IxEventType.OnClick, IxEventType.OnDoubleClick, IxEventType.OnContextMenu, 
                                                                 IxEventType.OnMouseDown, IxEventType.OnMouseUp, IxEventType.OnMouseMove, IxEventType.OnMouseOver, 
                                                                 IxEventType.OnMouseOut, IxEventType.OnMouseHover, IxEventType.OnLongClick, 
                                                                 IxEventType.OnKeyDown, IxEventType.OnKeyUp,
                                                                 IxEventType.OnMove, IxEventType.OnRotate, IxEventType.OnResize, IxEventType.OnShow, IxEventType.OnHide,
                                                                 IxEventType.OnFocus, IxEventType.OnLostFocus, IxEventType.OnLoad};

      /// <summary>
      /// Click, mouse over and mouse out form the primary subset, and each also appears in the
      /// supported list.
      /// </summary>
      private static readonly IxEventType[] mPrimaryIxEvents = { IxEventType.OnClick, IxEventType.OnMouseOver, IxEventType.OnMouseOut };

      public override IEnumerable<(IxEventType eventType, string name)> CommonInteractions
      {
         // Both suggestions use OnClick and differ only by label; a new array is built on each
         // read.
         get { return new[] { (IxEventType.OnClick, "Go to URL or File"), (IxEventType.OnClick, "Show / Hide") }; }
      }

      /// <summary>
      /// A new region with a fresh id; use the other constructor to keep an existing id.
      /// </summary>
      public ImageMapRegion(gzw.qzn parent) : base(parent, Guid.NewGuid())
      {
      }
      public ImageMapRegion(gzw.qzn parent, Guid id) : base(parent, id)
      {
      }

      public override IEnumerable<IxEventType> SupportedIxEventTypes
      {
         get { return mSupportedEvents; }
      }

      protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes { get { return mPrimaryIxEvents; } } 

      public override string TypeName
      {
         get { return "MapRegion"; }
      }

      public override Capabilities Capabilities
      {
         // A bitwise union of five flags, so callers should test for a flag rather than compare
         // for equality.
         get { return Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.Rotation | Capabilities.Visible; }
      }
   }
}
