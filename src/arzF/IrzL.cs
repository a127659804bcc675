/*
 * Builds a titled group holding a header, an add link and a grid of local variable rows, and
 * re-raises row activity through its own events. The constructor sets up one pgAN controller with
 * the given getter, setter and options before BuildLayout runs, and every row created afterwards
 * shares it. Rows enter through AddRow, called from the add link or the Value setter, and leave
 * when they raise their own removal event. A text change in a row is re-raised as ValueChanged,
 * with an RrzS that names that row.
 */
using System;
using Quaratia.Client.Interaction;
using AIVB;
using B12G;
using b14t;
using BAW8;
using BIpd;
using CU60;
using Variables;
using dLvA;
using rrz7 = global::Quaratia.Editors.Variables.LocalVariableRow;
using eVaz;
using ggAc;
using hUl8;
using iU02;
using lIy9;
using lLQ0;
using lyIT;
using nUd5;
using oOIL;
using pIyO;
using qsM;
using SIDp;
using Trzu;
using V15o;
using vUEa;
using WUWq;
using YAA2;

namespace arzF
{
	public class IrzL : GridDefinition
	{
		/// <summary>
		/// Assigned in BuildLayout, not in the constructor, so it cannot be readonly; it holds the
		/// rows that Value reads.
		/// </summary>
		private GU6n<rrz7> _dataGridView1;

		/// <summary>
		/// Built once in the constructor and passed to every row, so all rows share its getter,
		/// setter and options.
		/// </summary>
		private readonly pgAN _Controller;

		private readonly MsA _ProjectController;

		private readonly WeakEvent<RrzS> _ValueChanged;

		private readonly SimpleWeakEvent _PreviewCloseup;

		private readonly SimpleWeakEvent _LayoutRefreshed;

		public MsA Client => _ProjectController;

		public event EventHandler<RrzS> ValueChanged
		{
			add
			{
				_ValueChanged.Add(value, true);
			}
			remove
			{
				_ValueChanged.Remove(value);
			}
		}

		private void OnValueChanged(RrzS e)
		{
			_ValueChanged.Raise(this, e);
		}

		public event EventHandler PreviewCloseup
		{
			add
			{
				_PreviewCloseup.Add(value, true);
			}
			remove
			{
				_PreviewCloseup.Remove(value);
			}
		}

		private void OnPreviewCloseup(EventArgs e)
		{
			_PreviewCloseup.Raise(this, e);
		}

		public event EventHandler LayoutRefreshed
		{
			add
			{
				_LayoutRefreshed.Add(value, true);
			}
			remove
			{
				_LayoutRefreshed.Remove(value);
			}
		}

		private void OnLayoutRefreshed(EventArgs e)
		{
			_LayoutRefreshed.Raise(this, e);
		}

		protected override void NLXy(EventArgs e)
		{
			// Passes the grid's hUPM result to the controller before the base handler runs.
			_Controller.zgA3(_dataGridView1.hUPM());
			base.NLXy(e);
		}

		public IrzL(MsA projectController, xID2 GetVal, yIpt SetVal, NAAJ options)
		{
			DLvO.MTTr();
			_ValueChanged = new WeakEvent<RrzS>();
			_PreviewCloseup = new SimpleWeakEvent();
			_LayoutRefreshed = new SimpleWeakEvent();
			_ProjectController = projectController;
			pgAN pgAN2 = new pgAN(projectController);
			pgAN2.dgAs(SetVal);
			pgAN2.CgAT(options);
			pgAN2.sgAi(GetVal);
			_Controller = pgAN2;
			bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
			iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			BuildLayout();
		}

		private void BuildLayout()
		{
			_dataGridView1 = new GU6n<rrz7>(ELQe.ULf1(78732));
			_dataGridView1.MUPD(false);
			GridDefinition table = new GridDefinition();
			// Three sizes, one for each of the three children added below in this order: header,
			// toolbar, then the grid.
			table.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			table.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			table.pUWp(5d);
			yUdP header = new yUdP(sIVi.UIVh(ELQe.ULf1(78752)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			oUEl toolbar = new oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(BoundingBox));
			toolbar.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
			toolbar.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			toolbar.KO99(new BoundingBox(0d, 5d, 0d, 5d));
			zOIq addLink = new zOIq();
			addLink.Link = true;
			addLink.Text = sIVi.UIVh(ELQe.ULf1(78982));
			addLink.UO9S(true);
			addLink.Font = C123.v128().TUYB();
			addLink.GOLJ(new EventHandler<c14w>(OnAddLinkClicked));
			toolbar.vOFS(addLink, true);
			table.vOFS(header, true);
			table.vOFS(toolbar, true);
			table.vOFS(_dataGridView1, true);
			cUl4 group = new cUl4();
			group.Text = sIVi.UIVh(ELQe.ULf1(79022));
			group.Content = table;
			vOFS(group, true);
		}

		private void OnAddLinkClicked(object sender, c14w e)
		{
			AddRow(null);
			// Passes the grid's last item, read after AddRow, to LUzM.
			_dataGridView1.LUzM(mVap.Last<rrz7>(_dataGridView1.DU5J.Items));
		}

		private void AddRow(Variable variable)
		{
			rrz7 row = new rrz7(Client, _Controller, variable);
			row.KO99(new BoundingBox(0d, 3d, 0d, 3d));
			_dataGridView1.HU6J(row);
			// A name is generated only for a row whose MOsf value is null or empty.
			if (string.IsNullOrEmpty(row.MOsf()))
			{
				int index = 1;
				string name = "";
				// Tries index 1, then 2 and so on, until no row's Name equals the formatted text;
				// if indexes 1 and 2 are taken, the loop stops on 3.
				while (name.Length == 0)
				{
					name = string.Format(ELQe.ULf1(79056), index);
					foreach (rrz7 item in _dataGridView1)
					{
						if (item.Name == name)
						{
							name = "";
							break;
						}
					}
					index++;
				}
				row.Yrz8(name);
			}
			// A new blank row gets the WidgetText read operation, while a row for an existing
			// variable is filled from variable.fyIq().
			if (variable == null)
			{
				row.BrzJ(ReadValueOperation.WidgetText, null);
			}
			else
			{
				row.dgxI(variable.fyIq());
			}
			row.RgxO(new EventHandler<N15m<string>>(OnRowValueChanged));
			row.Agxq(new EventHandler(OnRowRemoved));
			// Raised once for each added row, including each row added by the Value setter.
			OnPreviewCloseup(EventArgs.Empty);
		}

		private void OnRowValueChanged(object sender, N15m<string> e)
		{
			OnValueChanged(new RrzS((rrz7)sender, e.Value));
		}

		private void OnRowRemoved(object sender, EventArgs e)
		{
			rrz7 item = (rrz7)sender;
			// Detaches the same handlers that AddRow attached, before the row is removed from the
			// grid.
			item.IgxA(new EventHandler<N15m<string>>(OnRowValueChanged));
			item.UgxL(new EventHandler(OnRowRemoved));
			_dataGridView1.RemoveItem(item);
			OnLayoutRefreshed(EventArgs.Empty);
		}

		public IyIH Value
		{
			get
			{
				IyIH values = new IyIH();
				// Builds a new IyIH on each read, from the current Variable of each row.
				foreach (rrz7 current in _dataGridView1)
				{
					values.iyIj(current.Variable);
				}
				return values;
			}
			set
			{
				if (value == null)
				{
					// Assigning null leaves the grid untouched.
					return;
				}
				// dU6k and dU67 bracket the batch of AddRow calls.
				_dataGridView1.dU6k();
				foreach (Variable item in value)
				{
					AddRow(item);
				}
				_dataGridView1.dU67();
			}
		}
	}
}
