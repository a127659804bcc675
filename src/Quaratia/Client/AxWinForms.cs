/*
 * Implements part of the desktop client that owns the active workspace view, the registered
 * components and view controllers, and the once-a-day update and license checks. The process-wide
 * current client is held in kTk, and every ShowView, ActivateView and RefreshView call makes this
 * instance current before it applies a view change. Components and controllers that are added get
 * this client as their owner, and their commands are registered with dTb. When an external
 * application reports that it is ready, the update check runs and then the license check.
 */
using System;
using System.IO;
using Quaratia.Client.Commands;
using Quaratia.Client.Components;
using Quaratia.Client.Contracts;
using Quaratia.Client.Diagrams;
using Quaratia.Client.Diagrams.XamDiagram;
using Quaratia.Client.Hosting;
using Quaratia.Client.Input;
using Quaratia.Client.Notifications;
using Quaratia.Client.Services;
using Quaratia.Client.Updates;
using Quaratia.Client.Views;
using Quaratia.DataModels;
using Quaratia.Platform;
using Quaratia.Platform.Collections;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Dialogs;
using Quaratia.Platform.Licensing;
using Quaratia.Platform.Plugins;
using Quaratia.Platform.UserSettings;
using Quaratia.Localization;

namespace Quaratia.Client
{
	public abstract partial class AxWinForms : IClient
	{
		/// <summary>
		/// Runs when update checks are turned on or the build is a beta. It asks for updates only
		/// when more than 24 hours have passed since the stored check time, which is kept in ticks.
		/// </summary>
		public static void CheckForBetaUpgrades()
		{
			if (!UpdatePreferences.CheckForUpdate && !Configurations.IsBeta)
			{
				return;
			}
			TimeSpan sinceLastCheck = new TimeSpan(DateTime.UtcNow.Ticks - UpdatePreferences.LastUpdateCheckTime);
			if (sinceLastCheck.TotalHours > 24.0)
			{
				UpdateChecker.CheckForUpdates(false);
			}
		}

		/// <summary>
		/// If the stored time is later than the current time, it is reset to zero so the next step
		/// sees a large gap and refreshes. For example, with 25 hours elapsed the license is
		/// refreshed and the time is stamped, and with 23 hours nothing happens. The stamp is
		/// written only after RefreshLicense returns.
		/// </summary>
		public static void CheckForLicenseUpdate()
		{
			if (LicenseStatus.IsLicenseCheckDisabled())
			{
				return;
			}
			if (DateTime.UtcNow.Ticks < UpdatePreferences.LastLicenseUpdateTime)
			{
				UpdatePreferences.LastLicenseUpdateTime = 0L;
			}
			TimeSpan sinceLastUpdate = new TimeSpan(DateTime.UtcNow.Ticks - UpdatePreferences.LastLicenseUpdateTime);
			if (sinceLastUpdate.TotalHours > 24.0)
			{
				LicenseClient.RefreshLicense(true, true);
				UpdatePreferences.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
			}
		}

		private static void App_ApplicationExit(object sender, object e)
		{
			GTu.Hide();
		}

		private static void Websocket_ExternalApplicationReady(object sender, object e)
		{
			CheckForBetaUpgrades();
			CheckForLicenseUpdate();
		}

		protected NotifyTaskbarIconManager NotifyIconManager
		{
			get
			{
				return bTK;
			}
			set
			{
				bTK = value;
			}
		}

		public IXamController XamController
		{
			get
			{
				return mTl;
			}
			private set
			{
				mTl = value;
			}
		}

		public IDocumentView ActiveDocumentView
		{
			get
			{
				return tTa;
			}
			set
			{
				tTa = value;
			}
		}

		private void InitializeClient()
		{
		}

		protected virtual IDiagramEditorView CreateDiagramEditor()
		{
			ControlHostManager hostManager = HostManager;
			return (IDiagramEditorView)hostManager.GetControlFromActiveHost(new ControlSelector<object>(SelectDiagramEditor));
		}

		/// <summary>
		/// A NullReferenceException from the host lookup is rethrown with the editor state, the
		/// selected diagram and its state text added, so the failure can be diagnosed.
		/// </summary>
		protected virtual object CreateDiagramView()
		{
			object view = null;
			try
			{
				ControlHostManager hostManager = HostManager;
				view = hostManager.GetControlFromActiveHost(new ControlSelector<object>(SelectDiagramView));
			}
			catch (NullReferenceException ex)
			{
				DiagramModel diagram = ActiveView.EditorState.SelectedDiagram;
				IStatefulDiagram statefulDiagram = diagram as IStatefulDiagram;
				string state;
				// A diagram without IStatefulDiagram, or one whose GetState returns null, gets a
				// fixed placeholder text in place of its state.
				if (statefulDiagram == null)
				{
					state = EncodedStrings.Get(8238);
				}
				else
				{
					object diagramState = statefulDiagram.GetState();
					state = diagramState?.ToString() ?? EncodedStrings.Get(8288);
				}
				throw new Exception(string.Format(EncodedStrings.Get(8354), ActiveView.EditorState, diagram, state), ex);
			}
			return view;
		}

		public void ShowView(IWorkspaceView view = null)
		{
			SetCurrent(this);
			if (view != null)
			{
				ActiveView = view;
			}
			// SkipControlledEditor is passed so the editor controlled by this client is not
			// handled. If no view is given, the current ActiveView is kept.
			ApplyViewChange(new ViewChangeOptions(ViewChangeOptions.HandlingType.SkipControlledEditor));
		}

		public void ActivateView(IWorkspaceView view, ViewChangeOptions options = null)
		{
			SetCurrent(this);
			// A null view falls back to DiagramController, and a null options value becomes
			// HandlingType.None.
			ActiveView = view ?? DiagramController;
			ApplyViewChange(options ?? new ViewChangeOptions(ViewChangeOptions.HandlingType.None));
		}

		public void RefreshView()
		{
			SetCurrent(this);
			ApplyViewChange(new ViewChangeOptions(ViewChangeOptions.HandlingType.None));
		}

		public bool IsCurrentDiagramOpen(DiagramModel diagram)
		{
			// Returns false at once when the diagram is not the one selected in the active view's
			// editor state. Only the current diagram is asked whether it is open.
			if (CurrentDiagram != diagram)
			{
				return false;
			}
			return diagram.IsOpen();
		}

		public DiagramModel CurrentDiagram
		{
			get
			{
				return ActiveView.EditorState.SelectedDiagram;
			}
		}

		/// <summary>
		/// Returns null when kTk yields no target.
		/// </summary>
		public static AxWinForms Current
		{
			get
			{
				AxWinForms client;
				if (!kTk.TryGetTarget(out client))
				{
					return null;
				}
				return client;
			}
		}

		/// <summary>
		/// The argument is cast to AxWinForms, so passing another type throws InvalidCastException.
		/// </summary>
		public static void SetCurrent(object client)
		{
			kTk.SetTarget((AxWinForms)client);
		}

		public IWorkspaceView ActiveView
		{
			get
			{
				return fT7;
			}
			// Assigning the same view again does nothing, so no change events fire.
			// OnActiveViewChanged runs before ITo is raised.
			private set
			{
				if (fT7 == value)
				{
					return;
				}
				fT7 = value;
				OnActiveViewChanged();
				ITo.Raise(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns null for a null page and for a page whose diagram is not a PageDiagram.
		/// GetPageSize follows the same rule.
		/// </summary>
		public Guid? GetAdaptiveViewSetId(PageNode page)
		{
			if (page == null)
			{
				return null;
			}
			PageDiagram diagram = GetDiagram(page, null) as PageDiagram;
			if (diagram != null)
			{
				return diagram.AdaptiveViewSetId;
			}
			return null;
		}

		public PageSize? GetPageSize(PageNode page)
		{
			if (page == null)
			{
				return null;
			}
			PageDiagram diagram = GetDiagram(page, null) as PageDiagram;
			if (diagram != null)
			{
				return diagram.Size;
			}
			return null;
		}

		/// <summary>
		/// Each new component is given this client before its commands are registered with dTb.
		/// </summary>
		private void OnComponentAdded(object sender, ItemEventArgs<IComponentClient> e)
		{
			IComponentClient component = e.Value;
			component.Client = this;
			foreach (ClientCommand command in component.GetCommandSet().GetCommands())
			{
				dTb.Register(command);
			}
		}

		private void InitializeDefaultComponents()
		{
			// The document view component is subscribed to Changed before it is added, so its
			// changes refresh the main view from the start.
			CTD = new DesignerComponent();
			Components.Add(CTD);
			DocumentViewComponent documentView = new DocumentViewComponent();
			documentView.Changed += new EventHandler<DocumentViewEventArgs>(OnDocumentViewChanged);
			Components.Add(documentView);
			ActiveDocumentView = documentView;
		}

		private void OnDocumentViewChanged(object sender, DocumentViewEventArgs e)
		{
			// Changes that arrive before a main view is set are ignored.
			IMainView mainView = MainView;
			if (mainView != null)
			{
				mainView.RefreshDocumentView();
			}
		}

		private void OnXamControllerAdded(object sender, ItemEventArgs<IXamController> e)
		{
			IXamController controller = e.Value;
			controller.Client = this;
			// Keys map to the controller added last, so a later controller that handles the same
			// key takes it over. Each added controller also becomes the active one.
			foreach (string key in controller.GetHandledKeys())
			{
				zTj[key] = controller;
			}
			Controller.ActiveXamController = controller;
			foreach (ClientCommand command in controller.GetCommandSet().GetCommands())
			{
				dTb.Register(command);
			}
		}

		public ControlHostManager HostManager
		{
			get
			{
				return WTC;
			}
		}

		public ServiceRegistry Services
		{
			get
			{
				return rTR;
			}
		}

		public void SetAllowSingleKeyShortcuts(bool allow)
		{
			// The setting is stored first so that RefreshShortcuts rebuilds the shortcuts with the
			// new value.
			ClientSettings.AllowSingleKeyShortcuts = allow;
			dTb.RefreshShortcuts();
		}

		public IInputHandler InputHandler
		{
			get
			{
				return zTF;
			}
		}

		public IMainView MainView
		{
			get
			{
				return XT6;
			}
			private set
			{
				XT6 = value;
			}
		}

		public void ActivateMainView()
		{
			MainView.Activate();
		}

		protected void SetMainView(IMainView view)
		{
			MainView = view;
		}

		public void RestoreLayout()
		{
			// The layout is restored before the main view applies it, and MainView must already be
			// set.
			GetLayoutManager().Restore(true, false);
			MainView.ApplyLayout();
		}

		public ProjectBase Project
		{
			get
			{
				return pTP;
			}
		}

		public ProjectDocumentSettings DocumentSettings
		{
			get
			{
				return Project.DocumentSettings;
			}
		}

		public DocumentConfigInfo DocumentConfig
		{
			get
			{
				return Project.GetDocumentConfig();
			}
		}

		public double DocumentBaseDpi
		{
			get
			{
				// Uses 72 when the project has no document config. Otherwise it uses the config's
				// base DPI.
				if (DocumentConfig == null)
				{
					return 72.0;
				}
				return DocumentConfig.GetBaseDpi();
			}
		}

		public static string ManagerConfigurationFile
		{
			get
			{
				return Path.Combine(AppHost.Current.Paths.ConfigurationDirectory, Localizer.GetString(EncodedStrings.Get(8550)) + EncodedStrings.Get(8570));
			}
		}

		string IClient.ManagerConfigurationFile
		{
			get
			{
				return ManagerConfigurationFile;
			}
		}

		public string PluginFile
		{
			get
			{
				return Path.Combine(AppHost.Current.Paths.PluginDirectory, EncodedStrings.Get(8580));
			}
		}

		public IAxControlHost ControlHost
		{
			get
			{
				return GTL;
			}
			set
			{
				if (GTL != value)
				{
					GTL = value;
					OnControlHostChanged(EventArgs.Empty);
				}
			}
		}

		public NotifyingCollection<IComponentClient> Components
		{
			get
			{
				return oT5;
			}
		}

		public NotifyingCollection<IComponentDescription> ComponentDescriptions
		{
			get
			{
				return bT4;
			}
		}

		public NotifyingCollection<IXamController> XamControllers
		{
			get
			{
				return pT8;
			}
		}

		public DiagramXamController DiagramController
		{
			get
			{
				// Assumes the first registered controller is a DiagramXamController. The cast
				// throws if it is another type, and indexing fails if none is registered.
				return (DiagramXamController)XamControllers[0];
			}
		}

		public object DiagramEditor
		{
			get
			{
				return DiagramController.Editor;
			}
		}

		public IDiagramEditor Editor
		{
			get
			{
				return DiagramController.Editor;
			}
		}

		public ClientController Controller
		{
			get
			{
				return hTJ;
			}
		}

		public Capabilities Capabilities
		{
			get
			{
				return kTq;
			}
			// The change hook runs only when the new value differs from the current one, as in
			// ControlHost.
			set
			{
				if (kTq != value)
				{
					kTq = value;
					OnCapabilitiesChanged(EventArgs.Empty);
				}
			}
		}

		public ExtensionManager Extensions
		{
			get
			{
				return VT2;
			}
		}

		/// <summary>
		/// Returns without action unless the user answers Yes to the prompt.
		/// </summary>
		private void SaveProjectCopy(string sourceFile)
		{
			if (AppHost.Current.ShowMessage(Localizer.GetString(EncodedStrings.Get(8612)), Localizer.GetString(EncodedStrings.Get(9086)), AxMessageBoxButtons.YesNo, AxMessageBoxIcon.Question) != AxDialogResult.Yes)
			{
				return;
			}
			FileSaveDialogModel dialog = new FileSaveDialogModel();
			// Any failure to read the source path is ignored, and the dialog then opens without a
			// preset folder or name.
			try
			{
				FileInfo sourceInfo = new FileInfo(sourceFile);
				dialog.SetDirectory(sourceInfo.Directory.FullName);
				dialog.FileName = sourceInfo.Name;
			}
			catch
			{
			}
			dialog.SetFilters(new string[]
			{
				Localizer.GetString(EncodedStrings.Get(9116)),
				FileFilters.AllFiles
			});
			// Repeats until the user cancels or picks a target that differs from the source.
			// Choosing the source path shows a warning and reopens the dialog.
			while (AppHost.Current.ShowDialog(dialog) == AxDialogResult.OK)
			{
				string targetFile = dialog.FileName;
				if (targetFile != sourceFile)
				{
					mLv8(sourceFile, targetFile);
					return;
				}
				AppHost.Current.ShowMessage(Localizer.GetString(EncodedStrings.Get(9148)), Localizer.GetString(EncodedStrings.Get(9272)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Exclamation);
			}
		}
	}
}
