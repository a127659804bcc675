/*
 * Holds the state of a step-by-step import that moves packages, annotation fields, styles, page
 * styles, global variables and items from a source project into a destination project. Y7Fi fills
 * the selectable lists from the source document, and the page and master id setters keep two match
 * maps in step with the selection, pairing each source package with a destination package and
 * choosing Add or Overwrite. A stack of steps records the navigation, and j73e builds the page
 * object for the step on top of the stack. Finish applies the field, style, variable and copy
 * selections, then StartImport runs a Das task that copies matched packages and their tree nodes
 * into the destination.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using xhj;

namespace ihC
{
	public class rhO : IDisposable
	{
		#region Members

		private gD8.eDa sourceProject;
		private gD8.eDa destinationProject;
		private Quaratia.Client.Import.ImportSteps currentStep;
		/// <summary>
		/// Visited steps: I73I and G73c push, Y73E pops, and PeekStep reads the top; Stack.Peek
		/// throws InvalidOperationException when the stack is empty.
		/// </summary>
		private Stack stepStack;
		private doC.coO client;

		#endregion

		#region Events & Actions

		/// <summary>
		/// Subscribers go into the same weak-event helper as the other two events; the event is
		/// raised only at the end of Finish.
		/// </summary>
		public event EventHandler Finished
		{
			add
			{
				finishedHandlers.Add(value, true);
			}
			remove
			{
				finishedHandlers.Remove(value);
			}
		}

		private readonly EventHelpers.WeakEvent currentStepChangedHandlers = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent stateChangedHandlers = new EventHelpers.WeakEvent();
		private readonly EventHelpers.WeakEvent finishedHandlers = new EventHelpers.WeakEvent();

		/// <summary>
		/// Adds a handler for the current-step event, which only V7FA raises; s7Sg removes one.
		/// </summary>
		public void F7S2(EventHandler handler)
		{
			currentStepChangedHandlers.Add(handler, true);
			return;
		}

		public void s7Sg(EventHandler handler)
		{
			currentStepChangedHandlers.Remove(handler);
			return;
		}

		private void OnCurrentStepChanged(EventArgs e)
		{
			currentStepChangedHandlers.Raise(this, e);
			return;
		}

		/// <summary>
		/// Adds a handler for the state event, which G73c, I73I and Y73E raise after each change to
		/// the step stack; E7Sn removes one.
		/// </summary>
		public void c7SY(EventHandler handler)
		{
			stateChangedHandlers.Add(handler, true);
			return;
		}

		public void E7Sn(EventHandler handler)
		{
			stateChangedHandlers.Remove(handler);
			return;
		}

		private void OnStateChanged(EventArgs e)
		{
			stateChangedHandlers.Raise(this, e);
			return;
		}

		private void OnFinished(EventArgs e)
		{
			finishedHandlers.Raise(this, e);
			return;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Write-only from outside; it is read for the check-out dialog and as the target document
		/// (bF35) when packages and items are copied as new.
		/// </summary>
		public doC.coO Client
		{
			private get
			{
				return client;
			}
			set
			{
				client = value;
				return;
			}
		}

		#region SelectPages

		/// <summary>
		/// selectedPackageIds is rebuilt as page ids followed by master ids whenever either list is
		/// set.
		/// </summary>
		private List<Guid> selectedPackageIds;
		private List<Guid> selectedPageIds;
		private List<Guid> selectedMasterIds;
		/// <summary>
		/// Filled by Y7Fi from the source document's object annotation fields, each entry starting
		/// unselected.
		/// </summary>
		private List<jryD.SelectableObject> diagramObjectFields;

		public List<jryD.SelectableObject> l73o()
		{
			return diagramObjectFields;
		}

		private void SetDiagramObjectFields(List<jryD.SelectableObject> value)
		{
			diagramObjectFields = value;
			return;
		}

		private List<jryD.SelectableObject> diagramObjectFieldViews;

		public List<jryD.SelectableObject> h73T()
		{
			return diagramObjectFieldViews;
		}

		private void SetDiagramObjectFieldViews(List<jryD.SelectableObject> value)
		{
			diagramObjectFieldViews = value;
			return;
		}

		private List<jryD.SelectableObject> pageFragmentFields;

		public List<jryD.SelectableObject> Q73W()
		{
			return pageFragmentFields;
		}

		private void SetPageFragmentFields(List<jryD.SelectableObject> value)
		{
			pageFragmentFields = value;
			return;
		}

		/// <summary>
		/// Passed as the last argument of DnAB when page fragment fields are imported.
		/// </summary>
		private bool pageFragmentFieldsOption;

		public bool f73a()
		{
			return pageFragmentFieldsOption;
		}

		public void a73H(bool value)
		{
			pageFragmentFieldsOption = value;
			return;
		}

		#endregion

		#region SelectMasters

		private List<jryD.SelectableObject> defaultStyles;

		public List<jryD.SelectableObject> M73D()
		{
			return defaultStyles;
		}

		private void SetDefaultStyles(List<jryD.SelectableObject> value)
		{
			defaultStyles = value;
			return;
		}

		private bool mastersOption;

		public bool U7Fn()
		{
			return mastersOption;
		}

		public void y7Fc(bool value)
		{
			mastersOption = value;
			return;
		}

		#endregion

		#region ImportPackage

		/// <summary>
		/// True when the stack holds more than one step, so a step sits below the top.
		/// </summary>
		public bool x7FU()
		{
			return stepStack.Count > 1;
		}

		#endregion

		#region ReviewPackagesToImport

		private List<jryD.SelectableObject> customStyles;

		public List<jryD.SelectableObject> x73X()
		{
			return customStyles;
		}

		private void SetCustomStyles(List<jryD.SelectableObject> value)
		{
			customStyles = value;
			return;
		}

		private List<Guid> copiedPackageIds;
		/// <summary>
		/// Keyed by source package id: packageMatches covers the directly selected packages and
		/// childPackageMatches their collected descendants.
		/// </summary>
		private readonly Dictionary<Guid, Jhw> packageMatches = new Dictionary<Guid, Jhw>();
		private readonly Dictionary<Guid, Jhw> childPackageMatches = new Dictionary<Guid, Jhw>();

		/// <summary>
		/// Matches already in the maps are kept, so an Action changed on an existing match survives
		/// a new selection; only new ids get a fresh match and ids no longer selected are dropped.
		/// </summary>
		private void SetSelectedPackageIds(IEnumerable<Guid> packageIds)
		{
			selectedPackageIds = new List<Guid>(packageIds);
			UpdatePackageMatches();
			UpdateChildPackageMatches();
			return;
		}

		/// <summary>
		/// Child matches are written second, so an id present in both maps takes its child match;
		/// for example id A in both gives dictionary[A] = childPackageMatches[A].
		/// </summary>
		public IDictionary<Guid, Jhw> V731()
		{
			IDictionary<Guid, Jhw> dictionary = new Dictionary<Guid, Jhw>(packageMatches.Count + childPackageMatches.Count);
			foreach (KeyValuePair<Guid, Jhw> current in packageMatches)
			{
				dictionary[current.Key] = current.Value;
			}
			foreach (KeyValuePair<Guid, Jhw> current2 in childPackageMatches)
			{
				dictionary[current2.Key] = current2.Value;
			}
			return dictionary;
		}

		/// <summary>
		/// Hashtable.Add throws ArgumentException on a repeated key, so a Guid listed twice (for
		/// example in both the page and master lists) fails here.
		/// </summary>
		private Hashtable CreateSelectedPackageSet()
		{
			Hashtable hashtable = new Hashtable();
			foreach (Guid guid in selectedPackageIds)
			{
				hashtable.Add(guid, new object());
			}
			return hashtable;
		}

		/// <summary>
		/// True only when the match's source package was selected directly, not when it is only a
		/// collected child.
		/// </summary>
		public bool W73l(Jhw match)
		{
			return packageMatches.ContainsKey(match.U7ST().PackageId);
		}

		public IEnumerable<Guid> H7Fo()
		{
			return selectedPageIds;
		}

		/// <summary>
		/// Concatenates the new page ids with the current master ids, so selectedMasterIds must
		/// already be non-null; E7FZ needs selectedPageIds in the same way.
		/// </summary>
		public void X7FK(IEnumerable<Guid> pageIds)
		{
			selectedPageIds = new List<Guid>(pageIds);
			List<Guid> list = new List<Guid>(selectedPageIds);
			list.AddRange(selectedMasterIds);
			SetSelectedPackageIds(list);
			return;
		}

		public IEnumerable<Guid> X7FT()
		{
			return selectedMasterIds;
		}

		public void E7FZ(IEnumerable<Guid> masterIds)
		{
			selectedMasterIds = new List<Guid>(masterIds);
			List<Guid> list = new List<Guid>(selectedPageIds);
			list.AddRange(selectedMasterIds);
			SetSelectedPackageIds(list);
			return;
		}

		public IEnumerable<Guid> f7FW()
		{
			return copiedPackageIds;
		}

		public void S7Fw(IEnumerable<Guid> packageIds)
		{
			copiedPackageIds = new List<Guid>(packageIds);
			return;
		}

		private bool diagramObjectFieldsOption;

		public bool f7Fb()
		{
			return diagramObjectFieldsOption;
		}

		public void A7FN(bool value)
		{
			diagramObjectFieldsOption = value;
			return;
		}

		#endregion

		#region ImportPageFragments

		private List<jryD.SelectableObject> globalVariables;

		public List<jryD.SelectableObject> i7Fr()
		{
			return globalVariables;
		}

		private void SetGlobalVariables(List<jryD.SelectableObject> value)
		{
			globalVariables = value;
			return;
		}

		/// <summary>
		/// Returns the values of the selected global variable entries through SelectedItems.
		/// </summary>
		public IEnumerable<string> v7Fa()
		{
			return KryX.SelectableObjectExtensions.SelectedItems<string>(i7Fr());
		}

		/// <summary>
		/// A lazy iterator: the list is read when enumeration starts, so each enumeration reflects
		/// the current Selected flags.
		/// </summary>
		public IEnumerable<string> t7FV()
		{
			foreach (jryD.SelectableObject current in l73o())
			{
				if (current.Selected)
				{
					yield return current.GetName();
				}
			}
			yield break;
		}

		public IEnumerable<string> Q7Fp()
		{
			foreach (jryD.SelectableObject current in Q73W())
			{
				if (current.Selected)
				{
					yield return current.GetName();
				}
			}
			yield break;
		}

		public IEnumerable<string> p7FX()
		{
			foreach (jryD.SelectableObject current in h73T())
			{
				if (current.Selected)
				{
					yield return current.GetName();
				}
			}
			yield break;
		}

		#endregion

		#region ImportPageStyles

		private List<jryD.SelectableObject> customPageStyles;

		public List<jryD.SelectableObject> y738()
		{
			return customPageStyles;
		}

		private void SetCustomPageStyles(List<jryD.SelectableObject> value)
		{
			customPageStyles = value;
			return;
		}

		private List<jryD.SelectableObject> defaultPageStyles;

		public List<jryD.SelectableObject> r73N()
		{
			return defaultPageStyles;
		}

		private void SetDefaultPageStyles(List<jryD.SelectableObject> value)
		{
			defaultPageStyles = value;
			return;
		}

		#endregion

		#region ImportNotes

		private bool notesOption;

		public bool y7FE()
		{
			return notesOption;
		}

		public void b7Fe(bool value)
		{
			notesOption = value;
			return;
		}

		#endregion

		#region ImportGeneratorConfig

		private IEnumerable<Guid> generatorConfigIds;

		public IEnumerable<Guid> o7FG()
		{
			return generatorConfigIds;
		}

		public void i7FO(IEnumerable<Guid> value)
		{
			generatorConfigIds = value;
			return;
		}

		#endregion

		#region MergeVariables

		private List<Guid> copiedItemIds;

		public IEnumerable<Guid> y7Fg()
		{
			return copiedItemIds;
		}

		public void T7Fq(IEnumerable<Guid> itemIds)
		{
			copiedItemIds = new List<Guid>(itemIds);
			return;
		}

		#endregion

		public Quaratia.Client.Import.ImportSteps B7Fk()
		{
			return currentStep;
		}

		/// <summary>
		/// Changes only currentStep; the stack is untouched until I73I pushes it.
		/// </summary>
		public void V7FA(Quaratia.Client.Import.ImportSteps step)
		{
			currentStep = step;
			OnCurrentStepChanged(EventArgs.Empty);
			return;
		}

		private Quaratia.Client.Import.ImportSteps PeekStep()
		{
			return (Quaratia.Client.Import.ImportSteps)stepStack.Peek();
		}

		/// <summary>
		/// True when the current step differs from the step on top of the stack.
		/// </summary>
		public bool X7F9()
		{
			var step = PeekStep();
			return currentStep != step;
		}

		/// <summary>
		/// False when the top step is SelectPages, SelectMasters or ImportSummary, true for every
		/// other step.
		/// </summary>
		public bool t7SG()
		{
			Quaratia.Client.Import.ImportSteps step = PeekStep();
			return step != Quaratia.Client.Import.ImportSteps.SelectPages && step != Quaratia.Client.Import.ImportSteps.SelectMasters && step != Quaratia.Client.Import.ImportSteps.ImportSummary;
		}

		#endregion

		#region Accessory properties

		#region ImportPageStyles

		public IEnumerable<errH.zrrU> T7Fz()
		{
			return KryX.SelectableObjectExtensions.SelectedItems<errH.zrrU>(r73N());
		}

		public IEnumerable<errH.zrrU> L7Sj()
		{
			return KryX.SelectableObjectExtensions.SelectedItems<errH.zrrU>(y738());
		}

		#endregion

		#region ImportStyles

		public IEnumerable<Err8.rrra> e7FC()
		{
			return KryX.SelectableObjectExtensions.SelectedItems<Err8.rrra>(M73D());
		}

		public IEnumerable<Err8.rrra> CustomStyles
		{
			get
			{
				return KryX.SelectableObjectExtensions.SelectedItems<Err8.rrra>(x73X());
			}
		}

		#endregion

		#endregion

		#region Function

		/// <summary>
		/// Pushes ImportSummary whatever currentStep is.
		/// </summary>
		public void G73c()
		{
			stepStack.Push(Quaratia.Client.Import.ImportSteps.ImportSummary);
			OnStateChanged(EventArgs.Empty);
			return;
		}

		/// <summary>
		/// Pushes currentStep unless it is Finish, in which case the import is run instead and
		/// nothing is pushed.
		/// </summary>
		public void I73I()
		{
			if (currentStep != Quaratia.Client.Import.ImportSteps.Finish)
			{
				stepStack.Push(currentStep);
				OnStateChanged(EventArgs.Empty);
			}
			else
			{
				Finish();
			}
			return;
		}

		/// <summary>
		/// Moves the top step into currentStep and then pops it; for example stack [SelectPages,
		/// ImportNotes] with ImportNotes on top leaves currentStep = ImportNotes and stack
		/// [SelectPages]. Only the state event is raised, not the current-step event.
		/// </summary>
		public void Y73E()
		{
			currentStep = PeekStep();
			stepStack.Pop();
			OnStateChanged(EventArgs.Empty);
			return;
		}

		/// <summary>
		/// The field, style, variable and copy steps run before StartImport; the following lines
		/// run whether or not StartImport returns early, marking the destination clean, calling the
		/// same two methods on its Sitemap and Region trees, then raising Finished.
		/// </summary>
		public void Finish()
		{
			ImportPageFragmentFields();
			ImportDiagramObjectFields();
			ImportPageStyles();
			ImportStyles();
			ImportGlobalVariables();
			CopyPackagesAsNew();
			CopyItems();
			StartImport();
			x7FF().MarkClean();
			x7FF().KgoF();
			x7FF().agK7().Sitemap.YgJL();
			x7FF().agK7().Sitemap.TgJh();
			x7FF().agK7().Region.YgJL();
			x7FF().agK7().Region.TgJh();
			OnFinished(EventArgs.Empty);
			return;
		}

		/// <summary>
		/// Each listed step maps to a page object built with this instance; any other step, such as
		/// Finish, yields null.
		/// </summary>
		public Qw3.kwG j73e()
		{
			switch (PeekStep())
			{
				case Quaratia.Client.Import.ImportSteps.SelectPages:
					return (Qw3.kwG)new LvN.Fve(this);
				case Quaratia.Client.Import.ImportSteps.SelectMasters:
					return (Qw3.kwG)new fhW.Jh2(this);
				case Quaratia.Client.Import.ImportSteps.ReviewPackagesToImport:
					return (Qw3.kwG)new Ivr.evy(this);
				case Quaratia.Client.Import.ImportSteps.ImportGeneratorConfig:
					return (Qw3.kwG)new jh7.Sh5(this);
				case Quaratia.Client.Import.ImportSteps.ImportNotes:
					return (Qw3.kwG)new dhI.wh9(this);
				case Quaratia.Client.Import.ImportSteps.ImportVariables:
					return (Qw3.kwG)new JvS.Rvn(this);
				case Quaratia.Client.Import.ImportSteps.ImportGuides:
					return (Qw3.kwG)new FhR.ohY(this);
				case Quaratia.Client.Import.ImportSteps.ImportSummary:
					return (Qw3.kwG)new svx.Rvb(this);
				case Quaratia.Client.Import.ImportSteps.ImportPageStyles:
					return (Qw3.kwG)new Qht.UhD(this);
				case Quaratia.Client.Import.ImportSteps.ImportFieldSet:
					return (Qw3.kwG)new PhF.yh1(this);
				case Quaratia.Client.Import.ImportSteps.ImportStyles:
					return (Qw3.kwG)new zvV.lvK(this);
				case Quaratia.Client.Import.ImportSteps.ImportAdaptiveViewSets:
					return (Qw3.kwG)new Mhf.Ihd(this);
			}
			return null;
		}

		#endregion

		/// <summary>
		/// Returns name to package only for names that occur exactly once among packages whose
		/// fnrt() is in typeNames. For names X, X, X, Y: the first X is added, the second removes
		/// it and records X as a duplicate, the third is skipped, giving {Y}.
		/// </summary>
		private Hashtable GetPackagesByUniqueName(gD8.eDa project, params object[] typeNames)
		{
			Hashtable duplicateNames = new Hashtable();
			Hashtable packagesByName = new Hashtable();
			foreach (MzC.xzO package in project.agK7().qnOK())
			{
				if (Array.IndexOf<object>(typeNames, package.fnrt()) < 0)
				{
					continue;
				}
				if (packagesByName.ContainsKey(package.jnjj()))
				{
					packagesByName.Remove(package.jnjj());
					duplicateNames.Add(package.jnjj(), new object());
				}
				else if (!duplicateNames.ContainsKey(package.jnjj()))
				{
					packagesByName.Add(package.jnjj(), package);
				}
			}
			return packagesByName;
		}

		/// <summary>
		/// Clears the selection lists, drops the stack and source, and detaches the destination
		/// through R7FS(null); afterwards any method that peeks the stack throws
		/// NullReferenceException.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			stepStack = null;
			sourceProject = null;
			R7FS(null);
			selectedPackageIds.Clear();
			l73o().Clear();
			h73T().Clear();
			return;
		}

		public gD8.eDa W7FR()
		{
			return sourceProject;
		}

		/// <summary>
		/// Each call replaces every selectable list with fresh, unselected entries from the new
		/// source, so earlier selections are lost; the default style and default page style each
		/// become a list built from that single style.
		/// </summary>
		public void Y7Fi(gD8.eDa project)
		{
			sourceProject = project;
			CRD.DesignDocument document = sourceProject.agK7();
			hrNL.erNt objectFieldSet = document.DiagramObjectAnnotationFieldSet;
			SetDiagramObjectFields(FHt.jHD.c2ed<jryD.SelectableObject>(FHt.jHD.Select<DocumentDataNames.PropertyNameData, jryD.SelectableObject>(objectFieldSet.Dn6r().bn6t(), name => new jryD.SelectableObject(null, name, false))));
			SetDiagramObjectFieldViews(FHt.jHD.c2ed<jryD.SelectableObject>(FHt.jHD.Select<hrN1.hrNc, jryD.SelectableObject>(objectFieldSet.BnA0(), view => new jryD.SelectableObject(null, view.Name, false))));
			SetPageFragmentFields(FHt.jHD.c2ed<jryD.SelectableObject>(FHt.jHD.Select<DocumentDataNames.PropertyNameData, jryD.SelectableObject>(document.PageFragmentAnnotationFieldSet.Dn6r().bn6t(), name => new jryD.SelectableObject(null, name, false))));
			SetDefaultStyles(FHt.jHD.B2eT<jryD.SelectableObject>(new jryD.SelectableObject(null, document.StyleSheet.DefaultStyle, false)));
			SetCustomStyles(FHt.jHD.c2ed<jryD.SelectableObject>(FHt.jHD.Select<Err8.rrra, jryD.SelectableObject>(document.StyleSheet.JnJm, style => new jryD.SelectableObject(null, style, false))));
			SetDefaultPageStyles(FHt.jHD.B2eT<jryD.SelectableObject>(new jryD.SelectableObject(null, document.PageStyleSheet.DefaultStyle, false)));
			SetCustomPageStyles(FHt.jHD.c2ed<jryD.SelectableObject>(FHt.jHD.Select<errH.zrrU, jryD.SelectableObject>(document.PageStyleSheet.JnJm, style => new jryD.SelectableObject(null, style, false))));
			SetGlobalVariables(FHt.jHD.c2ed<jryD.SelectableObject>(FHt.jHD.Select<ql6.llH, jryD.SelectableObject>(document.GlobalVariableSet.VY00(), variable => new jryD.SelectableObject(null, variable.Name, false))));
			return;
		}

		#region State

		public gD8.eDa x7FF()
		{
			return destinationProject;
		}

		public void R7FS(gD8.eDa project)
		{
			destinationProject = project;
			return;
		}

		/// <summary>
		/// D7Fy and Q7F4 return the destination and source design documents.
		/// </summary>
		public CRD.DesignDocument D7Fy()
		{
			return x7FF().agK7();
		}

		public CRD.DesignDocument Q7F4()
		{
			return W7FR().agK7();
		}

		#endregion

		#region Import

		/// <summary>
		/// Each package is copied into the destination document, its references are rewritten
		/// through referenceMap, and its id is replaced when idMap has an entry for it. For an
		/// Overwrite match, the matched destination package's jnjj() value is passed to inj7 before
		/// GnOT adds the copy. The match lookup uses the source id, which ImportSelectedPackages
		/// guarantees by building packages from the same matches.
		/// </summary>
		private void CopyPackages(IDictionary<Guid, Jhw> matches, ArrayList packages, IDictionary<Guid, Guid> idMap, Dictionary<Guid, Guid> referenceMap)
		{
			foreach (MzC.xzO package in packages)
			{
				MzC.xzO copy = (MzC.xzO)package.Copy(x7FF().agK7());
				copy.anrT(referenceMap);
				if (idMap.ContainsKey(copy.PackageId))
				{
					copy.PackageId = idMap[copy.PackageId];
				}
				Jhw match = matches[package.PackageId];
				if (match.Action == Quaratia.Client.Import.ImportPackageAction.Overwrite)
				{
					copy.inj7(match.k7SW().jnjj());
				}
				x7FF().agK7().GnOT(copy);
			}
			return;
		}

		/// <summary>
		/// In a team project, the destination team packages behind Overwrite matches for which
		/// ngP7() is false go to the OO68 dialog; any result other than OK ends the import before
		/// the Das task is created.
		/// </summary>
		private void StartImport()
		{
			if (FHt.jHD.pqo(selectedPackageIds))
			{
				return;
			}
			if (x7FF().Team.NqnW())
			{
				List<Guid> packageIds = new List<Guid>();
				foreach (KeyValuePair<Guid, Jhw> current in V731())
				{
					Jhw match = current.Value;
					if (match.Action != Quaratia.Client.Import.ImportPackageAction.Overwrite)
					{
						continue;
					}
					otd.Pt3 teamPackage = x7FF().Team.pqqo(match.k7SW().PackageId);
					if (!teamPackage.ngP7())
					{
						packageIds.Add(teamPackage.PackageId);
					}
				}
				IEnumerable<Guid> checkedOutIds;
				if (wZK.cZN.OO68(this.Client, packageIds, false, out checkedOutIds) != Quaratia.Platform.AxDialogResult.OK)
				{
					return;
				}
			}
			Das task = new Das(this);
			r4n.s4x runner = new r4n.s4x(null, false);
			runner.d78S(task);
			runner.mFEN();
			return;
		}

		/// <summary>
		/// Destination packages are indexed by unique name over two type names. Stale entries are
		/// removed while iterating a copy of the dictionary, since removing during enumeration of
		/// the live dictionary throws.
		/// </summary>
		private void UpdatePackageMatches()
		{
			Hashtable packagesByName = GetPackagesByUniqueName(x7FF(), fraD.xraI.qESJ(13500), fraD.xraI.qESJ(2338));
			foreach (Guid packageId in selectedPackageIds)
			{
				if (!packageMatches.ContainsKey(packageId))
				{
					Jhw match = CreateMatch(packageId, packagesByName);
					packageMatches.Add(packageId, match);
				}
			}
			Hashtable selected = CreateSelectedPackageSet();
			foreach (KeyValuePair<Guid, Jhw> current in new Dictionary<Guid, Jhw>(packageMatches))
			{
				if (!selected.ContainsKey(current.Key))
				{
					packageMatches.Remove(current.Key);
				}
			}
			return;
		}

		/// <summary>
		/// Descendants of the selected packages are collected with a single type filter, and the
		/// destination name index uses that same single type.
		/// </summary>
		private void UpdateChildPackageMatches()
		{
			Dictionary<Guid, MzC.xzO> childPackages = new Dictionary<Guid, MzC.xzO>();
			CollectChildPackages(sourceProject, selectedPackageIds, childPackages, fraD.xraI.qESJ(2338));
			Hashtable packagesByName = GetPackagesByUniqueName(x7FF(), fraD.xraI.qESJ(2338));
			foreach (KeyValuePair<Guid, MzC.xzO> current in childPackages)
			{
				if (!childPackageMatches.ContainsKey(current.Key))
				{
					Guid key = current.Key;
					Jhw value = CreateMatch(key, packagesByName);
					childPackageMatches.Add(key, value);
				}
			}
			foreach (KeyValuePair<Guid, Jhw> current2 in new Dictionary<Guid, Jhw>(childPackageMatches))
			{
				if (!childPackages.ContainsKey(current2.Key))
				{
					childPackageMatches.Remove(current2.Key);
				}
			}
			return;
		}

		/// <summary>
		/// Q7Fp is enumerated twice, once for the emptiness check and once by DnAB, each pass
		/// reading the current selection.
		/// </summary>
		private void ImportPageFragmentFields()
		{
			if (FHt.jHD.F2en<string>(this.Q7Fp()))
			{
				this.x7FF().agK7().PageFragmentAnnotationFieldSet.DnAB(this.Q7Fp(), null, this.W7FR().agK7().PageFragmentAnnotationFieldSet, this.f73a());
			}
			return;
		}

		/// <summary>
		/// Runs when either the field names or the view names have a selection; both lists go to
		/// DnAB together with f7Fb().
		/// </summary>
		private void ImportDiagramObjectFields()
		{
			if (FHt.jHD.F2en<string>(this.t7FV()) || FHt.jHD.F2en<string>(this.p7FX()))
			{
				x7FF().agK7().DiagramObjectAnnotationFieldSet.DnAB(t7FV(), p7FX(), W7FR().agK7().DiagramObjectAnnotationFieldSet, f7Fb());
			}
			return;
		}

		/// <summary>
		/// For each id chosen to copy as new: the source package is copied into the client document
		/// keeping its jnjj() value, given a fresh id, registered and added, then CopyPackagesFrom
		/// is called with a one-entry map from the original id to the copy's id. A check-out
		/// refusal in a team project skips every copy.
		/// </summary>
		private void CopyPackagesAsNew()
		{
			if (FHt.jHD.IsEmpty(f7FW()))
			{
				return;
			}
			if (x7FF().Team.NqnW())
			{
				List<Guid> packageIds = new List<Guid>();
				packageIds.AddRange(f7FW());
				IEnumerable<Guid> checkedOutIds;
				if (wZK.cZN.OO68(this.Client, packageIds, false, out checkedOutIds) != Quaratia.Platform.AxDialogResult.OK)
				{
					return;
				}
			}
			foreach (Guid current in f7FW())
			{
				MzC.xzO original = this.W7FR().agK7().UnOh(current);
				MzC.xzO copy = (MzC.xzO)original.Copy(this.Client.bF35());
				copy.inj7(original.jnjj());
				// Every copy gets a new Guid, so a copy never collides with a destination package.
				// The id is registered with AddPackage before GnOT adds the package.
				copy.PackageId = Guid.NewGuid();
				x7FF().agK7().AddPackage(copy.PackageId);
				x7FF().agK7().GnOT(copy);
				Dictionary<Guid, Guid> dictionary = new Dictionary<Guid, Guid>();
				dictionary.Add(original.PackageId, copy.PackageId);
				Dictionary<Guid, Guid> pages = dictionary;
				x7FF().CopyPackagesFrom(this.W7FR(), new List<MzC.xzO>
				{
					original
				}, pages, new Dictionary<Guid, Guid>());
			}
			// Marks the client document returned by MF3x() clean after all copies.
			this.Client.MF3x().MarkClean();
			return;
		}

		/// <summary>
		/// The selected default styles are passed through Q2eO together with the selected custom
		/// styles.
		/// </summary>
		private void ImportStyles()
		{
			this.x7FF().agK7().StyleSheet.jnyQ(FHt.jHD.Q2eO<Err8.rrra>(this.e7FC()), this.CustomStyles, null);
		}

		private void ImportPageStyles()
		{
			this.x7FF().agK7().PageStyleSheet.OnGT(FHt.jHD.Q2eO<errH.zrrU>(this.T7Fz()), this.L7Sj());
		}

		/// <summary>
		/// Only the selected variable names are passed, together with the source variable set.
		/// </summary>
		private void ImportGlobalVariables()
		{
			this.x7FF().agK7().GlobalVariableSet.CY0X(this.v7Fa(), this.W7FR().agK7().GlobalVariableSet);
		}

		/// <summary>
		/// Each item is copied from the source; when the destination already holds an item with the
		/// same Id, the copy gets a new Guid before knOm adds it, so an existing id X is never
		/// reused.
		/// </summary>
		private void CopyItems()
		{
			if (FHt.jHD.IsEmpty(this.y7Fg()))
			{
				return;
			}
			foreach (Guid current in this.y7Fg())
			{
				olb.ElV item = (olb.ElV)this.W7FR().agK7().CnOS(current).Copy(this.Client.bF35());
				if (this.D7Fy().CnOS(item.Id) != null)
				{
					item.Id = Guid.NewGuid();
				}
				x7FF().agK7().knOm(item);
			}
			return;
		}

		#endregion

		/// <summary>
		/// One visited table is shared across all roots, so a package reachable from two selected
		/// roots is walked only once.
		/// </summary>
		private void CollectChildPackages(gD8.eDa project, ICollection packageIds, Dictionary<Guid, MzC.xzO> result, params string[] typeNameFilters)
		{
			Hashtable visited = new Hashtable();
			foreach (Guid packageId in packageIds)
			{
				AddChildPackages(project, packageId, result, visited, typeNameFilters);
			}
			return;
		}

		/// <summary>
		/// Walks depth first; a child whose fnrt() is not in the filters is neither recorded nor
		/// descended into, so its descendants are skipped even when they would match.
		/// </summary>
		private void AddChildPackages(gD8.eDa project, Guid packageId, Dictionary<Guid, MzC.xzO> result, Hashtable visited, params string[] typeNameFilters)
		{
			if (!visited.ContainsKey(packageId))
			{
				visited.Add(packageId, new object());
				foreach (Guid current in project.agK7().UnOh(packageId).nnrQ(true, false))
				{
					MzC.xzO child = project.agK7().UnOh(current);
					if (Array.IndexOf<string>(typeNameFilters, child.fnrt()) >= 0)
					{
						result[current] = child;
						this.AddChildPackages(project, current, result, visited, typeNameFilters);
					}
				}
			}
			return;
		}

		/// <summary>
		/// A unique-name match wins: when the name is in the index and the types agree, the match
		/// is ByUniqueName. Only when the name is absent does it look up the same id in the
		/// destination, giving ByPackageId. If the name is found but the type differs, no id lookup
		/// happens and the result is Add; any case that sets no Overwrite also ends as Add.
		/// </summary>
		private Jhw CreateMatch(Guid packageId, Hashtable packagesByName)
		{
			Jhw jhw = new Jhw();
			jhw.G7SZ(this.sourceProject.agK7().UnOh(packageId));
			if (packagesByName.ContainsKey(jhw.U7ST().jnjj()))
			{
				MzC.xzO byName = (MzC.xzO)packagesByName[jhw.U7ST().jnjj()];
				if (byName != null && byName.fnrt() == jhw.U7ST().fnrt())
				{
					jhw.U7Sw(byName);
					jhw.G7SD(Quaratia.Client.Import.MatchType.ByUniqueName);
					jhw.Action = Quaratia.Client.Import.ImportPackageAction.Overwrite;
				}
			}
			else
			{
				MzC.xzO byId = this.x7FF().agK7().UnOh(packageId);
				if (byId != null && byId.fnrt() == jhw.U7ST().fnrt())
				{
					jhw.U7Sw(byId);
					jhw.G7SD(Quaratia.Client.Import.MatchType.ByPackageId);
					jhw.Action = Quaratia.Client.Import.ImportPackageAction.Overwrite;
				}
			}
			if (jhw.Action != Quaratia.Client.Import.ImportPackageAction.Overwrite)
			{
				jhw.Action = Quaratia.Client.Import.ImportPackageAction.Add;
			}
			return jhw;
		}

		/// <summary>
		/// Add and Overwrite entries are listed under their destination ids (remapped through idMap
		/// when present) and passed to Dght.
		/// </summary>
		private void SelectImportedPackages(IEnumerable<KeyValuePair<Guid, Jhw>> matches, IDictionary<Guid, Guid> idMap)
		{
			List<object> list = new List<object>();
			foreach (KeyValuePair<Guid, Jhw> current in matches)
			{
				Guid key = current.Key;
				Jhw value = current.Value;
				if (value.Action == Quaratia.Client.Import.ImportPackageAction.Add || value.Action == Quaratia.Client.Import.ImportPackageAction.Overwrite)
				{
					Guid item = key;
					if (idMap.ContainsKey(key))
					{
						item = idMap[key];
					}
					list.Add(item);
				}
			}
			this.x7FF().Dght(list);
			return;
		}

		/// <summary>
		/// idMap maps a source id to the id it takes in the destination: a by-name Overwrite whose
		/// ids differ maps to the matched package's id, and an Add whose id already exists in the
		/// destination maps to a new Guid. referenceMap contains each Ignore match's source id
		/// mapped to its matched package's id, plus every idMap entry; the two sets of keys do not
		/// overlap because their Actions differ.
		/// </summary>
		private void ImportSelectedPackages(out IDictionary<Guid, Jhw> matches, out ArrayList packages, out IDictionary<Guid, Guid> idMap, out Dictionary<Guid, Guid> referenceMap)
		{
			matches = V731();
			idMap = new Dictionary<Guid, Guid>();
			foreach (KeyValuePair<Guid, Jhw> current in matches)
			{
				Jhw value = current.Value;
				if (value.Action == Quaratia.Client.Import.ImportPackageAction.Overwrite)
				{
					if (value.i7SV() == Quaratia.Client.Import.MatchType.ByUniqueName && value.U7ST().PackageId != value.k7SW().PackageId)
					{
						idMap[value.U7ST().PackageId] = value.k7SW().PackageId;
						continue;
					}
				}
				if (value.Action == Quaratia.Client.Import.ImportPackageAction.Add)
				{
					if (this.x7FF().agK7().UnOh(value.U7ST().PackageId) != null)
					{
						idMap.Add(value.U7ST().PackageId, Guid.NewGuid());
					}
				}
			}
			referenceMap = new Dictionary<Guid, Guid>();
			foreach (KeyValuePair<Guid, Jhw> current2 in matches)
			{
				Jhw value2 = current2.Value;
				if (value2.Action == Quaratia.Client.Import.ImportPackageAction.Ignore)
				{
					referenceMap.Add(value2.U7ST().PackageId, value2.k7SW().PackageId);
				}
			}
			foreach (KeyValuePair<Guid, Guid> current3 in idMap)
			{
				referenceMap.Add(current3.Key, current3.Value);
			}
			packages = new ArrayList();
			foreach (KeyValuePair<Guid, Jhw> current4 in matches)
			{
				Jhw value3 = current4.Value;
				if (value3.Action == Quaratia.Client.Import.ImportPackageAction.Add || value3.Action == Quaratia.Client.Import.ImportPackageAction.Overwrite)
				{
					packages.Add(value3.U7ST());
				}
			}
			this.x7FF().CopyPackagesFrom(this.W7FR(), packages, idMap, referenceMap);
			return;
		}

		private void CopyMasterTreeNodes(IDictionary<Guid, Jhw> matches, ArrayList packages, IDictionary<Guid, Guid> idMap, Dictionary<Guid, Guid> referenceMap, Hashtable packagesByName)
		{
			a9G.P9q sourceTree = this.W7FR().agK7().Region;
			a9G.P9q destinationTree = this.x7FF().agK7().Region;
			this.CopyTreeNodes(sourceTree, destinationTree, matches, packages, idMap, referenceMap, packagesByName);
			return;
		}

		private void CopySitemapNodes(IDictionary<Guid, Jhw> matches, ArrayList packages, IDictionary<Guid, Guid> idMap, Dictionary<Guid, Guid> referenceMap, Hashtable packagesByName)
		{
			fIG.OIq sourceTree = this.W7FR().agK7().Sitemap;
			fIG.OIq destinationTree = this.x7FF().agK7().Sitemap;
			this.CopyTreeNodes(sourceTree, destinationTree, matches, packages, idMap, referenceMap, packagesByName);
			return;
		}

		/// <summary>
		/// Walks up past ancestors whose value is an m9H.C9U to the first one that is not. A
		/// package ancestor is placed under its remapped id when matched, under the same-named
		/// destination package when the name is unique there, or else under the same id; with no
		/// destination node found, the tree root is used. A node is created from the source node's
		/// text and the package id, remapped through idMap, is attached to it.
		/// </summary>
		private void AddTreeNode(s9X.g9f node, Guid packageId, s91.ActionFolder sourceTree, s91.ActionFolder destinationTree, IDictionary<Guid, Guid> idMap, Hashtable packagesByName, IDictionary<Guid, Jhw> matches)
		{
			s9X.g9f parent = node.ParentNode;
			object obj = sourceTree.agJs(parent);
			while (obj is m9H.C9U)
			{
				parent = parent.ParentNode;
				obj = sourceTree.agJs(parent);
			}
			s9X.g9f destinationParent = null;
			if (obj is Guid)
			{
				Guid guid = (Guid)obj;
				MzC.xzO parentPackage = this.W7FR().agK7().UnOh(guid);
				if (matches.ContainsKey(guid))
				{
					Guid key = idMap.ContainsKey(guid) ? idMap[guid] : guid;
					destinationParent = destinationTree.SgJm(key);
				}
				else if (packagesByName.ContainsKey(parentPackage.jnjj()))
				{
					MzC.xzO existing = (MzC.xzO)packagesByName[parentPackage.jnjj()];
					destinationParent = destinationTree.SgJm(existing.PackageId);
				}
				else
				{
					destinationParent = destinationTree.SgJm(guid);
				}
			}
			if (destinationParent == null)
			{
				destinationParent = destinationTree.Tree;
			}
			string innerText = sourceTree.jgl8(node);
			destinationParent = destinationTree.Eglt(innerText, true, destinationParent);
			s9X.g9f newNode = destinationParent.pguy();
			Guid guid2 = idMap.ContainsKey(packageId) ? idMap[packageId] : packageId;
			destinationTree.LFif(newNode, guid2);
			return;
		}

		/// <summary>
		/// Only Add matches get new nodes, and only when the source tree is a KIJ.gIo or a9G.P9q;
		/// Overwrite matches keep the nodes already in the destination.
		/// </summary>
		private void CopyTreeNodes(fIG.OIq sourceTree, fIG.OIq destinationTree, IDictionary<Guid, Jhw> matches, ArrayList packages, IDictionary<Guid, Guid> idMap, Dictionary<Guid, Guid> referenceMap, Hashtable packagesByName)
		{
			s9X.g9f[] array = sourceTree.Tree.RguZ();
			for (int i = 0; i < array.Length; i++)
			{
				s9X.g9f node = array[i];
				object obj = sourceTree.agJs(node);
				if (obj is Guid)
				{
					Guid guid = (Guid)obj;
					if (matches.ContainsKey(guid) && matches[guid].Action == Quaratia.Client.Import.ImportPackageAction.Add)
					{
						if (sourceTree is KIJ.gIo || sourceTree is a9G.P9q)
						{
							this.AddTreeNode(node, guid, sourceTree as s91.ActionFolder, destinationTree as s91.ActionFolder, idMap, packagesByName, matches);
						}
					}
				}
			}
			return;
		}

		/// <summary>
		/// Runs the package import on a task runner in fixed order: ImportSelectedPackages builds
		/// the maps the later phases use, CopyPackages needs idMap and referenceMap, and the tree
		/// phases need the copied packages to exist.
		/// </summary>
		public class Das : Dgq.Cgu
		{
			private readonly rhO owner;

			public Das(rhO owner)
			{
				this.owner = owner;
			}

			protected override void bFIV()
			{
				IDictionary<Guid, Jhw> matches;
				ArrayList packages;
				IDictionary<Guid, Guid> idMap;
				Dictionary<Guid, Guid> referenceMap;

				// Each phase sets a status text and a progress percentage (5, 25, 35, 45, 70, 100)
				// before running.
				qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(206776)));
				DjDl(5d);
				B7o.O78.jq5V().NFIW();
				owner.ImportSelectedPackages(out matches, out packages, out idMap, out referenceMap);

				qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(206846)));
				DjDl(25d);
				B7o.O78.jq5V().NFIW();
				owner.CopyPackages(matches, packages, idMap, referenceMap);

				qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(206922)));
				DjDl(35d);
				B7o.O78.jq5V().NFIW();
				// Built after CopyPackages so that newly copied packages count in the unique-name
				// index, which both tree copies share.
				Hashtable packagesByName = owner.GetPackagesByUniqueName(owner.x7FF(), fraD.xraI.qESJ(13500));
				owner.CopySitemapNodes(matches, packages, idMap, referenceMap, packagesByName);

				qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(206962)));
				DjDl(45d);
				B7o.O78.jq5V().NFIW();
				owner.CopyMasterTreeNodes(matches, packages, idMap, referenceMap, packagesByName);

				qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(207008)));
				DjDl(70d);
				B7o.O78.jq5V().NFIW();
				owner.SelectImportedPackages(matches, idMap);

				qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(207050)));
				DjDl(100d);
				B7o.O78.jq5V().NFIW();
				owner.x7FF().MarkClean();
				return;
			}
		}
	}
}
