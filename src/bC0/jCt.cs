using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.Import;

namespace bC0
{
	/// <summary>
	/// Build C's import wizard: the step history, the choices the step pages make and the import
	/// run by Finish (build B holds it as ihC.rhO, the readable twin is MelsaVan.ImportTransaction).
	/// </summary>
	public class jCt
	{
		private Stack steps;
		private ImportSteps nextStep;
		private qoX.Dop importDocument;
		private qoX.Dop targetDocument;
		private Ppf.opO client;
		private List<Guid> selectedPageIds;
		private List<Guid> selectedMasterIds;
		private List<Guid> selectedAdaptiveViewIds;
		private IEnumerable<Guid> generatorConfigIds;
		private bool overwritePageFragments;
		private bool overwriteAnnotationFields;
		private bool importPublishNotes;
		private bool allowPublishUpdates;
		private List<Bxsc.sxsB> objectAnnotationViewItems;
		private List<Bxsc.sxsB> objectAnnotationFieldItems;
		private List<Bxsc.sxsB> pageFragmentItems;
		private List<Bxsc.sxsB> defaultStyleItems;
		private List<Bxsc.sxsB> customStyleItems;
		private List<Bxsc.sxsB> defaultPageStyleItems;
		private List<Bxsc.sxsB> customPageStyleItems;
		private List<Bxsc.sxsB> variableItems;
		private readonly global::Events.WeakEvent<EventArgs> nextStepChangedHandlers = new global::Events.WeakEvent<EventArgs>();
		private readonly global::Events.WeakEvent<EventArgs> currentStepChangedHandlers = new global::Events.WeakEvent<EventArgs>();
		private readonly global::Events.WeakEvent<EventArgs> finishedHandlers = new global::Events.WeakEvent<EventArgs>();

		public jCt()
		{
			steps = new Stack();
			selectedPageIds = new List<Guid>();
			selectedMasterIds = new List<Guid>();
			selectedAdaptiveViewIds = new List<Guid>();
			steps.Push(ImportSteps.SelectPages);
		}

		public Ppf.opO Client
		{
			private get
			{
				return client;
			}
			set
			{
				client = value;
			}
		}

		#region Events

		/// <summary>
		/// Raised when a step page sets the step that Next leads to (build B: F7S2/s7Sg), so the
		/// wizard updates its buttons.
		/// </summary>
		public event EventHandler NextStepChanged
		{
			add
			{
				nextStepChangedHandlers.Add(value, true);
			}
			remove
			{
				nextStepChangedHandlers.Remove(value);
			}
		}

		/// <summary>
		/// Raised when a step is pushed or popped (build B: c7SY/E7Sn), so the wizard shows the
		/// page of the new current step.
		/// </summary>
		public event EventHandler CurrentStepChanged
		{
			add
			{
				currentStepChangedHandlers.Add(value, true);
			}
			remove
			{
				currentStepChangedHandlers.Remove(value);
			}
		}

		/// <summary>
		/// Raised at the end of Finish, after the import ran.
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

		private void OnNextStepChanged(EventArgs e)
		{
			nextStepChangedHandlers.Raise(this, e);
		}

		private void OnCurrentStepChanged(EventArgs e)
		{
			currentStepChangedHandlers.Raise(this, e);
		}

		private void OnFinished(EventArgs e)
		{
			finishedHandlers.Raise(this, e);
		}

		#endregion

		#region Documents

		public qoX.Dop Rhi8()
		{
			return importDocument;
		}

		/// <summary>
		/// Rebuilds every name and style item list from the new import project, all unselected, so
		/// earlier choices on those lists are lost. Each default style list holds a single item.
		/// </summary>
		public void Shid(qoX.Dop value)
		{
			importDocument = value;
			VJc.ProjectDocument project = importDocument.Q09P();
			wxHE.VxHh objectFieldSet = project.DiagramObjectAnnotationFieldSet;
			objectAnnotationViewItems = objectFieldSet.tmId().Select(name => new Bxsc.sxsB(null, name, false)).ToList();
			objectAnnotationFieldItems = objectFieldSet.jmIH().umlo().Select(name => new Bxsc.sxsB(null, name, false)).ToList();
			pageFragmentItems = project.PageFragmentAnnotationFieldSet.jmIH().umlo().Select(name => new Bxsc.sxsB(null, name, false)).ToList();
			defaultStyleItems = new List<Bxsc.sxsB> { new Bxsc.sxsB(null, project.StyleSheet.DefaultStyle, false) };
			customStyleItems = project.StyleSheet.Styles.Select(style => new Bxsc.sxsB(null, style, false)).ToList();
			defaultPageStyleItems = new List<Bxsc.sxsB> { new Bxsc.sxsB(null, project.PageStyleSheet.DefaultStyle, false) };
			customPageStyleItems = project.PageStyleSheet.Styles.Select(style => new Bxsc.sxsB(null, style, false)).ToList();
			variableItems = project.GlobalVariableSet.Psj8().Select(name => new Bxsc.sxsB(null, name, false)).ToList();
		}

		public qoX.Dop khiH()
		{
			return targetDocument;
		}

		public void vhiF(qoX.Dop value)
		{
			targetDocument = value;
		}

		#endregion

		#region Steps

		public ImportSteps zhic()
		{
			return nextStep;
		}

		public void ihiN(ImportSteps value)
		{
			nextStep = value;
			OnNextStepChanged(EventArgs.Empty);
		}

		private ImportSteps CurrentStep
		{
			get
			{
				return (ImportSteps)steps.Peek();
			}
		}

		/// <summary>
		/// Next is possible only when a next step has been set that differs from the current one.
		/// </summary>
		public bool bhiY()
		{
			return nextStep != CurrentStep;
		}

		/// <summary>
		/// The first step always stays on the stack, so Back never empties it.
		/// </summary>
		public bool Yhir()
		{
			return steps.Count > 1;
		}

		/// <summary>
		/// The summary is not reachable from the page or master selection steps, nor from the
		/// summary itself.
		/// </summary>
		public bool Jhg3()
		{
			ImportSteps step = CurrentStep;
			return step != ImportSteps.SelectPages && step != ImportSteps.SelectMasters && step != ImportSteps.ImportSummary;
		}

		/// <summary>
		/// Pushes the summary without clearing the history, so Back returns to the step the user
		/// came from.
		/// </summary>
		public void Ghal()
		{
			steps.Push(ImportSteps.ImportSummary);
			OnCurrentStepChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Finish is never pushed; reaching it runs the import instead.
		/// </summary>
		public void shaZ()
		{
			if (nextStep == ImportSteps.Finish)
			{
				Finish();
				return;
			}
			steps.Push(nextStep);
			OnCurrentStepChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The popped step becomes the next step, so Next after Back returns to where the user was.
		/// </summary>
		public void whaC()
		{
			nextStep = CurrentStep;
			steps.Pop();
			OnCurrentStepChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The page of the current step. The review and generator config steps have no build C
		/// page in the tree yet, and Finish has none, so those give null.
		/// </summary>
		public GnV.JnP Phab()
		{
			switch (CurrentStep)
			{
				case ImportSteps.SelectPages:
					return new ajH.Ujd(this);
				case ImportSteps.SelectMasters:
					return new lCf.XCO(this);
				case ImportSteps.ImportNotes:
					return new PageAnnotationFieldsStep(this);
				case ImportSteps.ImportFieldSet:
					return new WidgetAnnotationFieldsStep(this);
				case ImportSteps.ImportPageStyles:
					return new ImportStylesStep(this);
				case ImportSteps.ImportStyles:
					return new WjQ.VjA(this);
				case ImportSteps.ImportVariables:
					return new wja.Dju(this);
				case ImportSteps.ImportGuides:
					return new QCJ.WCk(this);
				case ImportSteps.ImportAdaptiveViewSets:
					return new oCV.hCP(this);
				case ImportSteps.ImportSummary:
					return new ImportSummaryStep(this);
			}
			return null;
		}

		#endregion

		#region Selections

		public IEnumerable<Guid> Chij()
		{
			return selectedPageIds;
		}

		public void ShiL(IEnumerable<Guid> value)
		{
			selectedPageIds = new List<Guid>(value);
		}

		public IEnumerable<Guid> uhgw()
		{
			return selectedMasterIds;
		}

		public void zhgt(IEnumerable<Guid> value)
		{
			selectedMasterIds = new List<Guid>(value);
		}

		public IEnumerable<Guid> ahiQ()
		{
			return selectedAdaptiveViewIds;
		}

		/// <summary>
		/// Copies the sequence, so later changes to the caller's collection do not reach the import.
		/// </summary>
		public void YhiG(IEnumerable<Guid> value)
		{
			selectedAdaptiveViewIds = new List<Guid>(value);
		}

		/// <summary>
		/// The generator configurations the generator config step picked (build B: o7FG/i7FO);
		/// stored as given.
		/// </summary>
		public IEnumerable<Guid> rhi3()
		{
			return generatorConfigIds;
		}

		public void shi1(IEnumerable<Guid> value)
		{
			generatorConfigIds = value;
		}

		public bool QhiI()
		{
			return importPublishNotes;
		}

		public void Jhil(bool value)
		{
			importPublishNotes = value;
		}

		public bool YhiC()
		{
			return allowPublishUpdates;
		}

		public void Rhib(bool value)
		{
			allowPublishUpdates = value;
		}

		#endregion

		#region Items

		public List<Bxsc.sxsB> bhiM()
		{
			return pageFragmentItems;
		}

		public bool Vhi0()
		{
			return overwritePageFragments;
		}

		public void yhiv(bool value)
		{
			overwritePageFragments = value;
		}

		public List<Bxsc.sxsB> nhaj()
		{
			return objectAnnotationFieldItems;
		}

		public List<Bxsc.sxsB> ahiw()
		{
			return objectAnnotationViewItems;
		}

		public bool Whgq()
		{
			return overwriteAnnotationFields;
		}

		public void lhg4(bool value)
		{
			overwriteAnnotationFields = value;
		}

		public List<Bxsc.sxsB> phi4()
		{
			return defaultPageStyleItems;
		}

		public List<Bxsc.sxsB> Nhix()
		{
			return customPageStyleItems;
		}

		public List<Bxsc.sxsB> rhim()
		{
			return defaultStyleItems;
		}

		public List<Bxsc.sxsB> OhiJ()
		{
			return customStyleItems;
		}

		public List<Bxsc.sxsB> ohig()
		{
			return variableItems;
		}

		private static IEnumerable<string> SelectedNames(List<Bxsc.sxsB> items)
		{
			return items.Where(item => item.Selected).Select(item => item.lmmb());
		}

		#endregion

		#region Import

		/// <summary>
		/// Fields, variables and adaptive view sets are imported here. The style and page style
		/// imports, the copies and the package import of build B's Finish are not in yet. The
		/// target is then flushed and refreshed, with its two trees, as in B's Finish.
		/// </summary>
		public void Finish()
		{
			ImportPageFragments();
			ImportAnnotationFields();
			ImportVariables();
			ImportAdaptiveViews();
			targetDocument.FlushPending();
			targetDocument.o0d9();
			targetDocument.Q09P().Sitemap.v01p();
			targetDocument.Q09P().Sitemap.k01X();
			targetDocument.Q09P().DefaultConfiguration.v01p();
			targetDocument.Q09P().DefaultConfiguration.k01X();
			OnFinished(EventArgs.Empty);
		}

		private void ImportVariables()
		{
			targetDocument.Q09P().GlobalVariableSet.Msjl(SelectedNames(variableItems), importDocument.Q09P().GlobalVariableSet);
		}

		private void ImportPageFragments()
		{
			if (SelectedNames(pageFragmentItems).Any())
			{
				// Page fragments have no views; wmIC lists both name sequences, so an empty one
				// stands where build B passes null.
				targetDocument.Q09P().PageFragmentAnnotationFieldSet.wmIC(SelectedNames(pageFragmentItems), Enumerable.Empty<string>(), importDocument.Q09P().PageFragmentAnnotationFieldSet, overwritePageFragments);
			}
		}

		/// <summary>
		/// Runs when either field names or view names are selected.
		/// </summary>
		private void ImportAnnotationFields()
		{
			if (SelectedNames(objectAnnotationFieldItems).Any() || SelectedNames(objectAnnotationViewItems).Any())
			{
				targetDocument.Q09P().DiagramObjectAnnotationFieldSet.wmIC(SelectedNames(objectAnnotationFieldItems), SelectedNames(objectAnnotationViewItems), importDocument.Q09P().DiagramObjectAnnotationFieldSet, overwriteAnnotationFields);
			}
		}

		/// <summary>
		/// Adds the chosen adaptive view sets. A set whose id already exists in the target gets a
		/// new id instead of replacing the existing set.
		/// </summary>
		private void ImportAdaptiveViews()
		{
			foreach (Guid setId in selectedAdaptiveViewIds)
			{
				gmu.Cmq set = (gmu.Cmq)importDocument.Q09P().KmTz(setId).Copy(Client.PCAU().Q09P());
				if (targetDocument.Q09P().KmTz(set.Id) != null)
				{
					set.Id = Guid.NewGuid();
				}
				targetDocument.Q09P().Bm0B(set);
			}
		}

		#endregion
	}
}
