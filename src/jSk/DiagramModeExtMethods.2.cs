namespace jSk
{
	/// <summary>
	/// Tests for the readable format painter and point-editing modes, which this build's tool set
	/// (HSE.EditorTools) does not hold.
	/// </summary>
	public static partial class DiagramModeExtMethods
	{
		public static bool FormatPainter(this object mode)
		{
			return mode is FormatPainterMode;
		}
		public static bool EditPoints(this object mode)
		{
			return mode is EditPointsMode;
		}
	}
}
