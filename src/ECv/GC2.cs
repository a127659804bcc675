/*
 * Builds an import step that lists each page of the current project in a selectable table and, on
 * import, links the checked pages into the import context. The constructor sets restrictions and
 * the context, then Load builds a three-column table with one row per page, pre-checks rows whose
 * page id is already linked, and records each row's page id. Four buttons and a row-click handler
 * switch the first column's label between the checked and unchecked strings. ExecuteImport reads
 * those labels back and passes the matching page ids to AddLinks, so the label text is the only
 * selection state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

using Quaratia;
using Quaratia.Client.Import;
using Quaratia.Import;
using Quaratia.Main;
using Quaratia.Model;
using Quaratia.Model.Basic;
using Quaratia.Model.Interface;
using Quaratia.Utils;
using Quaratia.Utils.Extensions;
using Quaratia.Utils.Safe;

using Actions = Quaratia.Model.Actions;
using Quaratia.Platform;

namespace ECv
{
  public class GC2 : BaseImportProvider, ISupportsNotes
  {
	  private DisplayTable m_availableFilesList;
	  private readonly IImportContext m_context;
	  /// <summary>
	  /// Maps each table row to the page id it shows. Load fills it right after adding each row,
	  /// and ExecuteImport needs an entry for every checked row or the lookup throws.
	  /// </summary>
	  private readonly Dictionary<ImportFileConfig, Guid> m_pageIdByConfig = new Dictionary<ImportFileConfig, Guid>();
	  
	  public GC2(IImportContext context)
	  {
		  RestrictToProjectTypes(new QuaratiaProjectType[1]
		  {
			  QuaratiaProjectType.Prototype
		  });
		  RestrictToStyleTypes(new QuaratiaProjectType[2]
		  {
			  QuaratiaProjectType.Prototype,
			  QuaratiaProjectType.Template
		  });
		  RestrictDisplayBudget(15.0);
		  // The context must be set before Load, because Load reads the project and linked pages
		  // through GetContext.
		  m_context = context;
		  Load();
	  }

	  public IImportContext GetContext()
	  {
		  return m_context;
	  }

	  public override string Title => "GC2";

	  public override string Description => "Stellt die GC2 Botschaft als interaktiven Quaratia Prototyp zur Verfügung";

	  public override void ExecuteImport()
	  {
		  IImportContext context = GetContext();
		  // A row counts as selected only when its first label equals ImportStrings.Checked
		  // exactly. Where and Select are lazy, so the labels are read when AddLinks enumerates
		  // the sequence.
		  context.AddLinks(m_availableFilesList.Items.Where((ImportFileConfig configuration) => ((Label) configuration.Get(0)).Text == ImportStrings.Checked).Select((ImportFileConfig configuration) => m_pageIdByConfig[configuration]));
	  }

	  private void Load()
    {
      m_availableFilesList = new DisplayTable();
      m_availableFilesList.Header = new string[3]
      {
         ImportStrings.Select,
         ImportStrings.FileColumn,
         ImportStrings.LastModifiedColumn
      };
      m_availableFilesList.SetColumnSize(new SizeDescriptor(1.0, 0.0, 0.0, 0.0));
      m_availableFilesList.ItemClick += OnFileRowClicked;
	  
      ContainerButton containerButton1 = new ContainerButton(ImportStrings.Select);
      // Checks only the rows that pass the table's current filter. SelectAll below checks every
      // row regardless of filter.
      containerButton1.Click += (sender, e) =>
      {
        IEnumerator<ImportFileConfig> enumerator = m_availableFilesList.GetFilteredItems().GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            ImportFileConfig configuration = enumerator.Current;
            ((Label) configuration.Get(0)).Text = ImportStrings.Checked;
          }
        }
        finally
        {
          if (enumerator != null)
            enumerator.Dispose();
        }
      };
	   
	  ContainerButton containerButton2 = new ContainerButton(ImportStrings.SelectAll);
      containerButton2.Click += (sender, e) =>
      {
        IEnumerator<ImportFileConfig> enumerator = m_availableFilesList.Items.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            ImportFileConfig configuration = enumerator.Current;
            ((Label) configuration.Get(0)).Text = ImportStrings.Checked;
          }
        }
        finally
        {
          if (enumerator != null)
            enumerator.Dispose();
        }
      };
      
      ContainerButton containerButton3 = new ContainerButton(ImportStrings.DeselectAll);
      containerButton3.Click += (sender, e) =>
      {
        IEnumerator<ImportFileConfig> enumerator = m_availableFilesList.Items.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            ImportFileConfig configuration = enumerator.Current;
            ((Label) configuration.Get(0)).Text = ImportStrings.Unchecked;
          }
        }
        finally
        {
          if (enumerator != null)
            enumerator.Dispose();
        }
      };
      
      ContainerButton containerButton4 = new ContainerButton(ImportStrings.Deselect);
      // Unchecks only the filtered rows, the counterpart of the Select button.
      containerButton4.Click += (sender, e) =>
      {
        IEnumerator<ImportFileConfig> enumerator = m_availableFilesList.GetFilteredItems().GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            ImportFileConfig configuration = enumerator.Current;
            ((Label) configuration.Get(0)).Text = ImportStrings.Unchecked;
          }
        }
        finally
        {
          if (enumerator != null)
            enumerator.Dispose();
        }
      };
      
      ImportFileConfig configuration1 = new ImportFileConfig(true, 0.0, true, null);
      configuration1.SetColumnWidth(140.0);
      configuration1.SetRowHeight(15.0);
      
      // The buttons are added in the order Select, SelectAll, Deselect, DeselectAll, which differs
      // from the order they were created.
      configuration1.Add(containerButton1, containerButton2, containerButton4, containerButton3);
      
      AddContent(m_availableFilesList, true);
      AddContent(configuration1, true);
      
      // The linked ids are read once before the loop. Contains then scans them for each page.
      IEnumerable<Guid> linkedPageIds = GetContext().GetLinkedPageIds();
      PageCollection pages = GetContext().GetProject().GetPages();
      
      IEnumerator<Guid> enumerator1 = pages.GetPageIds().GetEnumerator();
	  try
      {
        while (enumerator1.MoveNext())
        {
          Guid current1 = enumerator1.Current;
          PageFile page = pages.GetPage(current1);
          string[] labelArray = new string[3];
		  
          string str;
          // A page that is already linked starts checked, so confirming without changes links the
          // same set again.
          if (linkedPageIds.Contains(current1))
            str = ImportStrings.Checked;
          else
            str = ImportStrings.Unchecked;
          labelArray[0] = str;
          labelArray[1] = page.GetRelativeFilePath();
          labelArray[2] = DataHelper.GetLastModifiedString(page.GetAbsoluteFilePath());
          m_availableFilesList.Add(labelArray);
		  
          // The row just added is taken as the last item. For example, after the third Add,
          // ItemCount is 3 and index 2 is that row. This relies on Add appending at the end.
          m_pageIdByConfig[m_availableFilesList.GetItem(m_availableFilesList.ItemCount - 1)] = current1;
        }
      }
      finally
      {
        if (enumerator1 != null)
          enumerator1.Dispose();
      }
      
      // Moves the import to the notes step once the table is built.
      GetContext().SetCurrentStep(ImportSteps.ImportNotes);
    }

    private void OnFileRowClicked(object sender, ItemEventArgs<ContainerBase> e)
    {
      Label label = (Label) e.GetItem().Get(0);
      string text;
      // Any text other than Unchecked is treated as checked and switches to Unchecked. Unchecked
      // switches to Checked, the exact value ExecuteImport looks for.
      if (label.Text != ImportStrings.Unchecked)
        text = ImportStrings.Unchecked;
      else
        text = ImportStrings.Checked;
      label.Text = text;
    }
  }
}
