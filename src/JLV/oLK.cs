/*
 * A persisted spec object that records which annotation fields are selected and in what order, for
 * diagram objects and for page fragments, along with a prototype name. Ogpo writes both selection
 * lists into the store returned by Fngw(), together with a Guid-to-name map of each current
 * annotation field set. ogpK reads those four values back into fields, and tgpT then rebuilds
 * selection lists through egpf against the current field sets. ugph merges a selection list with
 * the current fields so that leading special fields come first, document fields follow and tail
 * special fields end it. ogpK must run before tgpT, since only ogpK assigns the saved lists that
 * tgpT reads.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.SpecGen;
namespace JLV
{
	public class oLK : SzW.rz2
	{
		/// <summary>
		/// Maps PropertyNameId to name for the diagram-object annotation fields, filled by Ogpo
		/// from the current field set or by ogpK from storage; egpf uses it to match a saved field
		/// by name when its id is no longer found.
		/// </summary>
		private SortedList annotationFieldNames;
		private SortedList pageFragmentAnnotationFieldNames;
		/// <summary>
		/// Saved entries loaded by ogpK; null until ogpK has run.
		/// </summary>
		private LzU.lzJ savedAnnotationSelectFields;
		private LzU.lzJ savedPageFragmentAnnotationSelectFields;
		private string prototypeName;
		/// <summary>A new spec kept in the package of the given document.</summary>
		public oLK(mryS.bryn context) : base(Guid.NewGuid(), context.PackageId)
		{
		}
		public oLK(Guid id, Guid packageId) : base(id, packageId)
		{
		}
		public string xgpZ() { return prototypeName; }
		public void AgpP( string value) { prototypeName = value; }
		/// <summary>
		/// The name set through AgpP, joined under the default prototype path.
		/// </summary>
		public string qgpw() { return Path.Combine(B76.u7H.DefaultPrototypePath, xgpZ()); }
		public override string TypeName { get { return fraD.xraI.qESJ(351632); } }
		protected override void OnLoadComplete()
		{
			MzC.xzO xzo;
			base.OnLoadComplete();
			// The object fetched for this package receives the type name only when yngD() is at
			// least xiV.HiK.e2mI and the lookup returns non-null.
			if (yngD() >= xiV.HiK.e2mI)
			{
				xzo = pFVH().UnOh(PackageId);
				if (xzo != null)
				{
					xzo.fnrz(TypeName);
				}
			}
		}
		public void rgpL(List<jryD.SelectableObject> annotationSelectFieldsList, OldDocumentDatas.DocumentDataList collection, IEnumerable<AnnotationTableSpecialField> specialFieldsList, IEnumerable<AnnotationTableSpecialField> tailSpecialFieldsList)
		{
			// TngZ() becomes the owner of any entries ugph creates.
			ugph(annotationSelectFieldsList, collection, specialFieldsList, tailSpecialFieldsList, TngZ());
		}
		public static void ugph(List<jryD.SelectableObject> annotationSelectFieldsList, object fieldSet, IEnumerable<AnnotationTableSpecialField> specialFieldsList, IEnumerable<AnnotationTableSpecialField> tailSpecialFieldsList, object section)
		{
			// fieldSet must be a DocumentDataList; any other type throws InvalidCastException
			// here.
			OldDocumentDatas.DocumentDataList collection = (OldDocumentDatas.DocumentDataList)fieldSet;
			List<string> specialFields = FHt.jHD.c2ed<string>(FHt.jHD.Select<AnnotationTableSpecialField, string>(specialFieldsList, (AnnotationTableSpecialField f) => AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(f)));
			// A null tail list counts as empty; specialFieldsList has no such guard.
			List<string> tailSpecialFieldsList2 = ((tailSpecialFieldsList != null) ? FHt.jHD.c2ed<string>(FHt.jHD.Select<AnnotationTableSpecialField, string>(tailSpecialFieldsList, (AnnotationTableSpecialField f) => AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(f))) : new List<string>());
			// fields is the target order: leading special names, then the collection's names, then
			// the tail names.
			List<string> fields = new List<string>();
			fields.AddRange(specialFields);
			fields.AddRange(collection.un6C());
			fields.AddRange(tailSpecialFieldsList2);
			FHt.jHD.p2eK<jryD.SelectableObject>(annotationSelectFieldsList, object.Equals);
			// Entries whose names are in none of the three groups are dropped.
			annotationSelectFieldsList.RemoveAll((jryD.SelectableObject select) => !fields.Contains(select.GetName()));
			// num counts tail entries already present, so Count - num is the position just before
			// the tail block.
			int num = annotationSelectFieldsList.Count((jryD.SelectableObject select) => tailSpecialFieldsList2.Contains(select.GetName()));
			// Example: fields [S1, A, B, T1], list [A, T1], num 1; S1 goes in at 0 giving [S1, A,
			// T1], then B goes in at 3 - 1 = 2 giving [S1, A, B, T1].
			for (int i = 0; i < fields.Count; i++)
			{
				string keyName = fields[i];
				if (!FHt.jHD.b2eI<jryD.SelectableObject>(annotationSelectFieldsList, (jryD.SelectableObject select) => select.GetName() == keyName))
				{
					if (FHt.jHD.D21i<string>(collection.un6C(), keyName))
					{
						// Missing document fields go in just before the tail block and start
						// selected.
						annotationSelectFieldsList.Insert(annotationSelectFieldsList.Count - num, new jryD.SelectableObject((SzW.rz2)section, collection.Dn6W(keyName), true));
					}
					else
					{
						// Missing special names go at their own index in fields; leading ones
						// start selected, tail ones start cleared.
						annotationSelectFieldsList.Insert(i, new jryD.SelectableObject((SzW.rz2)section, keyName, specialFields.Contains(keyName)));
					}
				}
			}
		}
		public void Ogpo(IEnumerable<jryD.SelectableObject> annotationSelectFieldsList, IEnumerable<jryD.SelectableObject> pageFragmentAnnotationSelectFieldsList)
		{
			LzU.lzJ lzJ = new LzU.lzJ();
			// A new list is stored under this key on each call.
			base.Fngw().SetValue(fraD.xraI.qESJ(351692), lzJ);
			foreach (jryD.SelectableObject annotationSelectField in annotationSelectFieldsList)
			{
				ElI.PersistMap xl = new ElI.PersistMap();
				lzJ.PYzA(xl);
				DocumentDataNames.PropertyNameData qrNj2 = annotationSelectField.GetItem() as DocumentDataNames.PropertyNameData;
				if (qrNj2 != null)
				{
					// Document fields are stored by PropertyNameId under one type marker; any
					// other item is taken as a special-field display name (the cast throws if it
					// is not a string) and stored by its key under the other marker.
					xl.SetValue(fraD.xraI.qESJ(305154), fraD.xraI.qESJ(305182));
					xl.SetValue(fraD.xraI.qESJ(305214), qrNj2.PropertyNameId.ToString());
				}
				else
				{
					xl.SetValue(fraD.xraI.qESJ(305154), fraD.xraI.qESJ(80100));
					xl.SetValue(fraD.xraI.qESJ(305250), AnnotationTables.AnnotationTableSpecialFieldText.ToKey(AnnotationTables.AnnotationTableSpecialFieldText.FromDisplayName((string)annotationSelectField.GetItem())));
				}
				// Selected is stored in its string form.
				xl.SetValue(fraD.xraI.qESJ(283454), annotationSelectField.Selected.ToString());
			}
			LzU.lzJ lzJ2 = new LzU.lzJ();
			base.Fngw().SetValue(fraD.xraI.qESJ(351746), lzJ2);
			foreach (jryD.SelectableObject pageFragmentAnnotationSelectField in pageFragmentAnnotationSelectFieldsList)
			{
				ElI.PersistMap xl2 = new ElI.PersistMap();
				lzJ2.PYzA(xl2);
				DocumentDataNames.PropertyNameData qrNj3 = pageFragmentAnnotationSelectField.GetItem() as DocumentDataNames.PropertyNameData;
				if (qrNj3 != null)
				{
					xl2.SetValue(fraD.xraI.qESJ(305154), fraD.xraI.qESJ(305182));
					xl2.SetValue(fraD.xraI.qESJ(305214), qrNj3.PropertyNameId.ToString());
				}
				else
				{
					xl2.SetValue(fraD.xraI.qESJ(305154), fraD.xraI.qESJ(80100));
					xl2.SetValue(fraD.xraI.qESJ(305250), AnnotationTables.AnnotationTableSpecialFieldText.ToKey(AnnotationTables.AnnotationTableSpecialFieldText.FromDisplayName((string)pageFragmentAnnotationSelectField.GetItem())));
				}
				xl2.SetValue(fraD.xraI.qESJ(283454), pageFragmentAnnotationSelectField.Selected.ToString());
			}
			// The name maps are rebuilt from the current field sets so egpf can later match a
			// field by name once its id is gone; a repeated PropertyNameId keeps the last name.
			annotationFieldNames = new SortedList();
			pageFragmentAnnotationFieldNames = new SortedList();
			foreach (DocumentDataNames.PropertyNameData item in pFVH().DiagramObjectAnnotationFieldSet.Dn6r().bn6t())
			{
				annotationFieldNames[item.PropertyNameId] = item.Name;
			}
			ElI.PersistMap xl3 = new ElI.PersistMap();
			base.Fngw().SetValue(fraD.xraI.qESJ(310486), xl3);
			// Each map is persisted with the Guid's string form as key.
			foreach (Guid id in annotationFieldNames.Keys)
			{
				xl3.SetValue(id.ToString(), annotationFieldNames[id].ToString());
			}
			foreach (DocumentDataNames.PropertyNameData item2 in pFVH().PageFragmentAnnotationFieldSet.Dn6r().bn6t())
			{
				pageFragmentAnnotationFieldNames[item2.PropertyNameId] = item2.Name;
			}
			xl3 = new ElI.PersistMap();
			base.Fngw().SetValue(fraD.xraI.qESJ(310570), xl3);
			foreach (Guid id2 in pageFragmentAnnotationFieldNames.Keys)
			{
				xl3.SetValue(id2.ToString(), pageFragmentAnnotationFieldNames[id2].ToString());
			}
		}
		public void ogpK()
		{
			// Reads back the four values Ogpo stored; each cast throws if the stored value has
			// another type.
			ElI.PersistMap conf_Record = (ElI.PersistMap)base.Fngw().GetValue(fraD.xraI.qESJ(310486));
			savedAnnotationSelectFields = (LzU.lzJ)base.Fngw().GetValue(fraD.xraI.qESJ(351692));
			savedPageFragmentAnnotationSelectFields = (LzU.lzJ)base.Fngw().GetValue(fraD.xraI.qESJ(351746));
			annotationFieldNames = new SortedList();
			// Keys are cast back to Guid to rebuild the SortedList.
			foreach (Yry4.WryE key in conf_Record.GetKeys())
			{
				annotationFieldNames[(Guid)key] = (string)conf_Record.GetValue(key);
			}
			ElI.PersistMap xl = (ElI.PersistMap)base.Fngw().GetValue(fraD.xraI.qESJ(310570));
			pageFragmentAnnotationFieldNames = new SortedList();
			foreach (Yry4.WryE key2 in xl.GetKeys())
			{
				pageFragmentAnnotationFieldNames[(Guid)key2] = (string)xl.GetValue(key2);
			}
		}
		public void egpf(List<jryD.SelectableObject> annotationSelectFieldsList, LzU.lzJ savedAnnotationSelectFieldsList, OldDocumentDatas.DocumentDataList collection, SortedList annotationFieldNames)
		{
			// Entries are appended in saved order without clearing the list first; saved document
			// fields found neither by id nor by name are dropped.
			foreach (ElI.PersistMap item in (IEnumerable<dryh.Vryk>)savedAnnotationSelectFieldsList)
			{
				bool selected = (bool)item.GetValue(fraD.xraI.qESJ(283454));
				if (((string)item.GetValue(fraD.xraI.qESJ(305154))).Equals(fraD.xraI.qESJ(305182)))
				{
					Guid guid = (Guid)item.GetValue(fraD.xraI.qESJ(305214));
					// The first match is by PropertyNameId; if that fails, the saved name for the
					// id is checked with yn6T, so a field recreated with a new id but the same
					// name is still restored.
					DocumentDataNames.PropertyNameData qrNj2 = collection.An6H(guid);
					if (qrNj2 != null)
					{
						jryD.SelectableObject item2 = new jryD.SelectableObject(TngZ(), qrNj2, selected);
						annotationSelectFieldsList.Add(item2);
					}
					else if (annotationFieldNames.ContainsKey(guid))
					{
						string text = annotationFieldNames[guid].ToString();
						if (collection.yn6T(text))
						{
							qrNj2 = collection.Dn6W(text);
							jryD.SelectableObject item3 = new jryD.SelectableObject(TngZ(), qrNj2, selected);
							annotationSelectFieldsList.Add(item3);
						}
					}
				}
				else
				{
					// Special fields are turned from their stored key back into a display name.
					string keyName = AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTables.AnnotationTableSpecialFieldText.FromKey((string)item.GetValue(fraD.xraI.qESJ(305250))));
					annotationSelectFieldsList.Add(new jryD.SelectableObject(TngZ(), keyName, selected));
				}
			}
		}
		public void tgpT(List<jryD.SelectableObject> annotationSelectFieldsList, List<jryD.SelectableObject> pageFragmentAnnotationSelectFieldsList)
		{
			// Each list is rebuilt against its matching current field set and its own saved name
			// map.
			egpf(annotationSelectFieldsList, savedAnnotationSelectFields, pFVH().DiagramObjectAnnotationFieldSet.Dn6r(), annotationFieldNames);
			egpf(pageFragmentAnnotationSelectFieldsList, savedPageFragmentAnnotationSelectFields, pFVH().PageFragmentAnnotationFieldSet.Dn6r(), pageFragmentAnnotationFieldNames);
		}
	}
}
