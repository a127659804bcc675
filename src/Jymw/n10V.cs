/*
 * Merges changes from the owner's open document into a document loaded from the m1ZN path and
 * records what changed. It compares against a document loaded from the m1Zg path. w1XI drives the
 * merge: it replays sitemap and package-tree changes through the node helpers, then copies,
 * renames and removes packages by comparing the three documents' id sets. It sets a flag on a byv5
 * for each kind of change. The tree helpers match nodes across trees by package id, using
 * id-to-node and node-to-id dictionaries, and move nodes with jyyF. The small sealed classes hold
 * the lambdas and captured state used by n10V's queries and task continuations.
 */
using BODs;
using byyy;
using cOam;
using cy9b;
using dIDy;
using Fyv4;
using NyIZ;
using System;
using System.Collections.Generic;
using uOlo;
using wORE;
using PackageStore.Keys;
using zVPW;

namespace Jymw
{
	public partial class IymE : jODF, IDisposable
	{
		public partial class n10V
		{
			/// <summary>How x1WF came to load a team file: opened, imported or upgraded.</summary>
			public enum TeamLoadType
			{
				Open,
				Import,
				Upgrade
			}

			/// <summary>
			/// The shared lambdas of n10V and the delegates cached from them on first use.
			/// </summary>
			private sealed class aod
			{
				/// <summary>
				/// One shared instance; the methods below use no captured state, so this single
				/// object serves every call.
				/// </summary>
				public static readonly aod isd = new aod();

				/// <summary>
				/// These static delegate fields start null and hold a delegate only once something
				/// assigns them.
				/// </summary>
				public static LVaf.gVah<ags<mOlh, CyeG.Rye3>, CyeG.Rye3> ise;

				public static LVaf.gVah<PackageStore.Entries.EntryInfo, bool> itc;

				public static LVaf.gVah<CyeG.Rye3, bool> itd;

				public static LVaf.gVah<CyeG.Rye3, bool> itf;

				public static LVaf.gVah<CyeG.Rye3, bool> itg;

				public static LVaf.gVah<agu<agt<Guid, mOlh>, mOlh>, bool> itn;

				public static LVaf.gVah<agu<agt<Guid, mOlh>, mOlh>, mOlh> ito;

				public CyeG.Rye3 ity(ags<mOlh, CyeG.Rye3> item)
				{
					return item.status;
				}

				/// <summary>Only ids that the source document holds a package for are copied.</summary>
				public bool ive(agu<agt<Guid, mOlh>, mOlh> item)
				{
					return item.source.package != null;
				}

				public mOlh ivf(agu<agt<Guid, mOlh>, mOlh> item)
				{
					return item.source.package;
				}

				public string[] iua(PackageStore.Entries.EntryInfo entry)
				{
					return entry.Key.Path;
				}

				/// <summary>Each path goes with the package id read from it.</summary>
				public (string[], string) iub(string[] path)
				{
					return (path, JOtS.NOtZ.DOdO(path));
				}

				/// <summary>Finished tasks are dropped from the running list.</summary>
				public bool iuc(System.Threading.Tasks.Task task)
				{
					return task.IsCompleted;
				}

				public Guid iud(mOlh package)
				{
					return package.PackageId;
				}

				public Guid ivg(iOnT.AdaptiveViewSet viewSet)
				{
					return viewSet.Id;
				}

				public Guid ivh(UO8i.zO8b style)
				{
					return style.bORZ();
				}

				public Guid ivj(OOzw.gOzE style)
				{
					return style.bORZ();
				}
			}

			/// <summary>The status changes B10j collected, raised later in one event.</summary>
			private sealed class aoc
			{
				/// <summary>
				/// isb must be set before isc runs, since isc raises the event through its n10L.
				/// </summary>
				public n10V isb;

				/// <summary>
				/// Package id and action pairs, handed to the event in this same list.
				/// </summary>
				public List<ValueTypes.ValuePair<Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>> actions;

				public void isc()
				{
					isb.n10L(new uymb.jymj(actions, false));
				}
			}

			/// <summary>The requested packages V10S works on.</summary>
			private sealed class aoh
			{
				public n10V ivz;

				public PVPe<Guid> pkgIdSet;

				/// <summary>Keeps the packages that were asked for.</summary>
				public bool iwa(mOlh package)
				{
					return pkgIdSet.Contains(package.PackageId);
				}

				/// <summary>Keeps the updated packages whose status passes tyeh, the check V10S also makes on the requested ids.</summary>
				public bool iwc(Guid id)
				{
					return ivz.J10B(id).tyeh();
				}
			}

			/// <summary>Packages checked out here are kept as they are by SyncDesignDocument.</summary>
			private sealed class aos
			{
				public PVPe<Guid> checkedOutPagesMasters;

				public bool ixn(Guid id)
				{
					return !checkedOutPagesMasters.Contains(id);
				}
			}

			/// <summary>Pairs each id with its package in the source and in the target document.</summary>
			private sealed class aot
			{
				public DesignDocument dDocSrc;

				public DesignDocument dDocTarget;

				/// <summary>
				/// gODS may give null here; aod.ive later drops pairs whose source package is null.
				/// </summary>
				public agt<Guid, mOlh> ixo(Guid id)
				{
					return new agt<Guid, mOlh>(id, dDocSrc.gODS(id));
				}

				public agu<agt<Guid, mOlh>, mOlh> ixp(agt<Guid, mOlh> item)
				{
					// The target is looked up with the same id, so each id lines up with both of
					// its packages.
					return new agu<agt<Guid, mOlh>, mOlh>(item, dDocTarget.gODS(item.id));
				}
			}

			private static Guid y5jl(CyeG.Rye3 status)
			{
				return status.PackageId;
			}

			/// <summary>Copies view sets for the document they are written into.</summary>
			private sealed class aou
			{
				public uODH.DOD9 dDocTemp;

				public iOnT.AdaptiveViewSet ixq(iOnT.AdaptiveViewSet viewSet)
				{
					return (iOnT.AdaptiveViewSet)viewSet.uORh(dDocTemp, false);
				}
			}

			/// <summary>Copies styles for the document they are written into.</summary>
			private sealed class aov
			{
				public uODH.DOD9 dDocTemp;

				public UO8i.zO8b ixr(UO8i.zO8b style)
				{
					return (UO8i.zO8b)style.uORh(dDocTemp, false);
				}

				public OOzw.gOzE ixt(OOzw.gOzE style)
				{
					return (OOzw.gOzE)style.uORh(dDocTemp, false);
				}
			}

			/// <summary>Matches the item paths that belong to one package.</summary>
			private sealed class aoe
			{
				public Guid id;

				public bool ivp(string[] path)
				{
					// TryParse makes a path whose extracted text is not a Guid fail the match
					// instead of throwing.
					return Guid.TryParse(JOtS.NOtZ.DOdO(path), out Guid packageId) && packageId == id;
				}
			}

			/// <summary>
			/// A queued store being sent: once the send has ended, the store is closed and its
			/// temporary file deleted.
			/// </summary>
			private sealed class aog
			{
				public WIxj.HIxT tempStore;

				public string storePath;

				public void ivy(System.Threading.Tasks.Task task)
				{
					// The continuation ignores the task's outcome, so the store is closed and the
					// file deleted whether the send succeeded or not.
					tempStore.Dispose();
					System.IO.File.Delete(storePath);
				}
			}

			/// <summary>
			/// Moves a target node so that it follows the nearest earlier source sibling that
			/// shares its target parent. It returns the id only when that move happens and an empty
			/// list otherwise. A node first in its source parent goes to the end of the target
			/// parent, and only when no child there is in fixedIds.
			/// </summary>
			private static IEnumerable<Guid> f1Wz(
				Guid id,
				PVPe<Guid> fixedIds,
				Dictionary<Guid, NyyI> sourceNodes,
				Dictionary<Guid, NyyI> targetNodes,
				Dictionary<NyyI, Guid> sourceIds,
				Dictionary<NyyI, Guid> targetIds)
			{
				NyyI nyyI = sourceNodes[id];
				NyyI nyyI2 = targetNodes[id];
				NyyI parentNode = nyyI.ParentNode;
				NyyI parentNode2 = nyyI2.ParentNode;
				int index = nyyI.IndexInParent;
				int index2 = nyyI2.IndexInParent;
				// Both nodes already come first, so there is nothing to align.
				if (index == 0 && index2 == 0)
				{
					List<Guid> result = new List<Guid>();
					return result;
				}
				if (index == 0)
				{
					int i = 0;
					while (i < parentNode2.MyyE())
					{
						Guid childId = targetIds[parentNode2.Children[i]];
						if (fixedIds.Contains(childId))
						{
							break;
						}
						i++;
					}
					// i reaches the child count only when no child is fixed; otherwise the node
					// stays where it is.
					if (i == parentNode2.MyyE())
					{
						nyyI2.jyyF(parentNode2, i);
					}
				}
				else
				{
					// Earlier source siblings are walked from nearest to farthest; a sibling
					// missing from the target or under another target parent is skipped.
					for (int j = index - 1; j >= 0; j--)
					{
						Guid key = sourceIds[parentNode.Children[j]];
						if (targetNodes.TryGetValue(key, out var value))
						{
							value = targetNodes[key];
							if (RORG.op_Inequality(value.ParentNode, nyyI2.ParentNode))
							{
								continue;
							}
							int index3 = value.IndexInParent;
							// The node already sits after that sibling, so it stays. Example:
							// sibling at target index 2 and node at 5 means no move; with the node
							// at 1 it is moved to index 3.
							if (index2 >= index3)
							{
								break;
							}
							nyyI2.jyyF(parentNode2, index3 + 1);
							return eVaz.mVap.yVDZ(id);
						}
					}
				}
				List<Guid> result2 = new List<Guid>();
				return result2;
			}

			/// <summary>
			/// Puts the target node under the target counterpart of the source node's parent, then
			/// at a position copied from the source order. The parent comes from J1XV, or is the
			/// target's own Tree when eyyH holds for the source parent.
			/// </summary>
			private static void S1Xx(
				Guid id,
				object sourceTree,
				object targetTree,
				PVPe<Guid> fixedIds,
				Dictionary<Guid, NyyI> sourceNodes,
				Dictionary<Guid, NyyI> targetNodes,
				Dictionary<NyyI, Guid> sourceIds,
				Dictionary<NyyI, Guid> targetIds)
			{
				NyyI nyyI = sourceNodes[id];
				NyyI nyyI2 = targetNodes[id];
				NyyI parentNode = nyyI.ParentNode;
				int num = nyyI.IndexInParent;
				NyyI tree;
				if (!parentNode.eyyH())
				{
					tree = J1XV(sourceTree, targetTree, nyyI);
				}
				else
				{
					tree = nyyI2.Tree;
				}
				NyyI nyyI3 = tree;
				// An empty parent takes the node at index 0.
				if (nyyI3.MyyE() == 0)
				{
					nyyI2.jyyF(nyyI3, 0);
					return;
				}
				// A node first in its source parent goes before the first fixed child, or at the
				// end if no child is fixed.
				if (num == 0)
				{
					if (nyyI3.MyyE() == 0)
					{
						nyyI2.jyyF(nyyI3, 0);
					}
					else
					{
						int i = 0;
						while (i < nyyI3.MyyE())
						{
							Guid guid = targetIds[nyyI3.Children[i]];
							if (fixedIds.Contains(guid))
							{
								break;
							}
							i++;
						}
						nyyI2.jyyF(nyyI3, i);
					}
				}
				else
				{
					Guid key = sourceIds[parentNode.Children[num - 1]];
					NyyI obj = null;
					// When TryGetValue succeeds, num2 is the index of the sibling found; it ends
					// at -1 when no earlier sibling exists in the target.
					int num2 = num - 1;
					while (num2 >= 0 && !targetNodes.TryGetValue(key, out obj))
					{
						if (num2 > 0)
						{
							key = sourceIds[parentNode.Children[num2 - 1]];
						}
						num2--;
					}
					// With no earlier sibling found, the same rule as for index 0 applies.
					if (num2 == -1)
					{
						int i;
						for (i = 0; i < nyyI3.MyyE() && !fixedIds.Contains(targetIds[nyyI3.Children[i]]); i++)
						{
						}
						nyyI2.jyyF(nyyI3, i);
					}
					else if (RORG.op_Inequality(obj, null))
					{
						// Example: source index 3, siblings 2 and 1 absent from the target,
						// sibling 0 at target index 4, so the node goes to index 5.
						nyyI2.jyyF(nyyI3, obj.IndexInParent + 1);
					}
				}
			}

			/// <summary>
			/// Gathers, through secondNodeIds, the ids of the nodes that lyyt returns for each id
			/// in thirdIds.JVPu(secondIds), then narrows them with oVDg and JVPu. In R1WA order of
			/// secondTree, it moves each remaining node to index 0 under the node matching its
			/// nearest ancestor in firstTree. It returns the moved ids.
			/// </summary>
			private static List<Guid> U1Xr(
				object firstTree,
				object secondTree,
				object thirdTree,
				PVPe<Guid> firstIds,
				PVPe<Guid> secondIds,
				PVPe<Guid> thirdIds,
				Dictionary<Guid, NyyI> nodes,
				Dictionary<NyyI, Guid> firstNodeIds,
				Dictionary<NyyI, Guid> secondNodeIds)
			{
				List<Guid> list = new List<Guid>();
				IEnumerable<Guid> first = thirdIds.JVPu(secondIds);
				PVPe<Guid> pVPe = new PVPe<Guid>();
				foreach (Guid item in first)
				{
					if (nodes.ContainsKey(item))
					{
						// Ids that nodes does not hold add nothing.
						NyyI[] array = nodes[item].lyyt();
						for (int i = 0; i < array.Length; i++)
						{
							NyyI key = array[i];
							pVPe.Add(secondNodeIds[key]);
						}
					}
				}
				IEnumerable<Guid> second = eVaz.mVap.oVDg(first, firstIds);
				IEnumerable<Guid> enumerable = pVPe.JVPu(second);
				foreach (Guid current in R1WA(secondTree))
				{
					if (!eVaz.mVap.IVRU(enumerable, current))
					{
						continue;
					}
					NyyI nyyI = nodes[current];
					NyyI nyyI2 = J1XV(secondTree, firstTree, nyyI);
					NyyI parentNode;
					// A non-root ancestor found in firstTree is mapped by id back to its node in
					// nodes; a root result means the root of secondTree.
					if (!nyyI2.eyyH())
					{
						parentNode = nodes[firstNodeIds[nyyI2]];
					}
					else
					{
						parentNode = ((uy9j)secondTree).Tree;
					}
					// Index 0 means each later node moved into the same parent lands before the
					// earlier ones.
					nyyI.jyyF(parentNode, 0);
					list.Add(current);
				}
				return list;
			}

			/// <summary>
			/// Removes from secondTree each node whose id is absent from firstTree, present in
			/// fourthTree and not excluded, and returns the removed ids. A node is kept when m1XN
			/// reports that its placement differs between thirdTree and fourthTree.
			/// </summary>
			private static List<Guid> X1Xg(
				object firstTree,
				object secondTree,
				object thirdTree,
				object fourthTree,
				PVPe<Guid> excludedIds)
			{
				List<Guid> list = R1WA(firstTree);
				List<Guid> list2 = R1WA(fourthTree);
				List<Guid> list3 = R1WA(secondTree);
				List<Guid> list4 = new List<Guid>();
				List<Guid> list5 = new List<Guid>();
				PVPe<Guid> pVPe = new PVPe<Guid>(list);
				PVPe<Guid> pVPe2 = new PVPe<Guid>(list2);
				Dictionary<Guid, NyyI> dictionary = uy9j.xy9l(secondTree);
				foreach (Guid current in list3)
				{
					if (!pVPe.Contains(current) && pVPe2.Contains(current) && !excludedIds.Contains(current))
					{
						list5.Add(current);
					}
				}
				// Candidates are handled in reverse R1WA order.
				list5.Reverse();
				DocumentPackageMaps nodeMaps = new DocumentPackageMaps((uy9j)thirdTree, (uy9j)fourthTree);
				foreach (Guid current2 in list5)
				{
					if (!m1XN(current2, nodeMaps))
					{
						NyyI nyyI = dictionary[current2];
						// For an id that oy9h does not give as a tyIX, WODl is called on the
						// tree's design document before the node is removed.
						if (RORG.op_Equality(((uy9j)secondTree).oy9h(current2) as tyIX, null))
						{
							((DesignDocument)(object)((RORG)secondTree).FORD()).WODl(current2);
						}
						((uy9j)secondTree).dy90(nyyI);
						list4.Add(current2);
					}
				}
				return list4;
			}

			/// <summary>
			/// Returns false only when the id has the same placement in both trees: it is present
			/// in both, and both parents are roots or map to the same id. No earlier sibling in the
			/// remote parent may sit after it in the local tree. Any other case gives true.
			/// </summary>
			private static bool m1XN(Guid id, object maps)
			{
				Dictionary<Guid, NyyI> dictionary = ((DocumentPackageMaps)maps).LocalDocumentPackages;
				Dictionary<Guid, NyyI> dictionary2 = ((DocumentPackageMaps)maps).RemoteDocumentPackages;
				Dictionary<NyyI, Guid> dictionary3 = ((DocumentPackageMaps)maps).LocalPackageDocuments;
				Dictionary<NyyI, Guid> dictionary4 = ((DocumentPackageMaps)maps).RemotePackageDocuments;
				if (!dictionary2.ContainsKey(id))
				{
					return true;
				}
				if (!dictionary.TryGetValue(id, out NyyI value))
				{
					return true;
				}
				NyyI value2 = dictionary2[id];
				NyyI parentNode = value.ParentNode;
				NyyI parentNode2 = value2.ParentNode;
				if (parentNode.eyyH() != parentNode2.eyyH())
				{
					return true;
				}
				if (!parentNode.eyyH() && dictionary3[parentNode] != dictionary4[parentNode2])
				{
					return true;
				}
				int num = value.IndexInParent;
				int num2 = value2.IndexInParent;
				// Siblings missing locally are ignored. Example: remote order A, B, node, while
				// locally the node is at 0 and A at 1; since 0 < 1 the result is true.
				for (int i = num2 - 1; i >= 0; i--)
				{
					Guid key = dictionary4[parentNode2.Children[i]];
					if (dictionary.TryGetValue(key, out NyyI value3) && num < value3.IndexInParent)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// For each id in targetTree, copies the source name when the target still has the
			/// reference name and the source name differs, and returns the renamed ids. Example:
			/// reference "A", target "A", source "B" gives target "B", while a target named "C" is
			/// kept.
			/// </summary>
			private List<Guid> X1Xc(uy9j sourceTree, uy9j targetTree, uy9j referenceTree)
			{
				Dictionary<NyyI, Guid> dictionary = uy9j.vy9a(targetTree);
				List<Guid> list = new List<Guid>();
				DesignDocument sourceDoc = (DesignDocument)(object)sourceTree.rFrX();
				DesignDocument targetDoc = (DesignDocument)(object)targetTree.rFrX();
				DesignDocument referenceDoc = (DesignDocument)(object)referenceTree.rFrX();
				foreach (Guid key in dictionary.Values)
				{
					object item = targetTree.oy9h(key);
					// A Guid from oy9h marks a package entry whose name comes from each document's
					// package; anything else is cast to a tyIX folder and uses Name.
					if (item is Guid)
					{
						// Ids whose J10B status passes Gyee keep their name.
						if (!J10B(key).Gyee())
						{
							mOlh targetItem = targetDoc.gODS(key);
							mOlh sourceItem = sourceDoc.gODS(key);
							mOlh referenceItem = referenceDoc.gODS(key);
							if (!RORG.op_Equality(sourceItem, null) && !RORG.op_Equality(referenceItem, null))
							{
								string targetName = targetItem.SOlJ();
								string sourceName = sourceItem.SOlJ();
								string referenceName = referenceItem.SOlJ();
								if (targetName == referenceName && targetName != sourceName)
								{
									list.Add(key);
									targetItem.QOl2(sourceName);
								}
							}
						}
					}
					else
					{
						tyIX targetFolder = (tyIX)item;
						tyIX sourceFolder = sourceTree.oy9h(key) as tyIX;
						tyIX referenceFolder = referenceTree.oy9h(key) as tyIX;
						if (!RORG.op_Equality(sourceFolder, null) && !RORG.op_Equality(referenceFolder, null))
						{
							string targetName = targetFolder.Name;
							string sourceName = sourceFolder.Name;
							string referenceName = referenceFolder.Name;
							if (targetName == referenceName && targetName != sourceName)
							{
								list.Add(key);
								targetFolder.Name = sourceName;
							}
						}
					}
				}
				return list;
			}

			/// <summary>
			/// Walks up from the node's parent and returns the first target-tree node whose EL6G id
			/// matches an ancestor's. Reaching a root ancestor returns the target's Tree.
			/// </summary>
			private static NyyI J1XV(object sourceTree, object targetTree, object node)
			{
				NyyI nyyI = null;
				NyyI ancestor = ((NyyI)node).ParentNode;
				while (RORG.op_Equality(nyyI, null))
				{
					if (ancestor.eyyH())
					{
						return ((uy9j)targetTree).Tree;
					}
					Guid key = ((uy9j)sourceTree).EL6G(ancestor);
					// Every node from lyyt of the target tree is searched, except root nodes.
					NyyI[] array = ((uy9j)targetTree).Tree.lyyt();
					for (int i = 0; i < array.Length; i++)
					{
						NyyI nyyI3 = array[i];
						if (!nyyI3.eyyH() && ((uy9j)targetTree).EL6G(nyyI3) == key)
						{
							nyyI = nyyI3;
							break;
						}
					}
					ancestor = ancestor.ParentNode;
				}
				return nyyI;
			}

			/// <summary>
			/// Merges the owner's document into the document loaded from m1ZN, comparing it with
			/// the one loaded from m1Zg. It returns a byv5 with the change flags and the ids it
			/// added or copied.
			/// </summary>
			private byv5 w1XI(IEnumerable<Guid> selectedIds)
			{
				byv5 val = new byv5();
				List<Guid> list = new List<Guid>();
				KeyData obj = m1ZN;
				string[] path = obj.Path;
				obj = m1Zg;
				string[] path2 = obj.Path;
				// val2 is the owner's open document, val3 the m1Zg copy that ids and names are
				// compared with, and val4 the m1ZN copy that receives the changes.
				DesignDocument val2 = this.owner.gyor();
				DesignDocument val3 = LoadDesignDocFromPath(path2, M1XG());
				DesignDocument val4 = LoadDesignDocFromPath(path, M1XG());
				val.oynQ(U1Wi(val3, val2, val4));
				// d10f's result is copied into a list so that both AddMissingNodes calls get the
				// same ids.
				IEnumerable<Guid> enumerable = new List<Guid>(d10f(new List<Guid>(selectedIds)));
				// val4 serves as target and reference at once. X1Xc therefore renames every item
				// whose name in the owner's document differs.
				List<Guid> list2 = AddMissingNodes(val2.Sitemap, val4.Sitemap, val4.Sitemap, enumerable);
				List<Guid> list3 = GetMovedPackages(val2.Sitemap, val4.Sitemap, val4.Sitemap, val4.Sitemap, new PVPe<Guid>(), true);
				List<Guid> list4 = X1Xg(val2.Sitemap, val4.Sitemap, val4.Sitemap, val4.Sitemap, new PVPe<Guid>());
				List<Guid> list5 = X1Xc(val2.Sitemap, val4.Sitemap, val4.Sitemap);
				List<Guid> list6 = new List<Guid>();
				// Only added ids for which the owner's document has a package are reported.
				foreach (Guid current in list2)
				{
					if (RORG.op_Inequality(val2.gODS(current), null))
					{
						list6.Add(current);
					}
				}
				List<Guid> list7 = AddMissingNodes(val2.GetPackageTree(), val4.GetPackageTree(), val4.GetPackageTree(), enumerable);
				List<Guid> list8 = GetMovedPackages(val2.GetPackageTree(), val4.GetPackageTree(), val4.GetPackageTree(), val4.GetPackageTree(), new PVPe<Guid>(), true);
				List<Guid> list9 = X1Xg(val2.GetPackageTree(), val4.GetPackageTree(), val4.GetPackageTree(), val4.GetPackageTree(), new PVPe<Guid>());
				List<Guid> list10 = X1Xc(val2.GetPackageTree(), val4.GetPackageTree(), val4.GetPackageTree());
				List<Guid> list11 = new List<Guid>();
				foreach (Guid current2 in list7)
				{
					if (RORG.op_Inequality(val2.gODS(current2), null))
					{
						list11.Add(current2);
					}
				}
				// Each flag is set when any of the four steps on its tree returned an id.
				val.qynT(list2.Count > 0 || list3.Count > 0 || list4.Count > 0 || list5.Count > 0);
				val.yyni(list7.Count > 0 || list8.Count > 0 || list9.Count > 0 || list10.Count > 0);
				list.AddRange(list6);
				list.AddRange(list11);
				PVPe<Guid> pVPe = new PVPe<Guid>(val3.GetPackageIds());
				PVPe<Guid> pVPe2 = new PVPe<Guid>(val2.GetPackageIds());
				PVPe<Guid> pVPe3 = new PVPe<Guid>(val4.GetPackageIds());
				IEnumerable<Guid> enumerable2 = pVPe.JVPu(pVPe2);
				PVPe<Guid> pVPe4 = new PVPe<Guid>();
				// Special package ids that changed from val3 to val2 are gathered so they are
				// copied even though val3 holds them.
				if (val2.GetSitemapPackageId() != val3.GetSitemapPackageId())
				{
					pVPe4.Add(val2.GetSitemapPackageId());
				}
				if (val2.GetMastersPackageId() != val3.GetMastersPackageId())
				{
					pVPe4.Add(val2.GetMastersPackageId());
				}
				if (val2.GetPrototypesPackageId() != val3.GetPrototypesPackageId())
				{
					pVPe4.Add(val2.GetPrototypesPackageId());
				}
				// An owner package missing from val4 is copied unless val3 has it and it is not
				// one of those changed ids. Example: a package new since val3 is copied, but one
				// that val3 has and val4 lacks stays out.
				foreach (Guid current3 in val2.GetPackageIds())
				{
					if (pVPe3.Contains(current3))
					{
						continue;
					}
					if (!pVPe4.Contains(current3) && pVPe.Contains(current3))
					{
						continue;
					}
					val.tyn3(true);
					mOlh copy = (mOlh)(object)val2.gODS(current3).Copy((GOad)val4);
					val4.yODa(copy);
					val4.AddPackageId(current3);
					list.Add(current3);
				}
				// Ids held by all three documents take the owner's name wherever it differs from
				// val3's.
				foreach (Guid current4 in eVaz.mVap.Intersect<Guid>(pVPe.Intersection(pVPe2), pVPe3))
				{
					string text2 = val2.gODS(current4).SOlJ();
					string text3 = val3.gODS(current4).SOlJ();
					if (text2 != text3)
					{
						val4.gODS(current4).QOl2(text2);
						val.tyn3(true);
					}
				}
				// Ids from val3's set JVPu the owner's set are removed from val4 wherever it holds
				// them.
				foreach (Guid current5 in enumerable2)
				{
					if (pVPe3.Contains(current5))
					{
						val.tyn3(true);
						val4.RemovePackage(current5);
					}
				}
				// val4 takes each special package id from the owner's document where it changed
				// since val3.
				if (val2.GetSitemapPackageId() != val3.GetSitemapPackageId())
				{
					val.tyn3(true);
					val4.SetSitemapPackageId(val2.GetSitemapPackageId());
				}
				if (val2.GetMastersPackageId() != val3.GetMastersPackageId())
				{
					val.tyn3(true);
					val4.SetMastersPackageId(val2.GetMastersPackageId());
				}
				if (val2.GetPrototypesPackageId() != val3.GetPrototypesPackageId())
				{
					val.tyn3(true);
					val4.SetPrototypesPackageId(val2.GetPrototypesPackageId());
				}
				IEnumerable<mOlh> enumerable3 = CopyUpdatedPackages(selectedIds, val2, val4, val4);
				val.yynw(!eVaz.mVap.IsEmpty(enumerable3));
				CopyAdaptiveViewSetsIfModified(val, val2, val3, val4);
				MergeRulerGuides(val, val4, val3, val2);
				CopyStyleSheetsIfModified(val, val2, val3, val4);
				CopyAnnotationFieldSetsIfModified(val, val2, val3, val4);
				ApplyGlobalVariables(val, val2, val3, val4);
				// val4 is written back to path only when cyv8 reports a change, and is then read
				// again from path.
				if (val.cyv8())
				{
					X1Wy(val4, path, M1XG());
				}
				val4 = LoadDesignDocFromPath(path, M1XG());
				// The list holds the reported sitemap and package-tree additions, followed by each
				// copied package id.
				val.Bynm(list);
				return val;
			}
		}
	}
}
