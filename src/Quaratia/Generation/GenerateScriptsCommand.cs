/*
 * Runs script generation for a project as a background command. GoNow holds a busy indicator and a
 * garbage-collection suppression scope for the whole run, and nested finally blocks release both
 * however it exits. Within them it creates and prepares a ScriptGenerator and runs a
 * specialization ByteCodeGenerator whose data feeds the ScriptCompiler. It then starts the
 * compiler and generates while the generator context is suspended, runs a second ByteCodeGenerator
 * on the compiler's specification and registers the build. Compiler step events drive the caption,
 * the progress and cancellation.
 */
using Quaratia.ProjectDocument;
using Quaratia.Specialization;
using Quaratia.Translation;
using Quaratia.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Localization;

namespace Quaratia.Generation
{
	public class GenerateScriptsCommand : BackgroundCommand
	{
		private readonly ScriptGenerationData m_generationData;

		private readonly ProjectData m_project;

		public GenerateScriptsCommand(IProjectSource project, ScriptGenerationData generationData)
		{
			// The cast throws if the source is not a ProjectData.
			m_project = (ProjectData)project;
			m_generationData = generationData;
		}

		private void AdvanceProgress()
		{
			// Adds one unit, so a progress of 3.0 becomes 4.0.
			SetProgress(Progress + 1.0);
		}

		private void PrepareGenerator(ScriptGenerator generator)
		{
			// HandleRepeatUpdates runs before Spec reads the generation data.
			m_generationData.HandleRepeatUpdates();
			generator.Spec(m_generationData);
		}

		protected override void GoNow()
		{
			BusyIndicator.Begin();
			DisposableScope collectionScope = ApplicationServices.Instance.Runtime.SuppressCollection(Quaratia.GarbageCollection.GCLevel.Normal);
			try
			{
				// Pairs with BusyIndicator.Begin above; exceptions from End are swallowed so they
				// cannot replace an exception already leaving the try.
				DisposableScope busyScope = new DisposableScope(delegate
				{
					try
					{
						BusyIndicator.End();
					}
					catch
					{
					}
				}, null);
				try
				{
					SetCaption(Localizer.Translate(StringTable.Get(77904)));
					// Pumps events after the caption is set, before the generator is built.
					ApplicationServices.Instance.Runtime.ProcessEvents();
					ScriptGenerator generator = m_project.CreateScriptGenerator();
					PrepareGenerator(generator);
					ScriptCompiler compiler = new ScriptCompiler();
					compiler.Options = generator.Options;
					compiler.Environment = EnvironmentFactory.Create(generator.Context);
					ByteCodeGenerator specializationGenerator = new ByteCodeGenerator();
					specializationGenerator.Seed = generator.Seed;
					specializationGenerator.BuildIdentifier = m_project.BuildIdentifier;
					specializationGenerator.StartingOffset = generator.StartingOffset;
					specializationGenerator.Specification = new ProjectSpecialization();
					specializationGenerator.Generate();
					// The compiler receives this data before the error check, but an error ends
					// the run before the compiler starts; that return still passes through both
					// finally blocks.
					compiler.SpecializationData = specializationGenerator.SpecializationData;
					if (!CheckGeneration(specializationGenerator))
					{
						return;
					}
					ByteCodeGenerator outputGenerator = new ByteCodeGenerator();
					outputGenerator.Seed = generator.Seed;
					outputGenerator.BuildIdentifier = m_project.BuildIdentifier;
					outputGenerator.LoggingSettings = generator.LoggingSettings;
					outputGenerator.StartingOffset = generator.StartingOffset;
					// Subscribed before Start so each step raised from here on reports its caption
					// and progress and checks for cancellation.
					compiler.StepStarted += new EventHandler(OnCompilerStepStarted);
					if (!compiler.Start())
					{
						OnFailed(EventArgs.Empty);
					}
					// Generate runs inside the suspend scope, which the finally releases even if
					// Generate throws.
					IDisposable suspendScope = generator.Context.Suspend(true);
					try
					{
						if (!compiler.Generate())
						{
							OnFailed(EventArgs.Empty);
						}
					}
					finally
					{
						suspendScope?.Dispose();
					}
					// Uses the compiler's output specification, so this has to follow
					// compiler.Generate.
					outputGenerator.Specification = compiler.Specification;
					if (!outputGenerator.Generate())
					{
						OnFailed(EventArgs.Empty);
					}
					try
					{
						// A failure to register is logged as a warning naming the build identifier
						// and does not fail the command.
						ApplicationServices.Instance.Runtime.RegisterBuild(m_project.BuildIdentifier);
					}
					catch
					{
						ApplicationServices.Instance.LogWarning(Localizer.Format(StringTable.Get(77978), new object[] { m_project.BuildIdentifier }));
					}
				}
				finally
				{
					busyScope?.Dispose();
				}
			}
			finally
			{
				collectionScope?.Dispose();
			}
		}

		private bool CheckGeneration(ByteCodeGenerator generator)
		{
			if (!generator.HasErrors)
			{
				return true;
			}
			ApplicationServices.Instance.ShowError(Localizer.Translate(StringTable.Get(78266)), Localizer.Translate(StringTable.Get(78604)));
			return false;
		}

		/// <summary>
		/// Expects at least one name: the first is appended alone, each later one follows the 13712
		/// separator, and the 1512 string ends the result.
		/// </summary>
		private string JoinNames(IEnumerable<string> names)
		{
			StringBuilder stringBuilder = new StringBuilder();
			List<string> list = new List<string>(names);
			stringBuilder.Append(list[0]);
			for (int i = 1; i < list.Count; i++)
			{
				stringBuilder.Append(StringTable.Get(13712));
				stringBuilder.Append(list[i]);
			}
			stringBuilder.Append(StringTable.Get(1512));
			return stringBuilder.ToString();
		}

		private void OnCompilerStepStarted(object sender, EventArgs e)
		{
			ScriptCompiler compiler = (ScriptCompiler)sender;
			SetCaption(compiler.Caption);
			SetProgress(compiler.Progress);
			ApplicationServices.Instance.Runtime.ProcessEvents();
			// Checked after ProcessEvents on every step; setting compiler.Cancelled is how a
			// cancel request reaches the compiler.
			if (CancellationRequested)
			{
				compiler.Cancelled = true;
			}
		}
	}
}
