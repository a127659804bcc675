/*
 * Snapshots the master mode of each master referenced by a set of tree-map nodes, so that an
 * update can be applied and undone. The constructor resolves each node through the project to a
 * Guid and then to a DzH, keeping the object and its qszY() value. Commit writes Mode to each
 * saved master and RollBack writes the saved values back, both only for UpdateMasterMode. Mode
 * must be set before Commit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.Platform.ObjectPersistanceContext;
using global::MelsaVanLib.Edits;
using CFP;
using czA;
using iFk;
using wxDc;

namespace FFr
{
	public class MasterModeEditScope : CommandEditBase
	{
		private readonly MasterTreeMapEditType _editType;


		private readonly Hashtable idToVMasterModelMap;


		private readonly ArrayList _savedMasterModels;



		private readonly bool _containNotFoundMaster;

		private MasterMode _mode;



		public MasterMode Mode
		{
			get
			{
				return this._mode;
			}
			set
			{
				this._mode = value;
			}
		}

		public MasterModeEditScope(ProjectDocument project, IEnumerable<TreeMapNode> elements, MasterTreeMapEditType editType)
			: base(true)
		{
			this._editType = editType;
			this.idToVMasterModelMap = new Hashtable();
			this._savedMasterModels = new ArrayList();
			foreach (TreeMapNode current in elements)
			{
				// Nodes whose lookup yields no Guid are skipped silently, while a Guid with no
				// matching master is only flagged and nothing is saved for it.
				object value = project.J01S(current);
				if (value is Guid)
				{
					DzH master = (DzH)project.uCEn().Wm04((Guid)value);
					if (master == null)
					{
						_containNotFoundMaster = true;
						continue;
					}
					_savedMasterModels.Add(master);
					idToVMasterModelMap[master] = master.qszY();
				}
			}
		}

		public override void Commit()
		{
			if (_containNotFoundMaster)
			{
				ReportMessage(FxDB.bJku(296546));
			}
			if (_editType == MasterTreeMapEditType.UpdateMasterMode)
			{
				foreach (DzH master in _savedMasterModels)
				{
					master.dsz6(this.Mode);
				}
			}
			base.Commit();
		}

		public override void RollBack()
		{
			if (_editType == MasterTreeMapEditType.UpdateMasterMode)
			{
				foreach (DzH master in _savedMasterModels)
				{
					// The map is keyed by the master object itself, and the value captured at
					// construction is cast back to MasterMode here.
					master.dsz6((MasterMode)idToVMasterModelMap[master]);
				}
			}
			base.RollBack();
		}
	}
}
