namespace jSk
{
	/// <summary>
	/// Type tests on the current mode object; each returns false for null or for any other type.
	/// </summary>
	public static class DiagramModeExtMethods
	{
		public static bool Select(this object mode)
		{
			return mode is SelectMode;
		}
		public static bool Pan(this object mode)
		{
			return mode is PanMode;
		}
		public static bool Connector(this object mode)
		{
			return mode is ConnectorMode;
		}
		public static bool Pen(this object mode)
		{
			return mode is PenMode;
		}
		/// <summary>
		/// True only for a pen mode that is not closed.
		/// </summary>
		public static bool OpenPen(this object mode)
		{
			PenMode penMode = mode as PenMode;
			if (penMode != null)
			{
				return !penMode.IsClosed();
			}
			return false;
		}
		public static bool Rectangle(this object mode)
		{
			ShapeMode shapeMode = mode as ShapeMode;
			if (shapeMode == null)
			{
				return false;
			}
			return shapeMode.IsRectangle();
		}
		public static bool Oval(this object mode)
		{
			ShapeMode shapeMode = mode as ShapeMode;
			if (shapeMode == null)
			{
				return false;
			}
			return shapeMode.IsOval();
		}
		public static bool Paragraph(this object mode)
		{
			return mode is ParagraphMode;
		}
		public static bool Line(this object mode)
		{
			return mode is LineMode;
		}
		/// <summary>
		/// Unlike the others, a non-null value that is not an IDrawingMode throws on the cast
		/// instead of returning false.
		/// </summary>
		public static bool Shape(this object mode)
		{
			if (mode == null)
			{
				return false;
			}
			return ((IDrawingMode)mode).HasFill();
		}
		public static bool FormatPainter(this object mode)
		{
			return mode is FormatPainterMode;
		}
		public static bool EditConnectorPoints(this object mode)
		{
			return mode is EditConnectorPointsMode;
		}
		public static bool AnyConnector(this object mode)
		{
			if (Connector(mode))
			{
				return true;
			}
			return EditConnectorPoints(mode);
		}
		public static bool EditPoints(this object mode)
		{
			return mode is EditPointsMode;
		}
		/// <summary>
		/// True for pen, point-editing and connector-point-editing modes.
		/// </summary>
		public static bool EditsPoints(this object mode)
		{
			if (Pen(mode) || EditPoints(mode))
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
			return mode is RepeaterMode;
		}
		public static bool IsOwnedBy(this object mode, object ownerId)
		{
			OwnerDesignElement ownerDesignElement = mode as OwnerDesignElement;
			if (ownerDesignElement != null)
			{
				// Throws if ownerId is not null and not a string; a non-owner mode gives false.
				return ownerDesignElement.GetOwnerId() == (string)ownerId;
			}
			return false;
		}
	}
}
