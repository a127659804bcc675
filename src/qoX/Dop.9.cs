/*
 * Compares and merges the style sheets, page style sheets, annotation field sets and global
 * variables of project documents. One group of methods diffs a source against an original with
 * IsModified, records a flag on the ChangeSet, and copies Xmsh clones owned by the target into it
 * when something differs. A second group does three-way merges: changes made in an incoming
 * document relative to the original are folded into the current one through lvWF. The merge
 * lookups are keyed by Guid, or by string for global variables. A task continuation and two small
 * helpers sit alongside.
 */
namespace qoX
{
	public partial class Dop : pxsa.ixsu, System.IDisposable
	{
		public partial class Y9a
		{
			/// <summary>
			/// Records on changeSet whether the style and page-style lists of source differ from
			/// original, and writes cloned copies of the source styles into target when they do.
			/// </summary>
			private void evW7(OBr.ChangeSet changeSet, wxsG.ixs8 source, wxsG.ixs8 original, wxsG.ixs8 target)
			{
				// The Select delegates below are bound to this context object, which carries
				// target, so the projections can work against the target document.
				Dop.Y9a.aph context = new Dop.Y9a.aph();
				context.dDocTemp = target;

				// StyleChanged starts from the AllStyles comparison only. The unregistered-style
				// check below can raise it to true but never lowers it.
				changeSet.StyleChanged = this.IsModified<HxxX.lxxp>(Wgh.zgc.ITqD<HxxX.lxxp>(source.StyleSheet.AllStyles), Wgh.zgc.ITqD<HxxX.lxxp>(original.StyleSheet.AllStyles), new bgW.igS<HxxX.lxxp, HxxX.lxxp, bool>(HxxX.lxxp.ImB9));
				if (changeSet.StyleChanged)
				{
					// Xmsh is given target as the owner, so the cloned default style belongs to
					// the target document rather than to source.
					context.dDocTemp.StyleSheet.DefaultStyle = (HxxX.lxxp)source.StyleSheet.DefaultStyle.Xmsh(context.dDocTemp, false);
					context.dDocTemp.StyleSheet.Styles = Wgh.zgc.ITqD<HxxX.lxxp>(Wgh.zgc.Select<HxxX.lxxp, HxxX.lxxp>(source.StyleSheet.Styles, new YgM.igb<HxxX.lxxp, HxxX.lxxp>(context.jev)));
				}

				// Unregistered styles are compared and replaced separately, so a change only there
				// still replaces them and marks styles as changed.
				if (this.IsModified<HxxX.lxxp>(Wgh.zgc.ITqD<HxxX.lxxp>(source.StyleSheet.UnregistedStyles), Wgh.zgc.ITqD<HxxX.lxxp>(original.StyleSheet.UnregistedStyles), new bgW.igS<HxxX.lxxp, HxxX.lxxp, bool>(HxxX.lxxp.ImB9)))
				{
					context.dDocTemp.StyleSheet.UnregistedStyles = Wgh.zgc.ITqD<HxxX.lxxp>(Wgh.zgc.Select<HxxX.lxxp, HxxX.lxxp>(source.StyleSheet.UnregistedStyles, new YgM.igb<HxxX.lxxp, HxxX.lxxp>(context.jew)));
					changeSet.StyleChanged = true;
				}

				// Assigned from source unconditionally, whether or not any style list differed.
				context.dDocTemp.StyleSheet.DuplicateStyleIds = source.StyleSheet.DuplicateStyleIds;

				// Same pattern for page styles, except that the flag is written through k0F5 and
				// read back through N0Ff.
				changeSet.k0F5(this.IsModified<Rxx1.cxx5>(Wgh.zgc.ITqD<Rxx1.cxx5>(source.PageStyleSheet.AllStyles), Wgh.zgc.ITqD<Rxx1.cxx5>(original.PageStyleSheet.AllStyles), new bgW.igS<Rxx1.cxx5, Rxx1.cxx5, bool>(Rxx1.cxx5.Lm49)));
				if (changeSet.N0Ff())
				{
					context.dDocTemp.PageStyleSheet.DefaultStyle = (Rxx1.cxx5)source.PageStyleSheet.DefaultStyle.Xmsh(context.dDocTemp, false);
					context.dDocTemp.PageStyleSheet.Styles = Wgh.zgc.ITqD<Rxx1.cxx5>(Wgh.zgc.Select<Rxx1.cxx5, Rxx1.cxx5>(source.PageStyleSheet.Styles, new YgM.igb<Rxx1.cxx5, Rxx1.cxx5>(context.jex)));
				}

				if (this.IsModified<Rxx1.cxx5>(Wgh.zgc.ITqD<Rxx1.cxx5>(source.PageStyleSheet.UnregistedStyles), Wgh.zgc.ITqD<Rxx1.cxx5>(original.PageStyleSheet.UnregistedStyles), new bgW.igS<Rxx1.cxx5, Rxx1.cxx5, bool>(Rxx1.cxx5.Lm49)))
				{
					context.dDocTemp.PageStyleSheet.UnregistedStyles = Wgh.zgc.ITqD<Rxx1.cxx5>(Wgh.zgc.Select<Rxx1.cxx5, Rxx1.cxx5>(source.PageStyleSheet.UnregistedStyles, new YgM.igb<Rxx1.cxx5, Rxx1.cxx5>(context.jez)));
					changeSet.k0F5(true);
				}

				context.dDocTemp.PageStyleSheet.DuplicateStyleIds = source.PageStyleSheet.DuplicateStyleIds;

				// Gm0m runs on all three documents only after every list has been replaced.
				source.Gm0m();
				original.Gm0m();
				context.dDocTemp.Gm0m();
			}

			/// <summary>
			/// Three-way merges the style sheets and page style sheets of incoming into current,
			/// using original as the common base.
			/// </summary>
			private void OvWo(VJc.ProjectDocument incoming, VJc.ProjectDocument current, VJc.ProjectDocument original)
			{
				// The default style is replaced only when incoming changed it relative to
				// original, so an edit made only in current survives.
				if (!HxxX.lxxp.ImB9(incoming.StyleSheet.DefaultStyle, original.StyleSheet.DefaultStyle))
				{
					current.StyleSheet.DefaultStyle = (HxxX.lxxp)incoming.StyleSheet.DefaultStyle.Xmsh(current, false);
				}

				// The Guid key selectors are created once and cached in aon's static fields
				// through ??=.
				current.StyleSheet.Styles = this.lvWF<HxxX.lxxp, System.Guid>(incoming.StyleSheet.Styles, current.StyleSheet.Styles, original.StyleSheet.Styles, current, aon.jao ?? (aon.jao = new YgM.igb<HxxX.lxxp, System.Guid>(aon.izg.jcc)), new bgW.igS<HxxX.lxxp, HxxX.lxxp, bool>(HxxX.lxxp.ImB9));
				current.StyleSheet.UnregistedStyles = this.lvWF<HxxX.lxxp, System.Guid>(incoming.StyleSheet.UnregistedStyles, current.StyleSheet.UnregistedStyles, original.StyleSheet.UnregistedStyles, current, aon.jap ?? (aon.jap = new YgM.igb<HxxX.lxxp, System.Guid>(aon.izg.jcd)), new bgW.igS<HxxX.lxxp, HxxX.lxxp, bool>(HxxX.lxxp.ImB9));
				// Iterates over a copied list so entries can be removed from UnregistedStyles during the loop.
				// An entry is dropped when its Id also appears in AllStyles, so the same style is not
				// kept in both places.
				foreach (HxxX.lxxp style in Wgh.zgc.ITqD<HxxX.lxxp>(current.StyleSheet.UnregistedStyles))
				{
					foreach (HxxX.lxxp existing in current.StyleSheet.AllStyles)
					{
						if (existing.Id == style.Id)
						{
							current.StyleSheet.UnregistedStyles.Remove(style);
						}
					}
				}

				// Incoming entries overwrite current entries with the same key. Keys that exist
				// only in current are kept.
				foreach (System.Collections.Generic.KeyValuePair<System.Guid, System.Guid> pair in incoming.StyleSheet.DuplicateStyleIds)
				{
					current.StyleSheet.DuplicateStyleIds[pair.Key] = pair.Value;
				}

				if (!Rxx1.cxx5.Lm49(incoming.PageStyleSheet.DefaultStyle, original.PageStyleSheet.DefaultStyle))
				{
					current.PageStyleSheet.DefaultStyle = (Rxx1.cxx5)incoming.PageStyleSheet.DefaultStyle.Xmsh(current, false);
				}

				current.PageStyleSheet.Styles = this.lvWF<Rxx1.cxx5, System.Guid>(incoming.PageStyleSheet.Styles, current.PageStyleSheet.Styles, original.PageStyleSheet.Styles, current, aon.jaq ?? (aon.jaq = new YgM.igb<Rxx1.cxx5, System.Guid>(aon.izg.jce)), new bgW.igS<Rxx1.cxx5, Rxx1.cxx5, bool>(Rxx1.cxx5.Lm49));
				current.PageStyleSheet.UnregistedStyles = this.lvWF<Rxx1.cxx5, System.Guid>(incoming.PageStyleSheet.UnregistedStyles, current.PageStyleSheet.UnregistedStyles, original.PageStyleSheet.UnregistedStyles, current, aon.jas ?? (aon.jas = new YgM.igb<Rxx1.cxx5, System.Guid>(aon.izg.jcf)), new bgW.igS<Rxx1.cxx5, Rxx1.cxx5, bool>(Rxx1.cxx5.Lm49));
				foreach (Rxx1.cxx5 style in Wgh.zgc.ITqD<Rxx1.cxx5>(current.PageStyleSheet.UnregistedStyles))
				{
					foreach (Rxx1.cxx5 existing in current.PageStyleSheet.AllStyles)
					{
						if (existing.Id == style.Id)
						{
							current.PageStyleSheet.UnregistedStyles.Remove(style);
						}
					}
				}

				foreach (System.Collections.Generic.KeyValuePair<System.Guid, System.Guid> pair in incoming.PageStyleSheet.DuplicateStyleIds)
				{
					current.PageStyleSheet.DuplicateStyleIds[pair.Key] = pair.Value;
				}

				// Gm0m runs after both sheets have been merged.
				incoming.Gm0m();
				current.Gm0m();
				original.Gm0m();
			}

			/// <summary>
			/// Sets the two annotation-field-set flags on changeSet and copies a clone of each
			/// changed set from source into target.
			/// </summary>
			private void CvW8(OBr.ChangeSet changeSet, wxsG.ixs8 source, wxsG.ixs8 original, wxsG.ixs8 target)
			{
				// The flag is true if either the ImI7 list or the jmIH().Ymlb() list differs.
				// Because || short-circuits, the second comparison is skipped when the first
				// already differs.
				changeSet.W0FN(this.IsModified<nxH2.NameManager>(source.DiagramObjectAnnotationFieldSet.ImI7(), original.DiagramObjectAnnotationFieldSet.ImI7(), new bgW.igS<nxH2.NameManager, nxH2.NameManager, bool>(wxHE.VxHh.QmI1))
					|| this.IsModified<MxHm.ItemType>(source.DiagramObjectAnnotationFieldSet.jmIH().Ymlb(), original.DiagramObjectAnnotationFieldSet.jmIH().Ymlb(), new bgW.igS<MxHm.ItemType, MxHm.ItemType, bool>(wxHE.VxHh.fmIK)));
				if (changeSet.q0Fc())
				{
					// The whole field set is cloned with target as owner, not just the lists that
					// differed.
					target.DiagramObjectAnnotationFieldSet = (wxHE.VxHh)source.DiagramObjectAnnotationFieldSet.Xmsh(target, false);
				}

				changeSet.n0FU(this.IsModified<nxH2.NameManager>(source.PageFragmentAnnotationFieldSet.ImI7(), original.PageFragmentAnnotationFieldSet.ImI7(), new bgW.igS<nxH2.NameManager, nxH2.NameManager, bool>(wxHE.VxHh.QmI1))
					|| this.IsModified<MxHm.ItemType>(source.PageFragmentAnnotationFieldSet.jmIH().Ymlb(), original.PageFragmentAnnotationFieldSet.jmIH().Ymlb(), new bgW.igS<MxHm.ItemType, MxHm.ItemType, bool>(wxHE.VxHh.fmIK)));
				if (changeSet.L0Fn())
				{
					target.PageFragmentAnnotationFieldSet = (wxHE.VxHh)source.PageFragmentAnnotationFieldSet.Xmsh(target, false);
				}
			}

			/// <summary>
			/// Three-way merges the item lists of both annotation field sets, and the ImI7 entries
			/// of the diagram-object set, into current.
			/// </summary>
			private void svWd(VJc.ProjectDocument incoming, VJc.ProjectDocument current, VJc.ProjectDocument original)
			{
				// The filter predicates jfa, jfb and jfc are methods on this context and share its
				// hash set.
				Dop.Y9a.api context = new Dop.Y9a.api();

				System.Collections.Generic.List<MxHm.ItemType> fields = this.lvWF<MxHm.ItemType, System.Guid>(incoming.PageFragmentAnnotationFieldSet.jmIH().Ymlb(), current.PageFragmentAnnotationFieldSet.jmIH().Ymlb(), original.PageFragmentAnnotationFieldSet.jmIH().Ymlb(), current, aon.jat ?? (aon.jat = new YgM.igb<MxHm.ItemType, System.Guid>(aon.izg.jcg)), new bgW.igS<MxHm.ItemType, MxHm.ItemType, bool>(wxHE.VxHh.fmIK));
				// A single set is created here and cleared before each later filtering, so every
				// list is filtered starting from an empty set.
				context.hash = new System.Collections.Generic.HashSet<System.String>();
				// The page-fragment list is merged and filtered first, then handed to rmlD as a
				// new List.
				current.PageFragmentAnnotationFieldSet.jmIH().rmlD(new System.Collections.Generic.List<MxHm.ItemType>(Wgh.zgc.bTuF<MxHm.ItemType>(fields, new YgM.igb<MxHm.ItemType, bool>(context.jfa))));

				fields = this.lvWF<MxHm.ItemType, System.Guid>(incoming.DiagramObjectAnnotationFieldSet.jmIH().Ymlb(), current.DiagramObjectAnnotationFieldSet.jmIH().Ymlb(), original.DiagramObjectAnnotationFieldSet.jmIH().Ymlb(), current, aon.jau ?? (aon.jau = new YgM.igb<MxHm.ItemType, System.Guid>(aon.izg.jch)), new bgW.igS<MxHm.ItemType, MxHm.ItemType, bool>(wxHE.VxHh.fmIK));
				context.hash.Clear();
				current.DiagramObjectAnnotationFieldSet.jmIH().rmlD(new System.Collections.Generic.List<MxHm.ItemType>(Wgh.zgc.bTuF<MxHm.ItemType>(fields, new YgM.igb<MxHm.ItemType, bool>(context.jfb))));

				// Entries use QmI1 as their equality test, unlike the item lists above, which use
				// fmIK.
				System.Collections.Generic.List<nxH2.NameManager> entries = this.lvWF<nxH2.NameManager, System.Guid>(incoming.DiagramObjectAnnotationFieldSet.ImI7(), current.DiagramObjectAnnotationFieldSet.ImI7(), original.DiagramObjectAnnotationFieldSet.ImI7(), current, aon.jav ?? (aon.jav = new YgM.igb<nxH2.NameManager, System.Guid>(aon.izg.jcj)), new bgW.igS<nxH2.NameManager, nxH2.NameManager, bool>(wxHE.VxHh.QmI1));
				context.hash.Clear();
				current.DiagramObjectAnnotationFieldSet.ymIo(Wgh.zgc.ITqD<nxH2.NameManager>(Wgh.zgc.bTuF<nxH2.NameManager>(entries, new YgM.igb<nxH2.NameManager, bool>(context.jfc))));
			}

			/// <summary>
			/// Three-way merges the global variables of incoming into current, keyed by string, and
			/// stores the result through jsj7.
			/// </summary>
			private void SvW9(VJc.ProjectDocument incoming, VJc.ProjectDocument current, VJc.ProjectDocument original)
			{
				current.GlobalVariableSet.jsj7(this.lvWF<XmI.zm1, System.String>(Wgh.zgc.ITqD<XmI.zm1>(incoming.GlobalVariableSet.YsjD()), Wgh.zgc.ITqD<XmI.zm1>(current.GlobalVariableSet.YsjD()), Wgh.zgc.ITqD<XmI.zm1>(original.GlobalVariableSet.YsjD()), current, aon.jaw ?? (aon.jaw = new YgM.igb<XmI.zm1, System.String>(aon.izg.jck)), new bgW.igS<XmI.zm1, XmI.zm1, bool>(dml.smr.lsj3)));
			}

			/// <summary>
			/// Sets the global-variable flag on changeSet and, when it is set, replaces target's
			/// variables with source's variables mapped through context.jfd.
			/// </summary>
			private void OvWH(OBr.ChangeSet changeSet, wxsG.ixs8 source, wxsG.ixs8 original, wxsG.ixs8 target)
			{
				Dop.Y9a.apk context = new Dop.Y9a.apk();
				context.dDocTemp = target;

				changeSet.H0F9(this.IsModified<XmI.zm1>(Wgh.zgc.ITqD<XmI.zm1>(source.GlobalVariableSet.YsjD()), Wgh.zgc.ITqD<XmI.zm1>(original.GlobalVariableSet.YsjD()), new bgW.igS<XmI.zm1, XmI.zm1, bool>(dml.smr.lsj3)));
				if (changeSet.A0Fd())
				{
					context.dDocTemp.GlobalVariableSet.jsj7(Wgh.zgc.Select<XmI.zm1, XmI.zm1>(source.GlobalVariableSet.YsjD(), new YgM.igb<XmI.zm1, XmI.zm1>(context.jfd)));
				}
			}

			/// <summary>
			/// Compares two lists position by position. Lists of equal length holding the same
			/// items in a different order count as modified. For example, [a, b] against [b, a]
			/// returns true when isSame(a, b) is false. Two empty lists return false.
			/// </summary>
			private bool IsModified<T>(System.Collections.Generic.List<T> list1, System.Collections.Generic.List<T> list2, bgW.igS<T, T, bool> isSame)
			{
				// A length difference alone is enough, so isSame is never called in that case.
				if (list1.Count != list2.Count)
				{
					return true;
				}

				int i = 0;
				for (; i < list1.Count; ++i)
				{
					if (!isSame.Invoke(list1[i], list2[i]))
					{
						return true;
					}
				}

				return false;
			}

			/// <summary>
			/// Three-way list merge. Each incoming item is paired with an int position, more pairs
			/// are built from the key lists, and the pairs are ordered by position and projected
			/// back to items. Items that changed in incoming or are new there are cloned into
			/// owner. Items that are unchanged keep current's instance.
			/// </summary>
			private System.Collections.Generic.List<TItem> lvWF<TItem, TKey>(System.Collections.Generic.List<TItem> incoming, System.Collections.Generic.List<TItem> current, System.Collections.Generic.List<TItem> original, gzw.qzn owner, YgM.igb<TItem, TKey> selector, bgW.igS<TItem, TItem, bool> isSame) where TItem : pxsC.gxsT
			{
				Dop.Y9a.apl<TItem, TKey> state = new Dop.Y9a.apl<TItem, TKey>();
				state.myList = current;
				state.oldList = original;
				state.selector = selector;
				state.isSame = isSame;
				state.myIds = Wgh.zgc.ITqD<TKey>(Wgh.zgc.Select<TItem, TKey>(state.myList, state.selector));
				System.Collections.Generic.List<TKey> incomingIds = Wgh.zgc.ITqD<TKey>(Wgh.zgc.Select<TItem, TKey>(incoming, state.selector));
				System.Collections.Generic.List<TKey> originalIds = Wgh.zgc.ITqD<TKey>(Wgh.zgc.Select<TItem, TKey>(state.oldList, state.selector));
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, TItem>> merged = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, TItem>>();
				// Example: incoming [A,B,C], original [A,C], current [C,A]. A has index 0 equal to
				// its originalIndex, so its position is currentIndex 1. B is absent from original,
				// so its position is 1. C has originalIndex 1, not 2, so its position is 2.
				for (int index = 0; index < Wgh.zgc.Count<TKey>(incomingIds); ++index)
				{
					TKey id = incomingIds[index];
					int originalIndex = originalIds.IndexOf(id);
					int currentIndex = state.myIds.IndexOf(id);
					// An item at the same index as in original takes its position from current.
					// Otherwise its incoming index is used. If it is at the same index but missing
					// from current, the position is -1.
					int position = index != originalIndex ? index : currentIndex;
					TItem item = Wgh.zgc.uT4I<TItem>(incoming, index);
					// The item existed in the base, so what to keep depends on whether incoming
					// changed it.
					if (originalIndex > -1)
					{
						TItem originalItem = Wgh.zgc.uT4I<TItem>(state.oldList, originalIndex);
						if (!state.isSame.Invoke(originalItem, item))
						{
							// Changed in incoming: the incoming version wins and is cloned into
							// owner.
							merged.Add(new System.Collections.Generic.KeyValuePair<int, TItem>(position, (TItem)item.Xmsh(owner, false)));
						}
						else if (currentIndex > -1)
						{
							// Unchanged in incoming and still present in current: current's
							// instance is kept. If it was removed from current, nothing is added,
							// so the removal holds.
							TItem currentItem = Wgh.zgc.uT4I<TItem>(state.myList, currentIndex);
							merged.Add(new System.Collections.Generic.KeyValuePair<int, TItem>(position, currentItem));
						}
					}
					else
					{
						// Absent from original means it was added in incoming, so it is cloned in.
						merged.Add(new System.Collections.Generic.KeyValuePair<int, TItem>(position, (TItem)item.Xmsh(owner, false)));
					}
				}

				// Further pairs come from the current and incoming key lists combined by OTqZ.
				// They are mapped and filtered by state's jfe to jfh helpers before being
				// appended.
				System.Collections.Generic.IEnumerable<int> addedPositions = Wgh.zgc.Select<TKey, int>(Wgh.zgc.OTqZ<TKey>(state.myIds, incomingIds), new YgM.igb<TKey, int>(state.jfe));
				System.Collections.Generic.IEnumerable<ahh<ahg<int, TItem>, TItem>> additions = Wgh.zgc.bTuF<ahh<ahg<int, TItem>, TItem>>(Wgh.zgc.Select<ahg<int, TItem>, ahh<ahg<int, TItem>, TItem>>(Wgh.zgc.Select<int, ahg<int, TItem>>(addedPositions, new YgM.igb<int, ahg<int, TItem>>(state.jff)), new YgM.igb<ahg<int, TItem>, ahh<ahg<int, TItem>, TItem>>(state.jfg)), new YgM.igb<ahh<ahg<int, TItem>, TItem>, bool>(state.jfh));
				// The three projection delegates are cached lazily in static fields of apo<TItem,
				// TKey>, so each closed generic type builds them once.
				YgM.igb<ahh<ahg<int, TItem>, TItem>, System.Collections.Generic.KeyValuePair<int, TItem>> toPair = Dop.Y9a.apo<TItem, TKey>.jfm;
				if (toPair == null)
				{
					toPair = new YgM.igb<ahh<ahg<int, TItem>, TItem>, System.Collections.Generic.KeyValuePair<int, TItem>>(Dop.Y9a.apo<TItem, TKey>.jfl.jfp);
					Dop.Y9a.apo<TItem, TKey>.jfm = toPair;
				}
				merged.AddRange(Wgh.zgc.Select<ahh<ahg<int, TItem>, TItem>, System.Collections.Generic.KeyValuePair<int, TItem>>(additions, toPair));

				YgM.igb<System.Collections.Generic.KeyValuePair<int, TItem>, int> byPosition = Dop.Y9a.apo<TItem, TKey>.jfn;
				if (byPosition == null)
				{
					byPosition = new YgM.igb<System.Collections.Generic.KeyValuePair<int, TItem>, int>(Dop.Y9a.apo<TItem, TKey>.jfl.jfq);
					Dop.Y9a.apo<TItem, TKey>.jfn = byPosition;
				}
				// merged is ordered by the int position that jfq selects.
				frU.Orp<System.Collections.Generic.KeyValuePair<int, TItem>> ordered = Wgh.zgc.XTqv<System.Collections.Generic.KeyValuePair<int, TItem>, int>(merged, byPosition);

				YgM.igb<System.Collections.Generic.KeyValuePair<int, TItem>, TItem> toItem = Dop.Y9a.apo<TItem, TKey>.jfo;
				if (toItem == null)
				{
					toItem = new YgM.igb<System.Collections.Generic.KeyValuePair<int, TItem>, TItem>(Dop.Y9a.apo<TItem, TKey>.jfl.jfr);
					Dop.Y9a.apo<TItem, TKey>.jfo = toItem;
				}
				// The ordered items pass through TTqj with the same key selector before being
				// turned into the returned list.
				return Wgh.zgc.ITqD<TItem>(Wgh.zgc.TTqj<TItem, TKey>(Wgh.zgc.Select<System.Collections.Generic.KeyValuePair<int, TItem>, TItem>(ordered, toItem), state.selector));
			}

			/// <summary>
			/// Pairs the package info with the team status that BvsA returns for its PackageId.
			/// </summary>
			private ahd<vzf.wzO, Quaratia.Platform.TeamStatus.TeamItemStatus> VvWV(vzf.wzO packageInfo)
			{
				return new ahd<vzf.wzO, Quaratia.Platform.TeamStatus.TeamItemStatus>(packageInfo, BvsA(packageInfo.PackageId));
			}

			private void EvW2(bool value)
			{
				NvBH = value;
			}

			/// <summary>
			/// Handles a finished Task&lt;bool&gt;. A task that was canceled, or that completed
			/// with false, takes neither branch.
			/// </summary>
			private void fvWf(System.Threading.Tasks.Task<System.Boolean> task)
			{
				// The status check runs before task.Result is read, so Result is only touched on a
				// completed task. lvsr is then called only when the result is true and kvWp()
				// returns false.
				if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && task.Result && !kvWp())
				{
					lvsr(cvWj().FileVersions);
				}
				else if (task.IsFaulted)
				{
					// A faulted task sets UvB2 unless its first inner exception is an global::MelsaVan.Valdero.ValderoException; a
					// null Exception also sets it.
					System.Exception inner = task.Exception == null ? null : task.Exception.InnerException;
					if (!(inner is global::MelsaVan.Valdero.ValderoException))
					{
						UvB2 = true;
					}
				}
			}
		}
	}
}
