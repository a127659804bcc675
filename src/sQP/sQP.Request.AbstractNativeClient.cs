/*
 * Copies a selection of diagram objects to the clipboard and pastes clipboard content back into
 * the current diagram in several formats. CopySelection builds a standalone copy diagram from the
 * selection, and can also produce annotation copies and a text rendering. CopyToClipboard
 * serializes that diagram into a data object, together with ids, table text and an image. Paste
 * reads every candidate format at once and picks one in a fixed priority. The other Paste* methods
 * each read a single format, and ParseTable and InsertTable are shared by Paste and PasteAsTable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Controls;

namespace sQP
{
	public partial class HQ4 : GridDefinitions.GridDefinition
	{
		internal partial class r8E : HQ4.n84
		{
			/// <summary>
			/// The copy diagram comes from PQD.GQI.COq9 when it yields one; otherwise CopySelection
			/// builds it with annotation copies, locked items, deep copy and text all requested.
			/// The includeAnnotationCopies parameter is used here only for rendering the image. The
			/// method returns true even when writing to the clipboard fails.
			/// </summary>
			internal static bool CopyToClipboard(object client, object diagram, IEnumerable<FRF.sR1> selection,
				bool includeAnnotationCopies, bool simplify = false)
			{
				// Stays null when COq9 supplies the diagram, so the id entry is then stored with a
				// null value.
				Guid[] ids = null;
				string surfaceAsText;
				eIb.YIV copyDiagram = PQD.GQI.COq9(selection, client, out surfaceAsText);
				if (copyDiagram is null)
					copyDiagram = CopySelection(client, diagram, selection, true, out ids, true, true, true,
						out surfaceAsText);
				Stream stream = B7o.O78.jq5V().uF7r();
				Qzj.ezw saveableData = new Qzj.ezw(copyDiagram, null);
				// Sub-package handling is set before Dn7n and Save, so it takes effect for the
				// serialized payload.
				saveableData.znGg(Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllInternally);
				saveableData.Dn7n();
				vlv.Wlh.Save((object) saveableData, (object) stream);
				b5T.p5v dataObject = new b5T.p5v(true);
				// Native payload: Paste, PasteIncludingLocked, PasteAsAnnotation and PasteStyle
				// read this key back as a byte array.
				dataObject.mqu0(x5M.i5s.wqlc, HfI.sf9.W2yA(stream));
				dataObject.mqu0(fraD.xraI.qESJ(207930), ids);
				// The text entry is added only when this check on surfaceAsText passes. Trailing
				// newlines are trimmed, so "a,b\n\n" is stored as "a,b".
				if (hUM.aUs.Y2qf(surfaceAsText))
				{
					MemoryStream memoryStream = new MemoryStream();
					var streamWriter = new StreamWriter(memoryStream);
					// AutoFlush pushes each write into memoryStream immediately; without it the
					// bytes could stay buffered in the writer, which is never flushed or disposed.
					streamWriter.AutoFlush = true;
					streamWriter.Write(surfaceAsText.TrimEnd('\n'));
					dataObject.mqu0(fraD.xraI.qESJ(207980), memoryStream);
					// Simplified text swaps commas for tabs, e.g. "a,b" becomes "a\tb". Paste
					// falls back to this key when the first text key is absent.
					if (simplify)
						dataObject.mqu0(fraD.xraI.qESJ(79806), surfaceAsText.Replace(',', '\t'));
				}

				// The image is added if the first check passes or if the value computed from the
				// copied objects is below 25000000.
				if (l50.i5Q.YqR6(B7o.O78.Information.MFAA()) ||
				    copyDiagram.DiagramObjects.YgnU().gc7Z() < 25000000.0)
				{
					using (BrbP.Jrb4 image = copyDiagram.RgFw(includeAnnotationCopies, eODU()))
					{
						dataObject.mqu0(fraD.xraI.qESJ(66266), image);
					}
				}

				// Any exception from setting the clipboard is caught and shown through fq5Z
				// instead of propagating.
				try
				{
					B7o.O78.jq5V().LFRS().setClipboardContent(dataObject);
				}
				catch
				{
					B7o.O78.fq5Z(DfF.nf1.i2JE(fraD.xraI.qESJ(189700)), null);
				}

				return true;
			}

			/// <summary>
			/// Returns an empty copy diagram, with ids and surfaceAsText left null, when the
			/// selection is empty or filtering leaves no objects.
			/// </summary>
			public static eIb.YIV CopySelection(object client, object diagram, IEnumerable<FRF.sR1> selection,
				bool includeAnnotationCopies, out Guid[] ids, bool includeLocked, bool deepCopy,
				bool includeText, out string surfaceAsText)
			{
				sh filter = new sh();
				filter.selection = selection;
				filter.includeLocked = includeLocked;
				eIb.YIV copyDiagram = new eIb.YIV(((MryA.pryg) diagram).TngZ(), ((iej.eew) client).pFY0());
				copyDiagram.qgSI(((MryA.pryg) diagram).TngZ().PFVq());
				surfaceAsText = null;
				ids = null;
				if (FHt.jHD.IsEmpty(filter.selection))
					return copyDiagram;
				TwoWayCollections.TwoWayDictionary<FRF.sR1, FRF.sR1> copyMap = new TwoWayCollections.TwoWayDictionary<FRF.sR1, FRF.sR1>();
				// Flattened diagram objects are filtered by filter.eys, expanded through layers
				// and gathered into a set, so each object appears once.
				q9n.i9x diagramObjectGroup =
					CRj.LogicExtensions.AsSet(CRj.LogicExtensions.ExpandLayers(
						FHt.jHD.G2Em<FRF.sR1>(
							CRj.LogicExtensions.Flattened(((mRL.NRt) diagram).DiagramObjects, false, true, false, true, false, false, null),
							filter.eys), true));
				if (diagramObjectGroup.IsEmpty())
					return copyDiagram;
				FRF.sR1 topObject = FHt.jHD.Q2eO<FRF.sR1>(FHt.jHD.m214<FRF.sR1>(diagramObjectGroup));
				// When no top object is found, int.MaxValue is passed instead of a value read from
				// an object.
				copyDiagram.ygS2(topObject == null ? int.MaxValue : topObject.wgOr());
				copyDiagram.StyleProps = ((iej.eew) client).Controller.Style.Props;
				Dictionary<FRF.sR1, irxv.srxh> offsets = new Dictionary<FRF.sR1, irxv.srxh>();
				// Offsets are recorded only for items whose containing design differs from the
				// diagram and is a G9z or CIr. Items placed directly in the diagram are not moved
				// after copying.
				foreach (FRF.sR1 item in diagramObjectGroup)
				{
					if (!(item.GetContainingDesign() != diagram))
						continue;
					if (!(item.GetContainingDesign() is EIy.G9z) && !(item.GetContainingDesign() is XIe.CIr))
						continue;
					EIy.G9z nestedEditorDiagram = ((iej.eew) client).Editor.MGta() ? HQ4.OGBZ(item) : null;
					irxv.srxh offset = item.OffsetToEditorDiagram((mRL.NRt) diagram);
					offsets[item] = offset;
					// The editor offset keyed by the item's vngU() adds the item's location to its
					// offset to the nested editor diagram. When there is none, the offset to an
					// owning U9j design is used instead.
					if (nestedEditorDiagram != null)
						copyDiagram.ObjectIdToEditorOffset[item.vngU()] =
							item.LocationInDiagram + item.OffsetToEditorDiagram(nestedEditorDiagram);
					else if (item.GetContainingDesign() is E9l.U9j ownerDiagram)
						copyDiagram.ObjectIdToEditorOffset[item.vngU()] =
							item.LocationInDiagram + item.OffsetToEditorDiagram(ownerDiagram);
				}

				// Copying fills copyMap from originals to copies. The move loop and the annotation
				// tree fragment below both depend on it being filled first.
				var copiedGroup = new q9n.i9x(diagramObjectGroup.Ygng(((MryA.pryg) diagram).TngZ(), copyMap, deepCopy));
				foreach (FRF.sR1 original in offsets.Keys)
				{
					FRF.sR1 copy = copyMap[original];
					// Each copy is moved by the offset recorded for its original.
					copy.MoveAdaptive(offsets[original], FHt.jHD.B2eT<FRF.sR1>(copy), true);
				}

				copyDiagram.AnnTreeFrag = CreateAnnotationTreeFragment(copyMap, diagram);
				copyDiagram.PgFP(copiedGroup);
				if (FHt.jHD.o2eY<DynamicPanel>(diagramObjectGroup, out DynamicPanel dynamicPanel))
					copyDiagram.CopiedSinglePanelId = dynamicPanel.vngU();
				if (includeAnnotationCopies)
				{
					// Every guid from the copied group goes into ids, including those for which
					// UnOh finds no annotation. Only the annotations that are found are copied and
					// saved.
					ArrayList necessaryGuids = copiedGroup.fgnn(true, true);
					List<MzC.xzO> annotationCopies = new List<MzC.xzO>();
					foreach (Guid guid in necessaryGuids)
					{
						MzC.xzO annotation = ((iej.eew) client).bF35().UnOh(guid);
						if (annotation != null)
							annotationCopies.Add((MzC.xzO) annotation.Copy(((MryA.pryg) diagram).TngZ()));
					}

					copyDiagram.LgFp(annotationCopies);
					AddAnnotations(client, annotationCopies);
					ids = (Guid[]) necessaryGuids.ToArray(typeof(Guid));
				}

				if (includeText)
				{
					// Text is produced from the original objects, not the copies.
					List<FRF.sR1> objects = diagramObjectGroup.lgn1();
					surfaceAsText = FHt.jHD.V2e0<FRF.sR1>(objects, si.eyt.eyx);
				}

				return copyDiagram;
			}

			private static void AddAnnotations(object client, object annotations)
			{
				((iej.eew) client).MF3x().SavePackages((ICollection) annotations);
			}

			private static CR0.cRQ CreateAnnotationTreeFragment(IDictionary<FRF.sR1, FRF.sR1> copyMap, object diagram)
			{
				return ((mRL.NRt) diagram).f2z5(copyMap, null);
			}

			/// <summary>
			/// Returns false only when there is no Diagram. Otherwise it returns true, even if no
			/// format matched and nothing was inserted.
			/// </summary>
			public bool Paste(irxv.srxh? location = null)
			{
				if (Diagram == null)
					return false;
				b5T.p5v dataObject = B7o.O78.jq5V().LFRS().getClipboardContent();
				byte[] copyData = dataObject.OquX(x5M.i5s.wqlc) as byte[];
				// The single fetched object is cast three ways, so at most one of bitmap, body and
				// list is non-null.
				object obj = dataObject.Aquv(typeof(BrbP.Jrb4));
				BrbP.Jrb4 bitmap = obj as BrbP.Jrb4;
				string body = obj as string;
				List<string> list = obj as List<string>;
				string text = dataObject.OquX(fraD.xraI.qESJ(113854)) as string;
				if (text == null)
					text = dataObject.OquX(fraD.xraI.qESJ(79806)) as string;
				P5x.t5b svgData = arNh.erNk.andV(dataObject, Diagram.TngZ());
				MemoryStream memoryStream = dataObject.OquX(fraD.xraI.qESJ(207980)) as MemoryStream;
				string tableText = memoryStream != null ? new StreamReader(memoryStream).ReadToEnd() : null;
				string html = dataObject.OquX(fraD.xraI.qESJ(207990)) as string;
				string json = dataObject.OquX(fraD.xraI.qESJ(72588)) as string;
				string jsonPrefix = fraD.xraI.qESJ(208010);
				byte[] styleData = dataObject.OquX(fraD.xraI.qESJ(83492)) as byte[];
				// Native copy data takes priority over every other format, and the ids come from
				// the same key CopyToClipboard writes.
				if (copyData != null)
				{
					var ids = dataObject.OquX(fraD.xraI.qESJ(207930)) as Guid[];
					kODy(copyData, ids, true, false, location);
				}
				else
				{
					// When the data object fails vqln, carries no style data and a DynamicPanel is
					// selected, the editor first switches to that panel's current diagram.
					if (!E5P.m54.vqln(dataObject) && styleData == null &&
					    FHt.jHD.o2eY<DynamicPanel>(Selection, out DynamicPanel dynamicPanel))
						Editor.jGXQ(dynamicPanel.CurrentPanelDiagram, null);
					if (tableText != null)
					{
						// Plain text, if present, is parsed with the separator; otherwise the
						// stored table text is parsed without it. Only a result larger than 1x1 is
						// treated as a table, e.g. a single cell falls through to the later
						// formats.
						dRx.jRV<string> table = ParseTable(text ?? tableText, text != null);
						if (table.Rows > 1 || table.Columns > 1)
						{
							// When a bitmap is also present, the table is inserted only if Pq5o
							// returns true; otherwise the bitmap is inserted.
							if (bitmap == null || B7o.O78.Pq5o(DfF.nf1.i2JE(fraD.xraI.qESJ(208028)),
								    DfF.nf1.i2JE(fraD.xraI.qESJ(208232))))
								InsertTable(table);
							else
							{
								using (bitmap)
									jODu(bitmap, location, 1d);
							}

							return true;
						}
					}

					if (svgData != null)
						BOD3(null, svgData, location);
					else if (!string.IsNullOrEmpty(json) || (!string.IsNullOrEmpty(text) && text.StartsWith(jsonPrefix)))
					{
						// The JSON key wins over prefixed text. Text consisting only of the prefix
						// leaves an empty string, and nothing is pasted.
						var jsonText = json ?? text.Substring(jsonPrefix.Length);
						if (!string.IsNullOrEmpty(jsonText))
							PasteJson(jsonText, location);
					}
					else if (html == null || !BOD9(html, location))
					{
						if (body != null)
							VODR(FHt.jHD.B2eT<string>(body), location, false);
						else if (list != null)
							VODR(list, location, false);
						else if (bitmap != null)
						{
							using (bitmap)
								jODu(bitmap, location, 1d);
						}
						else if (text != null)
						{
							// Text that BOD9 rejects becomes a table if the first selected item is
							// a TableCell and the text contains the marker string. Otherwise it
							// goes to BOD3.
							if (!BOD9(text, location))
							{
								if (Selection.Count > 0 && Selection[0] is TableCell &&
								    text.Contains(fraD.xraI.qESJ(208264)))
									InsertTable(ParseTable(text, true));
								else
									BOD3(text, null, location);
							}
						}
						else if (styleData != null)
							ApplyStyleData(styleData);
						else if (Selection.Count == 1)
						{
							// Last resort: with exactly one selected item, its edit path is opened
							// when one exists.
							CL3.EditBase path = Selection[0].OFi7().Ige0(Client.MF3x(), null, Gei.deX.FIg(), false, false,
								null, null);
							if (path != null)
								Editor.SGpA(path, false);
						}
					}
				}

				return true;
			}

			public void ApplyStyleData(byte[] data)
			{
				MemoryStream stream = new MemoryStream(data, false);
				// The style is loaded from the byte array, and the edit record is created from the
				// current selection before any item is changed.
				Err8.rrra style = (Err8.rrra) Editor.Client.MF3x().LoadDocument(stream, Diagram.TngZ(), true, Client.HF3S());
				tAp.uAM.tjb6(style);
				uc7.mc5 styleEdit = new uc7.mc5(Selection, false, null);
				foreach (FRF.sR1 item in Selection)
				{
					List<qreK.PropertyValue> props = style.GetEdit<Err8.rrra>((errR.jrri<Err8.rrra>) item.GetStyleChain());
					// Each item's style is set only when F2en accepts the property list computed
					// against that item's own style chain.
					if (FHt.jHD.F2en<qreK.PropertyValue>(props))
						item.SetStyle(props, false);
				}

				((UrkL.Frkt) Client.KF3R().TriggerIxStyleEdit.Info).wcor(styleEdit, true);
			}

			public void PasteJson(string json, irxv.srxh? location)
			{
				// JSON objects are built in a temporary diagram first, so their images can be
				// reviewed before anything is pasted.
				eIb.YIV pasteDiagram = new eIb.YIV(Diagram.TngZ(), Client.pFY0());
				Quaratia.Axvg.Exports.AddObjectsFromJson(json, pasteDiagram.Diagram, Diagram.TngZ().HF3S());
				Dictionary<FRF.sR1, Yl3.ImageAsset> mapIdToImages = uBJ.YBo.OO4h(pasteDiagram.Diagram);
				Dictionary<FRF.sR1, Yl3.ImageAsset> mapIdToImages2 = null;
				if (mapIdToImages.Count > 0)
				{
					rvo.Xv8 modifyImagesDialog = new rvo.Xv8(Client);
					modifyImagesDialog.X7kz(mapIdToImages);
					modifyImagesDialog.J7Nn();
					if (modifyImagesDialog.N7AO() != null)
						dC8.FCa.lqzn(modifyImagesDialog.N7AO().Item1, modifyImagesDialog.N7AO().Item2,
							modifyImagesDialog.N7AO().Item3, false);
					mapIdToImages2 = modifyImagesDialog.v7Aj();
				}

				// Returned images are applied as the back image of vector shapes and as the Image
				// of image boxes. Other object kinds are left unchanged.
				if (FHt.jHD.L2ec<KeyValuePair<FRF.sR1, Yl3.ImageAsset>>(mapIdToImages2))
				{
					foreach (KeyValuePair<FRF.sR1, Yl3.ImageAsset> keyValuePair in mapIdToImages2)
					{
						if (keyValuePair.Key is VectorShape vectorShape)
						{
							vectorShape.GetStyleChain().BackImage = keyValuePair.Value;
							continue;
						}

						if (keyValuePair.Key is ImageBox imageBox)
							imageBox.Image = keyValuePair.Value;
					}
				}

				DrxM.prxs size = pasteDiagram.Diagram.Bounds;
				// The result is an offset for UODJ. For example, bounds at (10,20) and a requested
				// location of (100,100) give (90,80). Without a location, the bounds are centered
				// in SODL() and ccr0 is applied before subtracting.
				if (location.HasValue)
					location = location.Value - size.Location;
				else
				{
					DrxM.prxs centered = lrVk.hrVA.Center(size, SODL());
					irxv.srxh value = centered.Location;
					location = value.ccr0(irxv.srxh.BcjK) - size.Location;
				}

				UODJ(pasteDiagram, false, location.Value, true, false);
			}

			public void PasteAsTable()
			{
				b5T.p5v dataObject = B7o.O78.jq5V().LFRS().getClipboardContent();
				string text = dataObject.OquX(fraD.xraI.qESJ(113854)) as string;
				if (text == null)
					text = dataObject.OquX(fraD.xraI.qESJ(79806)) as string;
				if (!string.IsNullOrEmpty(text))
					InsertTable(ParseTable(text, true));
			}

			public void PasteAsPlainText(irxv.srxh? location)
			{
				// Any active text editor is handled through FORJ(false) before the clipboard is
				// read.
				M0m.A0p textEditor = Editor.dGCA() as M0m.A0p;
				if (textEditor != null)
					textEditor.FORJ(false);
				b5T.p5v dataObject = B7o.O78.jq5V().LFRS().getClipboardContent();
				string text = dataObject.OquX(fraD.xraI.qESJ(113854)) as string;
				if (text == null)
					text = dataObject.OquX(fraD.xraI.qESJ(79806)) as string;
				P5x.t5b svgData = arNh.erNk.andV(dataObject, Diagram.TngZ());
				// Text carried by SVG data is used in preference to plain text.
				if (svgData != null)
				{
					BOD3(svgData.Text, null, location);
					return;
				}

				if (text != null)
					BOD3(text, null, location);
			}

			public void PasteAsImage(irxv.srxh? location)
			{
				BrbP.Jrb4 image = B7o.O78.jq5V().LFRS().getClipboardContent().Aquv(typeof(BrbP.Jrb4)) as BrbP.Jrb4;
				if (image != null)
				{
					// Same as the bitmap branch in Paste, except that eODU() is passed instead of
					// 1.
					using (image)
						jODu(image, location, eODU());
				}
			}

			public void PasteIncludingLocked(irxv.srxh? location)
			{
				b5T.p5v dataObject = B7o.O78.jq5V().LFRS().getClipboardContent();
				byte[] copyData = dataObject.OquX(x5M.i5s.wqlc) as byte[];
				if (copyData != null)
				{
					Guid[] ids = dataObject.OquX(fraD.xraI.qESJ(207930)) as Guid[];
					// Matches the native branch of Paste, with true as the fourth argument of
					// kODy.
					kODy(copyData, ids, true, true, location);
				}
			}

			public void PasteAsAnnotation()
			{
				byte[] copyData = B7o.O78.jq5V().LFRS().getClipboardContent().OquX(x5M.i5s.wqlc) as byte[];
				if (copyData == null)
					return;
				MemoryStream stream = new MemoryStream(copyData, false);
				eIb.YIV pasteDiagram = (eIb.YIV) Client.MF3x().LoadDocument(stream, Diagram.TngZ(), true, Client.HF3S());
				List<FRF.sR1> targets = FHt.jHD.c2ed<FRF.sR1>(FHt.jHD.G2Em<FRF.sR1>(Selection, si.eyt.eyy));
				// Nothing happens unless some selected items pass the eyy filter and the
				// annotation fragment passes J2bp.
				if (FHt.jHD.F2en<FRF.sR1>(targets) && pasteDiagram.AnnTreeFrag.J2bp())
					Editor.SGpA(TLQ.aLm.og84(Editor.Diagram, pasteDiagram.AnnTreeFrag, targets), true);
			}

			public void PasteStyle()
			{
				byte[] copyData = B7o.O78.jq5V().LFRS().getClipboardContent().OquX(x5M.i5s.wqlc) as byte[];
				if (copyData == null)
					return;
				eIb.YIV pasteDiagram = (eIb.YIV) Client.MF3x().LoadDocument(new MemoryStream(copyData, false), Diagram.TngZ(),
					false, Client.HF3S());
				if (pasteDiagram.StyleProps == null)
					return;
				Err8.rrra style = Client.MF3x().DocumentSettings.FormatPainterStyle;
				// Each copied property value is merged into the shared format painter style.
				foreach (qreK.PropertyValue prop in pasteDiagram.StyleProps)
					style.Onnl(prop, true, null);
				ClearNonPastableProps(style);
				// Assigning Typeface can change the Overridden flags, so the first two flags are
				// saved here and restored after the assignment. NncM and hncH take the second
				// flag's value.
				bool firstOverridden = style.znc3().Overridden;
				bool secondOverridden = style.kncW().Overridden;
				style.Typeface = style.TypefaceForRender;
				style.znc3().Overridden = firstOverridden;
				style.kncW().Overridden = secondOverridden;
				style.NncM().Overridden = secondOverridden;
				style.hncH().Overridden = secondOverridden;
				Err8.rrra fontStyle = Err8.rrra.Create(style.YnnL(), fraD.xraI.qESJ(15894), null, Capabilities.All);
				// When the typeface check passes, Bold and Italic are set to IGNORE before the
				// props are handed to the controller.
				if (fontStyle.Typeface.xnPG(false))
				{
					fontStyle.Bold = BoolOverride.IGNORE;
					fontStyle.Italic = BoolOverride.IGNORE;
				}

				Client.Controller.ccmh(fontStyle.Props);
			}

			private static void ClearNonPastableProps(object style)
			{
				foreach (qreK.PropertyValue prop in ((Vrr4.GroupElement) style).Props)
				{
					// Properties named in YODZ lose their Overridden flag, so they are excluded
					// from what the painter applies.
					if (FHt.jHD.D21i<PName>(YODZ, prop.Name))
						prop.Overridden = false;
				}
			}

			private static dRx.jRV<string> ParseTable(object text, bool useSeparator = true)
			{
				// Without a separator the regex is null, and q2Xu receives null.
				Regex separator = useSeparator ? new Regex(fraD.xraI.qESJ(208270)) : null;
				dRx.jRV<string> table = hRA.CRg.q2Xu(text, separator, null);
				// Text ending in a newline typically yields an all-empty final row, which is
				// dropped here.
				RemoveEmptyLastRow(table);
				return table;
			}

			private static void RemoveEmptyLastRow(dRx.jRV<string> table)
			{
				if (FHt.jHD.All<string>(table.X2XO(table.Rows - 1), string.IsNullOrEmpty))
					table.L2Xg(table.Rows - 1);
			}

			private void InsertTable(dRx.jRV<string> data)
			{
				// Nothing is inserted if either dimension is zero.
				if (data.Rows > 0 && data.Columns > 0)
				{
					Table table = new Table(Diagram.TngZ());
					// The table is sized 100 by 20 with fgju before the row and column counts are
					// set and InitializeTable runs.
					table.fgju(new xrnm.wrnp(100d, 20d), true, true);
					table.Rows = data.Rows;
					table.Columns = data.Columns;
					table.InitializeTable();
					for (int row = 0; row < data.Rows; row++)
					{
						for (int column = 0; column < data.Columns; column++)
							table.GetCell(row, column).Text = data[row, column];
					}

					// The table is centered in SODL() before its rows are auto-resized.
					DrxM.prxs centered = lrVk.hrVA.Center(table.Size, SODL());
					table.lgjI(centered.Location, true, true);
					table.AutoResizeRows();
					// If the CGbp() editor accepts the table as a paste, it is not added again
					// through fGvm and PGv3.
					if (Editor.CGbp().Paste(FHt.jHD.B2eT<FRF.sR1>(table)))
						return;
					Editor.fGvm(table);
					Editor.PGv3(table, false, true);
				}
			}
		}
	}
}
