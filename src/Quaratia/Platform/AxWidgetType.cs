namespace Quaratia.Platform
{
	/// <summary>
	/// Type names that widgets report through ActualTypeName, one per widget kind. Each value is
	/// the same hidden string that build C's own code compares widget type names against for that
	/// kind; the comment names where.
	/// </summary>
	public static class AxWidgetType
	{
		/// <summary>VectorShape (shape widget): groups in hGr.jGI and dTh.vTc, fit size in hus.Qqz.</summary>
		public static readonly string Rectangle = wxDc.FxDB.bJku(17656);

		/// <summary>RadioButton: created for this name in ySu.zSq.</summary>
		public static readonly string RadioButton = wxDc.FxDB.bJku(16672);

		/// <summary>Checkbox: created for this name in ySu.zSq.</summary>
		public static readonly string Checkbox = wxDc.FxDB.bJku(16738);

		/// <summary>ComboBox (drop list): created for this name in ySu.zSq.</summary>
		public static readonly string DropListBox = wxDc.FxDB.bJku(16612);

		/// <summary>ListBox: created for this name in ySu.zSq.</summary>
		public static readonly string ListBox = wxDc.FxDB.bJku(16554);

		/// <summary>InlineFrame: created for this name in ySu.zSq, filtered by it in wuW.NuD.</summary>
		public static readonly string InlineFrame = wxDc.FxDB.bJku(16360);

		/// <summary>MenuObject: filtered by this name in wuW.NuD, flattened in Wej.keC.</summary>
		public static readonly string Menu = wxDc.FxDB.bJku(17962);

		/// <summary>TreeNodeObject: filtered by this name in wuW.NuD.7.</summary>
		public static readonly string Tree = wxDc.FxDB.bJku(18114);

		/// <summary>Table: flattened with menus in Wej.keC.</summary>
		public static readonly string Table = wxDc.FxDB.bJku(209364);

		/// <summary>Layer: a container in Wej.keC, skipped in Masters.MasterDiagram.</summary>
		public static readonly string Layer = wxDc.FxDB.bJku(18186);

		/// <summary>ImageMapRegion (hotspot): created for this name in ySu.zSq.</summary>
		public static readonly string ImageMap = wxDc.FxDB.bJku(16288);
	}
}
