/*
 * Saves and restores which columns two annotation tables show, one for diagram objects and one for
 * page fragments. m1Fl writes each column's kind, identity and selected flag into the qOR6()
 * store, along with a map from field id to field name. j1Fa reads these back into the fields. t1F7
 * then uses h1Fk to rebuild column objects from them. The static j1FK brings an existing column
 * list into line with the current head special fields, field set and tail special fields.
 */
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel.SpecGen;
using System;
using System.IO;

namespace l1FS {
	public class R1FZ : cOam.GOad {
		/// <summary>
		/// Maps field id (Guid) to field name. m1Fl fills it from the current field set and j1Fa
		/// fills it from the store.
		/// </summary>
		private SortedList objectFieldNames;
		private SortedList pageFieldNames;
		/// <summary>
		/// Stored column entries loaded by j1Fa. They stay null until j1Fa runs, so t1F7 must be
		/// called after it.
		/// </summary>
		private ValueModel.ValueList objectColumnSettings;
		private ValueModel.ValueList pageColumnSettings;
		private string outputName;

		public R1FZ(Guid id, Guid packageId) : base(id, packageId) {
			R1FC(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(8550)));
		}

		/// <summary>New settings of the document, in a package of their own.</summary>
		public R1FZ(uODH.DOD9 document) : this(Guid.NewGuid(), Guid.NewGuid()) {
			aOaf(document);
		}

		public string n1FD() {
			return outputName;
		}

		public void R1FC(string value) {
			outputName = value;
		}

		public string s1F6() {
			// Resolves the output name under the default prototype path.
			return Path.Combine(Y1pD.T1p7.DefaultPrototypePath, n1FD());
		}

		public override string TypeName {
			get {
				return lLQ0.ELQe.ULf1(359564);
			}
		}

		protected override void yLCi() {
			base.yLCi();
			// The package is looked up and given TypeName only when LORJ() is at least uIsg; if no
			// package is found, the step is skipped.
			if (LORJ() >= xIFu.xIFS.uIsg) {
				uOlo.mOlh package = rFrX().gODS(PackageId);
				if (package != null) {
					package.GOl4(TypeName);
				}
			}
		}

		public void X1Fu(List<SOPd.IOPt> columns, RA9f.tA9Q fieldSet, IEnumerable<AnnotationTableSpecialField> headFields, IEnumerable<AnnotationTableSpecialField> tailFields) {
			j1FK(columns, fieldSet, headFields, tailFields, FORD());
		}

		public static void j1FK(List<SOPd.IOPt> columns, object fieldSet, IEnumerable<AnnotationTableSpecialField> headFields, IEnumerable<AnnotationTableSpecialField> tailFields, object owner) {
			List<string> headSpecialFieldsList = eVaz.mVap.lVD1(eVaz.mVap.Select(headFields, AnnotationSectionExtensions.ToLocalizedString));
			// A null tail collection is treated as having no tail fields.
			List<string> tailSpecialFieldsList = ((tailFields != null) ? eVaz.mVap.lVD1(eVaz.mVap.Select(tailFields, AnnotationSectionExtensions.ToLocalizedString)) : new List<string>());
			List<string> fields = new List<string>();
			fields.AddRange(headSpecialFieldsList);
			fields.AddRange(((RA9f.tA9Q)fieldSet).PA9J());
			fields.AddRange(tailSpecialFieldsList);
			// Expected order is head special fields, then the field set's names, then tail special
			// fields.
			eVaz.mVap.DVDn(columns, object.Equals);
			// Drops columns whose name is no longer expected.
			columns.RemoveAll((SOPd.IOPt select) => !fields.Contains(select.HOPn()));
			// Counted before any insertion, so field columns added below go just ahead of the tail
			// columns that already exist.
			int tailCount = eVaz.mVap.Count(columns, (SOPd.IOPt select) => tailSpecialFieldsList.Contains(select.HOPn()));
			for (int i = 0; i < fields.Count; i++) {
				string keyName = fields[i];
				if (!eVaz.mVap.AV7e(columns, (SOPd.IOPt select) => select.HOPn() == keyName)) {
					if (eVaz.mVap.IVRU(((RA9f.tA9Q)fieldSet).PA9J(), keyName)) {
						// Example: expected [H1, A, B, T1] with columns [A, T1] gives tailCount 1.
						// H1 is inserted at 0, giving [H1, A, T1]; B is then inserted at 3 - 1 =
						// 2, giving [H1, A, B, T1].
						columns.Insert(columns.Count - tailCount, new SOPd.IOPt((cOam.GOad)owner, (object)((RA9f.tA9Q)fieldSet).zA9u(keyName), true));
					} else {
						// A missing special field goes at its own index in the expected order and
						// starts selected only if it is a head field.
						columns.Insert(i, new SOPd.IOPt((cOam.GOad)owner, (object)keyName, headSpecialFieldsList.Contains(keyName)));
					}
				}
			}
		}

		public void m1Fl(IEnumerable<SOPd.IOPt> objectColumns, IEnumerable<SOPd.IOPt> pageColumns) {
			ValueModel.ValueList objectSettings = new ValueModel.ValueList();
			qOR6().COZ3(lLQ0.ELQe.ULf1(359624), objectSettings);
			foreach (SOPd.IOPt item in objectColumns) {
				qOZB.iOZi entry = new qOZB.iOZi();
				objectSettings.Append(entry);
				// Field columns are stored by property id. Any other column is taken to be a
				// special field name and stored in invariant form, so the saved text does not
				// depend on the display language.
				aAHd.DAHt field = item.nOPh() as aAHd.DAHt;
				if (field != null) {
					entry.COZ3(lLQ0.ELQe.ULf1(313050), lLQ0.ELQe.ULf1(313078));
					entry.COZ3(lLQ0.ELQe.ULf1(313110), field.PropertyNameId.ToString());
				} else {
					entry.COZ3(lLQ0.ELQe.ULf1(313050), lLQ0.ELQe.ULf1(79572));
					entry.COZ3(lLQ0.ELQe.ULf1(313146), AnnotationSectionExtensions.ToInvariantString(AnnotationSectionExtensions.ToAnnotationTableSpecialField((string)item.nOPh())));
				}
				entry.COZ3(lLQ0.ELQe.ULf1(289674), item.Selected.ToString());
			}
			ValueModel.ValueList pageSettings = new ValueModel.ValueList();
			qOR6().COZ3(lLQ0.ELQe.ULf1(359678), pageSettings);
			foreach (SOPd.IOPt item2 in pageColumns) {
				qOZB.iOZi entry2 = new qOZB.iOZi();
				pageSettings.Append(entry2);
				aAHd.DAHt field2 = item2.nOPh() as aAHd.DAHt;
				if (field2 != null) {
					entry2.COZ3(lLQ0.ELQe.ULf1(313050), lLQ0.ELQe.ULf1(313078));
					entry2.COZ3(lLQ0.ELQe.ULf1(313110), field2.PropertyNameId.ToString());
				} else {
					entry2.COZ3(lLQ0.ELQe.ULf1(313050), lLQ0.ELQe.ULf1(79572));
					entry2.COZ3(lLQ0.ELQe.ULf1(313146), AnnotationSectionExtensions.ToInvariantString(AnnotationSectionExtensions.ToAnnotationTableSpecialField((string)item2.nOPh())));
				}
				entry2.COZ3(lLQ0.ELQe.ULf1(289674), item2.Selected.ToString());
			}
			objectFieldNames = new SortedList();
			pageFieldNames = new SortedList();
			// The names are saved so that h1Fk can still find a field by name when its id no
			// longer matches.
			foreach (aAHd.DAHt item3 in rFrX().DiagramObjectAnnotationFieldSet.kAsP().hA9p()) {
				objectFieldNames[item3.PropertyNameId] = item3.Name;
			}
			qOZB.iOZi names = new qOZB.iOZi();
			qOR6().COZ3(lLQ0.ELQe.ULf1(318382), names);
			foreach (Guid key in objectFieldNames.Keys) {
				names.COZ3(key.ToString(), objectFieldNames[key].ToString());
			}
			foreach (aAHd.DAHt item4 in rFrX().PageFragmentAnnotationFieldSet.kAsP().hA9p()) {
				pageFieldNames[item4.PropertyNameId] = item4.Name;
			}
			names = new qOZB.iOZi();
			qOR6().COZ3(lLQ0.ELQe.ULf1(318466), names);
			foreach (Guid key2 in pageFieldNames.Keys) {
				names.COZ3(key2.ToString(), pageFieldNames[key2].ToString());
			}
		}

		public void j1Fa() {
			objectColumnSettings = (ValueModel.ValueList)qOR6().rOZE(lLQ0.ELQe.ULf1(359624));
			pageColumnSettings = (ValueModel.ValueList)qOR6().rOZE(lLQ0.ELQe.ULf1(359678));
			objectFieldNames = new SortedList();
			qOZB.iOZi objectNames = (qOZB.iOZi)qOR6().rOZE(lLQ0.ELQe.ULf1(318382));
			foreach (eO6M.RO6A key in objectNames.zOSr()) {
				// Keys are converted back to Guid so that h1Fk's ContainsKey lookups by field id
				// succeed.
				objectFieldNames[(Guid)(jO6I.xO6V)key] = (string)objectNames.DOZG(key);
			}
			pageFieldNames = new SortedList();
			qOZB.iOZi pageNames = (qOZB.iOZi)qOR6().rOZE(lLQ0.ELQe.ULf1(318466));
			foreach (eO6M.RO6A key2 in pageNames.zOSr()) {
				pageFieldNames[(Guid)(jO6I.xO6V)key2] = (string)pageNames.DOZG(key2);
			}
		}

		public void h1Fk(List<SOPd.IOPt> columns, ValueModel.ValueList settings, RA9f.tA9Q fieldSet, SortedList fieldNames) {
			// Columns are appended in the order they were saved.
			foreach (qOZB.iOZi item in settings) {
				bool selected = (bool)item.rOZE(lLQ0.ELQe.ULf1(289674));
				if (((string)item.rOZE(lLQ0.ELQe.ULf1(313050))).Equals(lLQ0.ELQe.ULf1(313078))) {
					Guid fieldId = (Guid)item.rOZE(lLQ0.ELQe.ULf1(313110));
					aAHd.DAHt field = fieldSet.cA9k(fieldId);
					if (field != null) {
						SOPd.IOPt item2 = new SOPd.IOPt(FORD(), (object)field, selected);
						columns.Add(item2);
					} else if (fieldNames.ContainsKey(fieldId)) {
						string text = fieldNames[fieldId].ToString();
						if (fieldSet.rA9X(text)) {
							field = fieldSet.zA9u(text);
							SOPd.IOPt item3 = new SOPd.IOPt(FORD(), (object)field, selected);
							columns.Add(item3);
						}
					}
				} else {
					// Converts the invariant form saved by m1Fl back into a localized name, the
					// form j1FK compares against.
					string item4 = AnnotationSectionExtensions.ToLocalizedString(AnnotationSectionExtensions.ToAnnotationTableSpecialField_FastButBrittle((string)item.rOZE(lLQ0.ELQe.ULf1(313146))));
					columns.Add(new SOPd.IOPt(FORD(), (object)item4, selected));
				}
			}
		}

		public void t1F7(List<SOPd.IOPt> objectColumns, List<SOPd.IOPt> pageColumns) {
			// Object and page tables are restored separately, each with its own settings, field
			// set and saved names.
			h1Fk(objectColumns, objectColumnSettings, rFrX().DiagramObjectAnnotationFieldSet.kAsP(), objectFieldNames);
			h1Fk(pageColumns, pageColumnSettings, rFrX().PageFragmentAnnotationFieldSet.kAsP(), pageFieldNames);
		}
	}
}
