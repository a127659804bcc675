/*
 * Builds the body of a document section from widget annotations: page headings, and tables whose
 * rows are widget annotations and whose columns are the selected fields. e2Th reads each
 * widget-table entry from the options and pairs it with its column names and rows.
 * BuildTableContent picks the columns, BuildRows orders the annotations, and AddRow keeps a row
 * only when its cells have content and it passes the table's filter. GetFieldValue maps a column
 * display name to the annotation or widget value it reads, and both the empty-column pruning and
 * the filter use it. k2To then turns columns and rows into output, sized by GetTableWidth.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.SpecGen;

namespace QY8
{
	public partial class kYa : DYZ.wYB
	{
		private void AddPageHeaders(Vk.sA page, List<kw.KW> items, int headerLevel)
		{
			// Nothing is emitted unless both checks pass. Output goes out through F2Z1 in call
			// order, so the optional heading comes before the page name row.
			if (Options.HgsG() && page.WjG())
			{
				if (Options.Bg68())
				{
					// When bgsr() is set the heading level is fixed at 4 and the caller's
					// headerLevel is ignored.
					F2Z1(LYm.sYp.P2fh(Options.tgsg(), Options.bgsr() ? 4 : headerLevel));
				}

				oYK.HYN nameRow = new oYK.HYN();
				nameRow.G2KP(new KYn.lYx(page.mj2().G28()));
				F2Z1(nameRow);

				if (Options.xg6o())
				{
					// Several items can share one inner page, and their HjA() keys are recorded
					// here so that each page gets a heading and title row once.
					BGc.IGt<Der.eey> alreadyDisplayedOnce = new BGc.IGt<Der.eey>();
					foreach (kw.KW item in items)
					{
						mP.E4 innerPage = item.TO2();
						if (alreadyDisplayedOnce.Contains(innerPage.HjA()) || !innerPage.WjG())
						{
							continue;
						}

						string innerPageTitle = innerPage.mj2().G28();
						F2Z1(LYm.sYp.P2fh(innerPage.sjs(), 4));
						oYK.HYN innerNameRow = new oYK.HYN();
						innerNameRow.G2KP(new KYn.lYx(innerPageTitle));
						F2Z1(innerNameRow);
						alreadyDisplayedOnce.Add(item.TO2().HjA());
					}
				}
			}
		}

		private void AddWidgetTable(GIl.YIj table, List<string> colNames, List<List<object>> rows, int headerLevel)
		{
			// The block is built first by k2To and then handed to A2Zl.
			A2Zl(k2To(table, colNames, rows, headerLevel));
		}

		protected Dictionary<GIl.YIj, Wrd.Drq<List<string>, List<List<object>>>> e2Th(List<RYz> anns)
		{
			// Only option entries tagged WidgetTable are kept, and their payload is cast to a
			// table. The table object itself is the dictionary key, and its value is the column
			// names paired with the rows.
			IEnumerable<ValueTypes.ValuePair<ContentType, object>> widgetTableEntries = FHt.jHD.G2Em<ValueTypes.ValuePair<ContentType, object>>(Options.igAx(), r => r.First == ContentType.WidgetTable);
			IEnumerable<GIl.YIj> tables = FHt.jHD.Select<ValueTypes.ValuePair<ContentType, object>, GIl.YIj>(widgetTableEntries, r => r.Second as GIl.YIj);
			return FHt.jHD.K21x<GIl.YIj, GIl.YIj, Wrd.Drq<List<string>, List<List<object>>>>(tables, table => table, table => BuildTableContent(table, anns));
		}

		protected MYg.gYS k2To(GIl.YIj table, List<string> colNames, List<List<object>> rows, int headerLevel)
		{
			// A heading is made only when EgdH() is true. With no rows the result stays empty, so
			// the heading is dropped as well.
			yiO.Wi7 header = table.EgdH() ? LYm.sYp.P2fh(table.Header, headerLevel) : null;
			MYg.gYS result = new MYg.gYS();
			if (rows.Count > 0)
			{
				int width = GetTableWidth(table);
				result.u2KN(g2Zr(rows, colNames, header, width), false);
			}

			return result;
		}

		private int GetTableWidth(GIl.YIj table)
		{
			// Usable width is the full width minus the two margins that u2Zw() supplies.
			int width = u2Zw().Width - u2Zw().u2w2() - u2Zw().M2w7();
			if (y2PO <= 1)
			{
				return width;
			}

			// Options are scanned in order. If the table's entry comes before the DocumentBody
			// entry, it takes the first section width; otherwise it takes the second.
			List<int> sectionWidths = l2T1();
			bool inFirstSection = false;
			foreach (ValueTypes.ValuePair<ContentType, object> entry in Options.igAx())
			{
				if (entry.First == ContentType.WidgetTable && (entry.Second as GIl.YIj) == table)
				{
					inFirstSection = true;
					break;
				}

				if (entry.First == ContentType.DocumentBody)
				{
					break;
				}
			}

			return inFirstSection ? sectionWidths[0] : sectionWidths[1];
		}

		private Wrd.Drq<List<string>, List<List<object>>> BuildTableContent(GIl.YIj table, List<RYz> anns)
		{
			// Column order follows table.Columns, and unselected columns are dropped.
			IEnumerable<jryD.SelectableObject> selectedColumns = FHt.jHD.G2Em<jryD.SelectableObject>(table.Columns, col => col.Selected);
			List<string> colNames = new List<string>(FHt.jHD.Select<jryD.SelectableObject, string>(selectedColumns, col => col.GetName()));
			if (table.dgdp())
			{
				// When dgdp() is set, columns that no annotation fills are removed before any rows
				// are built, so rows and headers stay aligned.
				colNames = new List<string>(o2TT(anns, colNames));
			}

			return new Wrd.Drq<List<string>, List<List<object>>>(colNames, BuildRows(colNames, anns, table));
		}

		public static IEnumerable<string> o2TT(List<RYz> anns, IEnumerable<string> colNames)
		{
			return FHt.jHD.G2Em<string>(colNames, col => ColumnHasValue(anns, col));
		}

		private static bool ColumnHasValue(IEnumerable<RYz> anns, object column)
		{
			string colField = (string)column;
			// Pairs every annotation from each RYz's h2pJ() with its owner, then checks the whole
			// flattened set against the column with HasFieldValue.
			IEnumerable<fYl> annotations = FHt.jHD.D2EN<RYz, fYl>(anns, ann => FHt.jHD.Select<drD.wrI, fYl>(ann.h2pJ(), widgetAnnotation => new fYl(widgetAnnotation, ann)), false);
			return FHt.jHD.b2eI<fYl>(annotations, annotation => HasFieldValue(annotation, colField));
		}

		private static bool HasFieldValue(object annotation, object field)
		{
			return hUM.aUs.Y2qf(GetFieldValue(annotation, field));
		}

		private static string GetFieldValue(object annotation, object field)
		{
			drD.wrI widgetAnnotation = ((fYl)annotation).N2p2();
			// A display name that matches no special field falls to the default case and is read
			// as a custom field of that name.
			AnnotationTableSpecialField specialField = AnnotationTables.AnnotationTableSpecialFieldText.FromDisplayName(field);
			switch (specialField)
			{
				case AnnotationTableSpecialField.Footnote:
					return widgetAnnotation.Footnote;
				case AnnotationTableSpecialField.WidgetName:
					return widgetAnnotation.hgY()?.Name;
				case AnnotationTableSpecialField.WidgetType:
					return widgetAnnotation.hgY()?.K7k()?.G28();
				case AnnotationTableSpecialField.WidgetText:
					return GetWidgetText(widgetAnnotation.hgY());
				case AnnotationTableSpecialField.WidgetTooltip:
					return widgetAnnotation.hgY()?.ToolTip;
				case AnnotationTableSpecialField.ListOptions:
					return GetListOptionsText(widgetAnnotation.hgY());
				case AnnotationTableSpecialField.LocationAndSize:
					// Location and size goes through k2Tz with the wrapper rather than the bare
					// annotation.
					return k2Tz(annotation);
				default:
					return widgetAnnotation.TFKJ((string)field);
			}
		}

		private static string GetWidgetText(object widget)
		{
			if (widget == null)
			{
				return "";
			}

			GrE.GrT textWidget = widget as GrE.GrT;
			if (textWidget != null)
			{
				return textWidget.Text;
			}

			// For this widget type the text is in a grandchild: the first GrE.GrT under any child
			// of type Irb.hrV. If there is none, the result is "".
			if (widget is PrP.tr4)
			{
				foreach (iJ.ao child in ((iJ.ao)widget).Widgets)
				{
					if (!(child is Irb.hrV))
					{
						continue;
					}

					foreach (iJ.ao grandChild in child.Widgets)
					{
						GrE.GrT innerText = grandChild as GrE.GrT;
						if (innerText != null)
						{
							return innerText.Text;
						}
					}
				}

				return "";
			}

			o1.Sc textContainer = widget as o1.Sc;
			if (textContainer != null)
			{
				return textContainer.Text;
			}

			// The loop returns on its first pass, giving the text of the first GrE.GrT child, or
			// "" when there is none.
			foreach (GrE.GrT childText in FHt.jHD.S2Eh<GrE.GrT>(((iJ.ao)widget).Widgets))
			{
				return childText.Text;
			}

			return "";
		}

		private static string GetListOptionsText(object widget)
		{
			string result = "";
			k2.nC listWidget = widget as k2.nC;
			if (listWidget == null)
			{
				return result;
			}

			// index is bumped once for every option, so it matches each option's position in
			// Options against the selected indexes.
			List<int> selectedIndexes = FHt.jHD.c2ed<int>(listWidget.QOj());
			int index = 0;
			foreach (string option in listWidget.Options)
			{
				// The separator is added only once result is non-empty, so the first option has no
				// leading separator.
				string separator = result.Length > 0 ? fraD.xraI.qESJ(2700) : "";
				string selectedMark = selectedIndexes.Contains(index++) ? DfF.nf1.i2JE(fraD.xraI.qESJ(269412)) : "";
				result = string.Concat(result, separator, option, selectedMark);
			}

			return result;
		}

		/// <summary>
		/// Scans from the right. Digits add in base 10; the first letter resets the multiplier to
		/// 2147483647, and each letter then adds its alphabet position times a multiplier that
		/// grows by 27. For "A1": '1' gives 1 and the multiplier becomes 10, then 'A' gives 1 +
		/// 2147483647 × 1 = 2147483648.
		/// </summary>
		private static ulong GetAlphanumericSortKey(object value)
		{
			if (hUM.aUs.D2qK(value))
			{
				return 0uL;
			}

			string text = (string)value;
			ulong result = 0uL;
			bool seenLetter = false;
			ulong multiplier = 1uL;
			for (int i = text.Length - 1; i >= 0; i--)
			{
				char c = text[i];
				short code = (short)c;
				if (char.IsDigit(c))
				{
					result = result + multiplier * (ushort)(code - 48);
					multiplier = multiplier * 10;
				}
				else
				{
					if (!seenLetter)
					{
						multiplier = 2147483647uL;
						seenLetter = true;
					}

					result = result + multiplier * (ushort)(code - 65 + 1);
					multiplier = multiplier * 27;
				}
			}

			return result;
		}

		private List<List<object>> BuildRows(IEnumerable<string> colNames, List<RYz> anns, GIl.YIj table)
		{
			List<List<object>> rows = new List<List<object>>();
			// With no columns there is nothing to fill, so no annotations are read.
			if (FHt.jHD.IsEmpty((object)colNames))
			{
				return rows;
			}

			List<fYl> annotations = new List<fYl>();
			// Footnote-only tables take annotations from Q2p5() in source order. Other tables take
			// h2pJ() and order them by position.
			if (table.OnlyWidgetsWithFootnotes)
			{
				foreach (RYz dAnns in anns)
				{
					annotations.AddRange(FHt.jHD.Select<drD.wrI, fYl>(dAnns.Q2p5(), widgetAnnotation => new fYl(widgetAnnotation, dAnns)));
				}
			}
			else
			{
				SortAnnotationsByPosition(annotations, anns);
			}

			foreach (fYl annotation in annotations)
			{
				List<object> rowValues = new List<object>();
				// Each annotation gets a fresh value list, so AddRow may drop it without side
				// effects.
				AddRow(colNames, rows, rowValues, annotation, table);
			}

			return rows;
		}

		private void SortAnnotationsByPosition(List<fYl> sorted, List<RYz> anns)
		{
			foreach (RYz dAnns in anns)
			{
				iJ.ao previousWidget = null;
				int previousIndex = 0;
				foreach (drD.wrI widgetAnnotation in dAnns.h2pJ())
				{
					fYl item = new fYl(widgetAnnotation, dAnns);
					// The first annotation, and any annotation without a widget, is appended to
					// the end.
					if (widgetAnnotation.hgY() == null || sorted.Count == 0)
					{
						sorted.Add(item);
						previousWidget = widgetAnnotation.hgY();
					}
					else if (object.ReferenceEquals(item.v2pY(), previousWidget))
					{
						// An annotation whose widget matches the previous one by reference goes
						// right after it, so annotations of one widget stay together.
						sorted.Insert(++previousIndex, item);
					}
					else
					{
						int index = 0;
						for (; index < sorted.Count; index++)
						{
							fYl other = sorted[index];
							// The new item goes before the first entry that has no widget, or that
							// lies more than 10 units below it, or that lies within 10 units
							// vertically and at or right of it. Example: item (X 20, Y 105)
							// against other (X 50, Y 100): 105 ≤ 110 and 20 ≤ 50, so it goes
							// before.
							if (other.N2p2().hgY() == null || item.Y <= other.Y - 10.0 || (item.Y <= other.Y + 10.0 && item.X <= other.X))
							{
								break;
							}
						}

						sorted.Insert(index, item);
						previousWidget = widgetAnnotation.hgY();
						previousIndex = index;
					}
				}
			}
		}

		private bool HasWidgetColumns(GIl.YIj table)
		{
			foreach (jryD.SelectableObject column in table.Columns)
			{
				if (!column.Selected)
				{
					continue;
				}

				// Only selected columns count, and only the four widget-derived special fields
				// return true.
				if (column.GetName() == AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTableSpecialField.WidgetText)
					|| column.GetName() == AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTableSpecialField.WidgetTooltip)
					|| column.GetName() == AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTableSpecialField.ListOptions)
					|| column.GetName() == AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTableSpecialField.LocationAndSize))
				{
					return true;
				}
			}

			return false;
		}

		private void AddRow(IEnumerable<string> colNames, List<List<object>> rows, List<object> rowValues, fYl annotation, GIl.YIj table)
		{
			// The filter applies only when hgd8() is set. Filtered-out annotations add no row.
			if (table.hgd8() && !MatchesFilter(annotation, table))
			{
				return;
			}

			drD.wrI widgetAnnotation = annotation.N2p2();
			bool hasContent = false;
			bool widgetColumnsEmpty = true;
			foreach (string colName in colNames)
			{
				switch (AnnotationTables.AnnotationTableSpecialFieldText.FromDisplayName(colName))
				{
					case AnnotationTableSpecialField.Footnote:
						// Footnote, name and type cells decide hasContent. Every other column
						// instead clears widgetColumnsEmpty when it has a value.
						hasContent |= x2TN(rowValues, annotation.Footnote);
						break;
					case AnnotationTableSpecialField.WidgetName:
						hasContent |= c2Tb(rowValues, widgetAnnotation.hgY());
						break;
					case AnnotationTableSpecialField.WidgetType:
						hasContent |= B2TB(rowValues, widgetAnnotation, table.OnlyWidgetsWithFootnotes);
						break;
					case AnnotationTableSpecialField.WidgetText:
						widgetColumnsEmpty &= !U2TC(rowValues, widgetAnnotation, table.OnlyWidgetsWithFootnotes);
						break;
					case AnnotationTableSpecialField.WidgetTooltip:
						widgetColumnsEmpty &= !b2T0(rowValues, widgetAnnotation.hgY());
						break;
					case AnnotationTableSpecialField.ListOptions:
						widgetColumnsEmpty &= !f2T8(rowValues, widgetAnnotation.hgY());
						break;
					case AnnotationTableSpecialField.LocationAndSize:
						widgetColumnsEmpty &= !h2Tt(rowValues, annotation);
						break;
					default:
						widgetColumnsEmpty &= !AddCustomFieldValue(rowValues, widgetAnnotation, colName);
						break;
				}
			}

			hasContent |= !widgetColumnsEmpty;
			if (!hasContent)
			{
				return;
			}

			// When rgdB() is set, a row also needs at least one non-empty cell outside the
			// footnote, name and type columns.
			if (table.rgdB() && widgetColumnsEmpty)
			{
				return;
			}

			rows.Add(rowValues);
		}

		private bool MatchesFilter(fYl annotation, GIl.YIj table)
		{
			// With no filter column set, every annotation passes.
			if (table.wgkG() == null)
			{
				return true;
			}

			DocumentDataNames.PropertyNameData filterColumn = table.wgkG() as DocumentDataNames.PropertyNameData;
			// The filter column may be a PropertyNameData, whose Name is used, or the field name
			// as a string.
			string filterField = filterColumn == null ? (string)table.wgkG() : filterColumn.Name;
			string value = GetFieldValue(annotation, filterField);
			string filterValue = table.GgkI();
			switch (table.VgkY())
			{
				case FilterComparitor.Equals:
					return value.Equals(filterValue);
				case FilterComparitor.DoesNotEqual:
					return !value.Equals(filterValue);
				case FilterComparitor.Contains:
					return value.Contains(filterValue);
				case FilterComparitor.DoesNotContain:
					return !value.Contains(filterValue);
				case FilterComparitor.IsOneOf:
					// The filter value is split on ';' with empty parts kept. For example "a;b"
					// yields "a" and "b".
					return FHt.jHD.D21i<string>(filterValue.Split(new[] { ';' }, StringSplitOptions.None), value);
				case FilterComparitor.IsNotOneOf:
					return !FHt.jHD.D21i<string>(filterValue.Split(new[] { ';' }, StringSplitOptions.None), value);
				default:
					// An unrecognized comparator makes the annotation fail the filter.
					return false;
			}
		}

		private static bool AddCustomFieldValue(List<object> rowValues, object annotation, object field)
		{
			drD.wrI widgetAnnotation = (drD.wrI)annotation;
			foreach (string key in widgetAnnotation.tFKn())
			{
				if (!((string)field).Equals(key))
				{
					continue;
				}

				string value = widgetAnnotation.TFKJ(key);
				bool hasValue = !FHt.jHD.IsEmpty((object)value);
				// Rich-text fields add a converted rich-text cell, but hasValue still comes from
				// the plain text value.
				if (widgetAnnotation.JgO(key))
				{
					object richText = widgetAnnotation.AgG(key);
					rowValues.Add(FHt.jHD.j2EX<UiD.HiI>(LYm.sYp.r2fX((P5x.t5b)richText, AnnotationModel.Annotation.DefaultStyle)));
				}
				else
				{
					rowValues.Add(value);
				}

				return hasValue;
			}

			// With no matching key an empty cell is still added, so every column gets a value and
			// the row stays aligned.
			rowValues.Add("");
			return false;
		}
	}
}
