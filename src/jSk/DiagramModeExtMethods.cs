namespace jSk
{
	/// <summary>
	/// Type tests on the current mode object; each returns false for null or for any other type.
	/// </summary>
	public static partial class DiagramModeExtMethods
	{
		public static bool Select(this object mode)
		{
			return mode is iSc.ySB;
		}
		public static bool Pan(this object mode)
		{
			return mode is XKs.eSz;
		}
		public static bool Connector(this object mode)
		{
			return mode is nSg.PSU;
		}
		public static bool Pen(this object mode)
		{
			return mode is OSi.xSy;
		}
		/// <summary>
		/// True only for a pen mode that is not closed.
		/// </summary>
		public static bool OpenPen(this object mode)
		{
			OSi.xSy penMode = mode as OSi.xSy;
			if (penMode != null)
			{
				return !penMode.Eyxa();
			}
			return false;
		}
		public static bool Rectangle(this object mode)
		{
			XSA.tSH shapeMode = mode as XSA.tSH;
			if (shapeMode == null)
			{
				return false;
			}
			return shapeMode.xyqf();
		}
		public static bool Oval(this object mode)
		{
			XSA.tSH shapeMode = mode as XSA.tSH;
			if (shapeMode == null)
			{
				return false;
			}
			return shapeMode.ayq5();
		}
		public static bool Paragraph(this object mode)
		{
			return mode is fS8.mSa;
		}
		public static bool Line(this object mode)
		{
			return mode is MST.iSG;
		}
		/// <summary>
		/// Unlike the others, a non-null value that is not an InteractionState throws on the cast
		/// instead of returning false.
		/// </summary>
		public static bool Shape(this object mode)
		{
			if (mode == null)
			{
				return false;
			}
			return ((uSF.InteractionState)mode).aCUm();
		}
		public static bool EditConnectorPoints(this object mode)
		{
			return mode is WSo.DragConnectState;
		}
		public static bool AnyConnector(this object mode)
		{
			if (Connector(mode))
			{
				return true;
			}
			return EditConnectorPoints(mode);
		}
		/// <summary>
		/// True for pen and connector-point-editing modes (this build has no separate point-editing
		/// tool: the pen tool edits the points of a closed or selected path).
		/// </summary>
		public static bool EditsPoints(this object mode)
		{
			if (Pen(mode))
			{
				return true;
			}
			return EditConnectorPoints(mode);
		}
		/// <summary>
		/// True for the gradient editing tool (the editor's sixth tool, which takes the colour
		/// picker's stop index).
		/// </summary>
		public static bool hygT(this object mode)
		{
			return mode is gMX.BMp;
		}
		/// <summary>
		/// True for the image box editing tool (the editor's fifth tool).
		/// </summary>
		public static bool pygw(this object mode)
		{
			return mode is BRISANEX.ESp;
		}
		public static bool Repeater(this object mode)
		{
			return mode is GS7.kSQ;
		}
		public static bool IsOwnedBy(this object mode, object ownerId)
		{
			ySu.zSq ownerDesignElement = mode as ySu.zSq;
			if (ownerDesignElement != null)
			{
				// Throws if ownerId is not null and not a string; a non-owner mode gives false.
				return ownerDesignElement.iy4k() == (string)ownerId;
			}
			return false;
		}
	}
}
