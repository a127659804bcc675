namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Kinds of older vector content; None marks content that is not one of them.
    /// </summary>
    public enum VectorLegacyType
	{
		None,
		FlowShape,
		RoundedFlowShape,
		HorizontalLine,
		VerticalLine,
		/// <summary>
		/// Older image and icon content, which takes the icon style type
		/// (VectorShape.GetStyleTypeName); build C makes neither.
		/// </summary>
		Image,
		Icon
	}
}
