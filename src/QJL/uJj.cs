/*
 * Writes diagram elements into structured output through PrimitiveWriter. A member name is written
 * with oC5t or a keyed call, and arrays and objects are opened with aTaH and zTa9. Every opened
 * scope is disposed in a finally block, so it closes even when writing throws. Panels, layers,
 * tree nodes, vector shapes, screenshots and text hints each add their own members. Panel states
 * go through CT6z, which writes its diagram objects through vT6L and WriteWidget and its property
 * values through nTrw. The context, cast to QBo, supplies property names, compound style values
 * and the map from referenced ids to written names.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;
using cBB;

namespace QJL
{
    public static partial class uJj
    {
      private static void WT6Y(object writer, object context, object element)
      {
        // Pin settings are written only for fixed panels. Each alignment becomes one of three
        // looked-up strings. The number beside it is the margin for near or far alignment, but the
        // element's own location for centered alignment. Example: horizontal Center writes
        // Location.X, while Far writes HorizontalPinMargin.
        if (((DynamicPanel) element).IsFixed)
        {
          ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(wxDc.FxDB.bJku(284698), wxDc.FxDB.bJku(((DynamicPanel) element).HorizontalPinAlignment == PinAlignment.Center ? 180778 : (((DynamicPanel) element).HorizontalPinAlignment == PinAlignment.Far ? 80940 : 80928)), false, false);
          ((global::Quaratia.Writer.PrimitiveWriter) writer).KTan(wxDc.FxDB.bJku(284732), ((DynamicPanel) element).HorizontalPinAlignment != PinAlignment.Center ? ((DynamicPanel) element).HorizontalPinMargin : ((YJv.oJ2) element).Location.X, false);
          ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(wxDc.FxDB.bJku(284778), wxDc.FxDB.bJku(((DynamicPanel) element).VerticalPinAlignment == PinAlignment.Center ? 138134 : (((DynamicPanel) element).VerticalPinAlignment == PinAlignment.Far ? 80954 : 80918)), false, false);
          ((global::Quaratia.Writer.PrimitiveWriter) writer).KTan(wxDc.FxDB.bJku(284808), ((DynamicPanel) element).VerticalPinAlignment != PinAlignment.Center ? ((DynamicPanel) element).VerticalPinMargin : ((YJv.oJ2) element).Location.Y, false);
          ((global::Quaratia.Writer.PrimitiveWriter) writer).LTaU(wxDc.FxDB.bJku(284850), ((DynamicPanel) element).KeepPinnedInFront, false);
        }
        // Percent width is written as the number 1 and only when set; otherwise the member is left
        // out.
        if (((DynamicPanel) element).IsPercentWidth)
          ((global::Quaratia.Writer.PrimitiveWriter) writer).KTaN(wxDc.FxDB.bJku(284886), 1, false);
        ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(wxDc.FxDB.bJku(284914), PanelFunctions.BigName(((DynamicPanel) element).Scrollbars), false, false);
        ((global::Quaratia.Writer.PrimitiveWriter) writer).LTaU(wxDc.FxDB.bJku(284210), ((DynamicPanel) element).FitToContent, false);
        ((global::Quaratia.Writer.PrimitiveWriter) writer).LTaU(wxDc.FxDB.bJku(284620), ((DynamicPanel) element).Propagate, false);
        ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(wxDc.FxDB.bJku(284938), false);
        // The member name written just before makes this array its value, and each panel state is
        // written as one object inside it.
        global::Quaratia.Writer.PrimitiveWriter.ArrayScope states = ((global::Quaratia.Writer.PrimitiveWriter) writer).aTaH();
        try
        {
          foreach (global::Quaratia.Diagram.Interface.PanelState state in ((DynamicPanel) element).PanelStates)
            CT6z(state, writer, context);
        }
        finally
        {
          states.Dispose();
        }
      }

      /// <summary>
      /// Child widgets are written first in a named array, and Propagate is written only after the
      /// finally block has closed that array.
      /// </summary>
      private static void pT66(object writer, object context, object element)
      {
        ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(wxDc.FxDB.bJku(284958), false);
        global::Quaratia.Writer.PrimitiveWriter.ArrayScope children = ((global::Quaratia.Writer.PrimitiveWriter) writer).aTaH();
        try
        {
          foreach (YJv.oJ2 child in ((Layer) element).DiagramObjects)
            WriteWidget(child, writer, context);
        }
        finally
        {
          children.Dispose();
        }
        ((global::Quaratia.Writer.PrimitiveWriter) writer).LTaU(wxDc.FxDB.bJku(284620), ((Layer) element).Propagate, false);
      }

      private static void dT6r(object writer, object element)
      {
        ((global::Quaratia.Writer.PrimitiveWriter) writer).yTa6(wxDc.FxDB.bJku(284970), ((TreeNodeObject) element).VectorShape.EmsJ(), false);
        // IsExpanded is written only when Wgh.zgc.PTqx reports true for the child nodes; otherwise
        // the node has no expansion member.
        if (Wgh.zgc.PTqx<TreeNodeObject>(((TreeNodeObject) element).ChildNodes))
          ((global::Quaratia.Writer.PrimitiveWriter) writer).LTaU(wxDc.FxDB.bJku(285000), ((TreeNodeObject) element).IsExpanded, false);
      }

      private static void tT6p(object writer, object context, object element)
      {
        // The flag is written whether it is true or false. The compound name array and compound
        // values follow only when it is true.
        bool flag = ((VectorShape) element).GenerateCompoundForStyle(true);
        ((global::Quaratia.Writer.PrimitiveWriter) writer).LTaU(wxDc.FxDB.bJku(285024), flag, false);
        if (flag)
        {
          // Holds one name per compound rectangle, made by formatting its index into a looked-up
          // pattern. The same array later names the per-compound objects, so both lists match in
          // order and count. With three rectangles, the indexes 0, 1 and 2 are formatted.
          string[] strArray = new string[((VectorShape) element).AllCompoundRectangles.Count];
          for (int index = 0; index < strArray.Length; ++index)
            strArray[index] = string.Format(wxDc.FxDB.bJku(285060), index);
          ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(wxDc.FxDB.bJku(285080), false);
          global::Quaratia.Writer.PrimitiveWriter.ArrayScope names = ((global::Quaratia.Writer.PrimitiveWriter) writer).aTaH();
          try
          {
            foreach (string name in strArray)
              ((global::Quaratia.Writer.PrimitiveWriter) writer).JC5l(name, false);
          }
          finally
          {
            names.Dispose();
          }
          ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(wxDc.FxDB.bJku(266040), false);
          // The members of this object are the compound names, each holding its own object of
          // values.
          global::Quaratia.Writer.PrimitiveWriter.ObjectScope compounds = ((global::Quaratia.Writer.PrimitiveWriter) writer).zTa9();
          try
          {
            foreach (string str in strArray)
            {
              ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(str, false);
              global::Quaratia.Writer.PrimitiveWriter.ObjectScope compound = ((global::Quaratia.Writer.PrimitiveWriter) writer).zTa9();
              try
              {
                IEnumerable<(object, Jm8.Pma, string, string)> compoundProperties = ((QBo) context).z05V((YJv.oJ2) element, str);
                // When the context has no values for this compound, continue still runs the
                // finally block. The compound is then written as an empty object rather than left
                // open.
                if (compoundProperties == null)
                  continue;
                bT6X(writer, context, compoundProperties);
              }
              finally
              {
                compound.Dispose();
              }
            }
            // Values of the whole shape are written straight into the compounds object, after the
            // per-compound members, and not inside a nested object of their own.
            IEnumerable<(object, Jm8.Pma, string, string)> shapeProperties = ((QBo) context).p05F((YJv.oJ2) element);
            if (shapeProperties != null)
              bT6X(writer, context, shapeProperties);
          }
          finally
          {
            compounds.Dispose();
          }
        }
        if (G2e.a2K.GvaX(((VectorShape) element).Shape))
        {
          gxqi.Qxqy textRect = ((TextRectObject) element).RelativeRectangleForText();
          // The text rectangle corners become fractions of the shape size. Example: with a size of
          // 200 by 100 and wChI at (20, 0), the fraction is (0.1, 0). The X edge is written, and
          // the Y edge, being zero, is skipped.
          global::Geometry.Vector2D vxqL1 = textRect.wChI() / ((YJv.oJ2) element).Size;
          global::Geometry.Vector2D vxqL2 = textRect.QChL() / ((YJv.oJ2) element).Size;
          // Each edge is written only when it differs from its default by more than 1e-5. The
          // default is zero for values from wChI and one for those from QChL, so text filling the
          // whole shape writes none of the four.
          if (!global::Shared.Numerics.NumberExtensions.IsZero(vxqL1.Y, 1E-05))
            ((global::Quaratia.Writer.PrimitiveWriter) writer).KTan(wxDc.FxDB.bJku(285116), vxqL1.Y, false);
          if (!global::Shared.Numerics.NumberExtensions.IsOne(vxqL2.Y, 1E-05))
            ((global::Quaratia.Writer.PrimitiveWriter) writer).KTan(wxDc.FxDB.bJku(285148), vxqL2.Y, false);
          if (!global::Shared.Numerics.NumberExtensions.IsZero(vxqL1.X, 1E-05))
            ((global::Quaratia.Writer.PrimitiveWriter) writer).KTan(wxDc.FxDB.bJku(285186), vxqL1.X, false);
          if (!global::Shared.Numerics.NumberExtensions.IsOne(vxqL2.X, 1E-05))
            ((global::Quaratia.Writer.PrimitiveWriter) writer).KTan(wxDc.FxDB.bJku(285220), vxqL2.X, false);
        }
        // The reference is written only when the id is set and the context's id map already holds
        // a name for it. The value written is that name plus a looked-up suffix.
        if (!(((VectorShape) element).ReferencePageOrFolderId != Guid.Empty) || !((QBo) context).K0eB().ContainsKey(((VectorShape) element).ReferencePageOrFolderId))
          return;
        string str1 = (string) ((QBo) context).K0eB()[((VectorShape) element).ReferencePageOrFolderId] + wxDc.FxDB.bJku(72180);
        ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(wxDc.FxDB.bJku(285256), str1, false, false);
      }

      /// <summary>
      /// Each tuple holds a state object, a property, the value to write and an optional prefix.
      /// The key starts with the prefix plus a separator when a prefix exists. It continues with
      /// StateKey of the state, a separator and the property's name, which is empty for a default
      /// property. Example: prefix p, state key s and name n give p, separator, s, separator, n.
      /// </summary>
      private static void bT6X(object writer, object context, IEnumerable<(object, Jm8.Pma, string, string)> properties)
      {
        foreach ((object, Jm8.Pma, string, string) property in properties)
        {
          string propertyName = !WwO.Gw0.IsDefault(property.Item2) ? ((QBo) context).N05O(property.Item2.Id) : "";
          string str1 = property.Item4;
          string str2 = !global::MelsaVan.StringExtensions.IsEmpty(str1) ? str1 + wxDc.FxDB.bJku(105956) : "";
          string key = str2 + StateKey(property.Item1) + wxDc.FxDB.bJku(105956) + propertyName;
          ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(key, property.Item3, false, false);
        }
      }

      private static void sT6A(object writer, object context, object element)
      {
        // Uses the same reference member and suffix as a vector shape, with the added rule that
        // ReferredPackageInfo must be non-null.
        if (!(((Screenshot) element).ReferredPackageId != Guid.Empty) || !(((Screenshot) element).ReferredPackageInfo != null) || !((QBo) context).K0eB().ContainsKey(((Screenshot) element).ReferredPackageId))
          return;
        string str = (string) ((QBo) context).K0eB()[((Screenshot) element).ReferredPackageId] + wxDc.FxDB.bJku(72180);
        ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(wxDc.FxDB.bJku(285256), str, false, false);
      }

      private static void lT6j(object writer, object element)
      {
        // The hint style is read before the SupportsHint check. When the placeholder is empty but
        // immU reports true for the hint style, the empty placeholder is still written.
        HxxX.lxxp hintStyle = Wgh.zgc.RTqu<HxxX.lxxp>(((YJv.oJ2) element).h0Mb(IxStyleState.Hint));
        if (!((PlainTextObject) element).SupportsHint)
          return;
        if (global::MelsaVan.StringExtensions.IsNotEmpty(((PlainTextObject) element).PlaceholderText) || Xxsz.fxsm.immU(hintStyle))
          ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(wxDc.FxDB.bJku(285292), ((PlainTextObject) element).PlaceholderText, false, false);
      }

      public static void vT6L(this IEnumerable<YJv.oJ2> diagramObjects, object writer, object context, bool filter = true)
      {
        ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(wxDc.FxDB.bJku(285326), false);
        global::Quaratia.Writer.PrimitiveWriter.ArrayScope objects = ((global::Quaratia.Writer.PrimitiveWriter) writer).aTaH();
        try
        {
          // With filter true, only objects that IsExported accepts are written, by way of
          // Wgh.zgc.bTuF. With filter false, every object is written in the given order.
          foreach (YJv.oJ2 diagramObject in !filter ? diagramObjects : Wgh.zgc.bTuF<YJv.oJ2>(diagramObjects, new YgM.igb<YJv.oJ2, bool>(IsExported)))
            WriteWidget(diagramObject, writer, context);
        }
        finally
        {
          objects.Dispose();
        }
      }

      /// <summary>
      /// Writes one object per state: the diagram id, name and type name, then the filtered diagram
      /// objects. Next come the state's values through uTrM, with an exclusion list built from
      /// Rxx1.cxx5.Lm4D, and finally a named object of per-property values.
      /// </summary>
      public static void CT6z(this object state, object writer, object context)
      {
        global::Quaratia.Writer.PrimitiveWriter.ObjectScope stateScope = ((global::Quaratia.Writer.PrimitiveWriter) writer).zTa9();
        try
        {
          ((global::Quaratia.Writer.PrimitiveWriter) writer).yTa6(wxDc.FxDB.bJku(53662), ((yFn.SFf) state).Diagram.EmsJ(), false);
          ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(wxDc.FxDB.bJku(215178), ((yFn.SFf) state).Diagram.Name, false, false);
          ((global::Quaratia.Writer.PrimitiveWriter) writer).NTac(wxDc.FxDB.bJku(215044), ((yFn.SFf) state).Diagram.TypeName, false, false);
          ((yFn.SFf) state).DiagramObjects.vT6L(writer, context, true);
          ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(wxDc.FxDB.bJku(265912), false);
          // The member name written just before becomes the key for whatever uTrM writes.
          uTrM(((yFn.SFf) state).f0aU(), writer, context, Wgh.zgc.jTqX<Quaratia.Constants.PName>(Rxx1.cxx5.Lm4D));
          ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(wxDc.FxDB.bJku(265926), false);
          global::Quaratia.Writer.PrimitiveWriter.ObjectScope propertiesScope = ((global::Quaratia.Writer.PrimitiveWriter) writer).zTa9();
          try
          {
            foreach (KeyValuePair<Guid, Rxx1.cxx5> current in ((yFn.SFf) state).F0iw())
            {
              // When qCEh returns an xFg.gFU, the raw Guid is formatted with a looked-up format
              // string; otherwise the context supplies the name. A null name skips both the member
              // name and its value, so no name is left without a value.
              string name = !(((pxsC.gxsT) state).qCEh() is xFg.gFU) ? ((QBo) context).N05O(current.Key) : current.Key.ToString(wxDc.FxDB.bJku(50340));
              if (name != null)
              {
                ((global::Quaratia.Writer.PrimitiveWriter) writer).oC5t(name, false);
                nTrw(current.Value, writer, context, null, false, null);
              }
            }
          }
          finally
          {
            propertiesScope.Dispose();
          }
        }
        finally
        {
          stateScope.Dispose();
        }
      }

      /// <summary>
      /// Writes one object holding an optional id, then the members from GTrt, then those from LTry
      /// over the item's Props. GTrt receives the exclusions by ref, so whatever it sets there is
      /// what LTry is given. Reversing the two calls would lose that.
      /// </summary>
      public static void nTrw(this object item, object writer, object context, Jr9.brh<Quaratia.Constants.PName> excluded = null, bool writeId = false, Sxxh.ixxc options = null)
      {
        global::Quaratia.Writer.PrimitiveWriter.ObjectScope scope = ((global::Quaratia.Writer.PrimitiveWriter) writer).zTa9();
        try
        {
          if (writeId)
            ((global::Quaratia.Writer.PrimitiveWriter) writer).yTa6(wxDc.FxDB.bJku(53662), ((XxxR.jxx6) item).Id, false);
          GTrt(item, writer, context, options, ref excluded);
          LTry(Xxsz.fxsm.Pmmz(((XxxR.jxx6) item).Props), writer, context, excluded);
        }
        finally
        {
          scope.Dispose();
        }
      }
    }
}
