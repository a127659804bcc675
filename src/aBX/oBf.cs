/*
 * Runs an in-place text editing session for one editable diagram object. `aO40` hides the diagram
 * editor's shared text edit host, creates a `k2S` control loaded with the object's attributed
 * string, and starts listening for the host's visibility changes. When the host becomes visible,
 * the session wires change handlers. When it is hidden, the typed text is committed through
 * `zBi.hOdR`, then the handlers and the control are detached. `RecalculateSize` keeps the host's
 * bounds and the control's zoom in step with the panel content.
 */
using System;
using Quaratia;

namespace aBX
{
	using IBd;
	using KBG;
	using mRL;
	using Quaratia.DocumentModel.Objects;
	using Quaratia.Platform;
	using K7T;
	using FRF;
	using Quaratia.Platform.Controls;
	using sQP;
	using k2w;
	using v2g;
	using R2e;
	using XrKJ;
	using l50;
	using DrxM;
	using B7o;

	public class oBf
	{
		private readonly sR1 editable;
		private readonly Quaratia.Platform.Controls.Capabilities capabilities;
		/// <summary>
		/// The selection to restore when editing starts; null makes `aO40` select all text.
		/// </summary>
		private IBq selection;
		private k2S control;
		public oBf(HQ4 diagramEditor, sR1 editable)
		{
			DiagramEditor = diagramEditor;
			this.editable = editable;
			this.capabilities = editable.Capabilities;
		}
		public sR1 jOd7()
		{
			return editable;
		}
		/// <summary>
		/// Prefers the rich text panel when the object is rich text and has one. Otherwise it casts
		/// to `PlainTextObject`, so any other object type fails that cast.
		/// </summary>
		public TextPanel POdO()
		{
			if ((object) jOd7() is RichTextObject richTextObject)
			{
				TextPanel richTextPanel = richTextObject.RichTextPanel;
				if (richTextPanel != null)
				{
					return richTextPanel;
				}
			}
			return ((PlainTextObject)(object) jOd7()).TextPanel;
		}
		protected HQ4 DiagramEditor { get; }
		public IBq jOdq()
		{
			return selection;
		}
		public void ROdY(IBq value)
		{
			selection = value;
		}
		private T2W Textedit => DiagramEditor.tGzt;
		public T2W aO40(WrKo borderColor)
		{
			// The host is hidden before the visibility handler is added below, so this hide does
			// not run `UnwireEvent` for a session that has no control yet.
			Textedit.Visible = false;
			this.control = O78.jq5V().lF7e<k2S>(true, null, true);
			control.hFSq(jOd7().TngZ());
			// Enables only the features that are both in this fixed set and in the capabilities
			// captured from the object at construction.
			control.Capabilities = (Quaratia.Platform.Controls.Capabilities.AllFont | Quaratia.Platform.Controls.Capabilities.NumberedList | Quaratia.Platform.Controls.Capabilities.AllHorizontalAlign | Quaratia.Platform.Controls.Capabilities.Links | Quaratia.Platform.Controls.Capabilities.CharacterSpacing | Quaratia.Platform.Controls.Capabilities.TextBaseline | Quaratia.Platform.Controls.Capabilities.Strikethrough) & this.capabilities;
			control.uFSx((object) jOd7() is RichTextObject);
			POdO().RtfEditor = control;
			Textedit.UYuR(control);
			control.gFSG(true, POdO().AcceptsReturn, POdO().StripsNewlines, false);
			control.dFx1(jOd7().GetContainingDesign().j2zN() / 2d);
			control.dFx1(jOd7().GetContainingDesign().j2zN());
			control.AttributedString = jOd7().AttributedString;
			if (jOdq() != null)
			{
				control.Select(jOdq().Start, jOdq().Length);
			}
			else
			{
				control.SelectAll();
			}
			control.bFxc();
			Textedit.mYLm().Add(new EventHandler(TextEditVisibleChanged), false);
			((t2r) control).BFSd(borderColor.WithAlpha(0));
			control.MFxD(true);
			control.wFS4(true);
			RecalculateSize();
			return Textedit;
		}
		internal void RecalculateSize()
		{ 
			double zoom;
			HQ4 diagramEditor = DiagramEditor;
			// The zoom comes from the diagram editor, else from the containing design, else
			// defaults to 1.
			if (diagramEditor != null)
			{
				zoom = diagramEditor.xGCy();
			}
			else
			{
				NRt editorState = jOd7().GetContainingDesign();
				zoom = editorState != null ? editorState.j2zN() : 1d;
			}
			POdO().UpdateSize(true);
			prxs textRect = POdO().ContentRect();
			// The content rectangle is offset by the object's `qgO7` value before scaling.
			textRect = textRect + jOd7().qgO7();
			// When this check holds, the whole rectangle is multiplied by the zoom. Otherwise only
			// its location is: at zoom 2, a location of (10, 5) becomes (20, 10) while the size
			// stays unscaled.
			if (i5Q.iqRA(O78.Gqyu()))
			{
				textRect = textRect * zoom;
			}
			else
			{
				textRect.Location = textRect.Location * zoom;
			}
			Textedit.BYLA(textRect - HQ4.sGb1() * zoom);
			control.dFx1(zoom);
		}
        
		private void WiredEvent()
		{
			Textedit.tYo2(new EventHandler<C7v>(TextEditChanged));
			jOd7().LinksVisible = false;
			POdO().EditGraphics = new mB3(control, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);
			RecalculateSize();
			control.hFSq(jOd7().TngZ());
			control.FFY7(new EventHandler(ControlChanged));
		}
		private void UnwireEvent()
		{
			Textedit.YYog(new EventHandler<C7v>(TextEditChanged));
			POdO().EditGraphics = null;
			// The commit reads `control.AttributedString` before the control is cleared further
			// down. `hOdR` yields null when the text is unchanged.
			DiagramEditor.SGpA(
				oBY.zBi.hOdR(jOd7(), control.AttributedString),
				false);
			jOd7().LinksVisible = true;
			// Removing the visibility handler ends this session's link to the host, pairing with
			// the subscription made in `aO40`.
			Textedit.aYop(new EventHandler(TextEditVisibleChanged));
			control.yFYS(new EventHandler(ControlChanged));
			Textedit.UYuR(null);
			control = null;
			POdO().RtfEditor = null;
		}
		private void TextEditChanged(object sender, C7v args)
		{
			// Every text change notifies the editor's client by calling `oF3b` with null.
			DiagramEditor.Client.oF3b(null);
		}
		private void TextEditVisibleChanged(object sender, EventArgs e)
		{
			if (Textedit.Visible)
			{
				WiredEvent();
			}
			else
			{
				UnwireEvent();
			}
		}
		private void ControlChanged(object sender, EventArgs e)
		{
			// Resizing on each control change keeps the host's bounds matching the panel content
			// as text grows or shrinks.
			RecalculateSize();
		}
	}
}
