/*
 * Builds a panel that lists the events attached to the object returned by Wgce(), lets the user
 * attach more from a drop-down, and detaches them with a button on each row. IsReferenceTarget
 * picks one of two modes: reference objects work with raised events keyed by Guid and read from
 * EventContext, and other objects work with IxEventType values keyed by display name. Every
 * change, and every assignment of EventContext in tLKO, ends in RefreshEvents. RefreshEvents
 * rebuilds the rows and fills the combo box with the names not yet attached. The prompt label and
 * combo box trade visibility: clicking the label opens the drop-down, and closing it brings the
 * label back.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using MasterEvents;
using System;
using System.Collections.Generic;

namespace ENds
{
	public class lNdF : kgcm.lgct<rgHl.ngHK>
	{
		/// <summary>
		/// One list row, with the event name on the left and a 7 by 7 remove button on the right.
		/// EventId stays Guid.Empty for type-based rows and holds the raised event id for reference
		/// rows.
		/// </summary>
		private class EventRow : WUWq.GridDefinition
		{
			public POVA.mOVO RemoveButton;

			public Guid EventId;

			public EventRow(string name, Guid eventId = default(Guid))
			{
				Text = name;
				EventId = eventId;
				bUWD(new iU02.GridSize[1]
				{
					iU02.GridSize.VUWy
				});
				iUWR(new iU02.GridSize[2]
				{
					iU02.GridSize.PUWI,
					iU02.GridSize.VUWy
				});
				PUWJ(18.0);
				global::Geometry.Size2D size = default(global::Geometry.Size2D);
				RemoveButton = new POVA.mOVO();
				size = new global::Geometry.Size2D(7.0, 7.0);
				RemoveButton.BO9L(size);
				RemoveButton.Size = size;
				XOFN.YOFg[] items = new XOFN.YOFg[2]
				{
					new nUd5.yUdP(name, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
					new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Minimum, default(BAW8.BoundingBox))
					{
						Content = RemoveButton
					}
				};
				WOFX(items);
			}
		}

		private nUd5.yUdP promptLabel;

		private Quaratia.Components.ComboBox eventComboBox;

		private hOM0.wOMe eventList;

		/// <summary>
		/// RefreshEvents passes these with the object's supported types to eVaz.mVap.QVkB, whose
		/// result decides which event types type mode lists.
		/// </summary>
		private static readonly IxEventType[] ItemEventTypes = new IxEventType[2]
		{
			IxEventType.OnItemLoad,
			IxEventType.OnItemResize
		};

		/// <summary>
		/// Maps display name to event type and is rebuilt on each type-mode refresh. If two types
		/// share a name, the later one overwrites the earlier one.
		/// </summary>
		private readonly Dictionary<string, IxEventType> eventTypesByName;

		/// <summary>
		/// Maps raised event name to id and is replaced on each reference-mode refresh.
		/// </summary>
		private Dictionary<string, Guid> raisedEventIdsByName;

		private MasterRootObject eventContext;

		public lNdF()
		{
			eventTypesByName = new Dictionary<string, IxEventType>();
			raisedEventIdsByName = new Dictionary<string, Guid>();
			base.Content = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157748)), null, true);
			eventList = new hOM0.wOMe(true, 4.0, true, null);
			promptLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			promptLabel.nO94(false);
			promptLabel.AttributedString = new c17M.P17A(new M1kH.V1k9[1]
			{
				new M1kH.V1k9(new Y1ko.g1kh[2]
				{
					new Y1ko.g1kh(lLQ0.ELQe.ULf1(80964), null)
					{
						Typeface = B12G.C123.v128().iUY9().GAo7().HAQ1(),
						Color = gUig.yUir.zUBD().PrimaryUiAccentColor
					},
					new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157764)), null)
					{
						Typeface = B12G.C123.v128().iUY9().iAoC().HAQ1(),
						Color = gUig.yUir.zUBD().PrimaryUiAccentColor
					}
				}, Quaratia.Platform.AxStringAlignment.Near, 0.0, default(DAAo.LAAh))
			});
			promptLabel.GOLJ(OnPromptClicked);
			COxV.cOxc comboBox = new COxV.cOxc();
			comboBox.BOgM(true);
			comboBox.ROgD(true);
			comboBox.AutoSizeDropDownWidth = true;
			comboBox.gOgH(false);
			comboBox.mOg6(50);
			comboBox.nOxT(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157764)));
			comboBox.Visible = false;
			eventComboBox = comboBox;
			eventComboBox.nON7(OnEventChosen);
			eventComboBox.DropDownClosed += OnEventBoxClosed;
			base.Content.WOFX(new XOFN.YOFg[3]
			{
				eventList,
				promptLabel,
				eventComboBox
			});
		}

		private void OnPromptClicked(object sender, b14t.c14w e)
		{
			if (!promptLabel.CO95())
			{
				return;
			}
			promptLabel.Visible = false;
			eventComboBox.Visible = true;
			eventComboBox.TryOpenDropDown();
		}

		private void OnEventChosen(object sender, B148.r144 e)
		{
			eventComboBox.CloseDropDown();
			string text = eventComboBox.gOra();
			if (EVXj.StringExtensions.IsNullOrEmpty(text))
			{
				return;
			}
			// The chosen text is looked up in the dictionary filled by the last refresh, so the
			// mode here must match that refresh. A name missing from the dictionary makes the
			// indexer throw KeyNotFoundException.
			if (IsReferenceTarget)
			{
				Wgce().PgH7(raisedEventIdsByName[text]);
				EventContext.RL6h(true);
			}
			else
			{
				IxEventType ixEventType = eventTypesByName[text];
				Wgce().MgHD(ixEventType);
			}
			// Rebuilds the rows and the combo items from the new state.
			RefreshEvents();
			eventComboBox.lOxR();
		}

		private void OnEventBoxClosed(object sender, EventArgs e)
		{
			promptLabel.Visible = true;
			eventComboBox.Visible = false;
		}

		private void OnRemoveClicked(object sender, b14t.c14w e)
		{
			XOFN.YOFg button = (XOFN.YOFg)sender;
			if (!IsReferenceTarget)
			{
				// The button sits in a container inside the EventRow, so two vO9I() calls reach
				// the row. The row's Text is the same string RefreshEvents used as the dictionary
				// key.
				string key = ((EventRow)button.vO9I().vO9I()).Text;
				Wgce().vgHR(eventTypesByName[key]);
			}
			else
			{
				Wgce().MgHC(((EventRow)button.vO9I().vO9I()).EventId);
				EventContext.RL6h(true);
			}
			RefreshEvents();
		}

		private bool IsReferenceTarget
		{
			get
			{
				// When OcJ9().Pyga() is true, type mode is used even if the diagram object is a
				// reference.
				if (Wgce().OcJ9().Pyga())
				{
					return false;
				}
				return Wgce().DiagramObject is ReferenceDiagramObject;
			}
		}

		protected override void tLKO()
		{
			if (Wgce() != null)
			{
				// Assigning through the property runs RefreshEvents.
				EventContext = Wgce().CgHJ();
			}
			else
			{
				promptLabel.nO94(false);
			}
		}

		private void RefreshEvents()
		{
			eventList.jLpp();
			List<string> list = new List<string>();
			if (IsReferenceTarget)
			{
				raisedEventIdsByName.Clear();
				// The new map holds each raised event's name and RaisedEventInfoId. Rows are added
				// for ids where ygHa is true, and the other names go to the combo list.
				raisedEventIdsByName = eVaz.mVap.QVRl<IxRaisedEventInfo, string, Guid>(EventContext.GetRaisedEvents(), info => new KeyValuePair<string, Guid>(info.Name, info.RaisedEventInfoId), false);
				foreach (KeyValuePair<string, Guid> current in raisedEventIdsByName)
				{
					if (Wgce().ygHa(current.Value))
					{
						EventRow row = new EventRow(current.Key, current.Value);
						row.RemoveButton.GOLJ(OnRemoveClicked);
						eventList.vOFS(row, true);
					}
					else
					{
						list.Add(current.Key);
					}
				}
			}
			else
			{
				eventTypesByName.Clear();
				// flag decides both where the supported types come from and the second argument
				// passed to IxEvent.e1IL when building names.
				bool flag = Wgce().OcJ9().Pyga();
				cOam.GOad target = Wgce().Ggca().FORD();
				IEnumerable<IxEventType> supportedIxEventTypes;
				if (flag)
				{
					supportedIxEventTypes = ((oyUQ.gyUo)target).QyAO();
				}
				else
				{
					supportedIxEventTypes = Wgce().DiagramObject.SupportedIxEventTypes;
				}
				foreach (IxEventType current2 in eVaz.mVap.QVkB<IxEventType>(supportedIxEventTypes, ItemEventTypes))
				{
					string text = IxEvent.e1IL(current2, flag);
					eventTypesByName[text] = current2;
					// An attached type gets a row with a remove button, and an unattached one
					// becomes a combo choice.
					if (Wgce().UgHk(current2))
					{
						EventRow row = new EventRow(text, default(Guid));
						row.RemoveButton.GOLJ(OnRemoveClicked);
						eventList.vOFS(row, true);
					}
					else
					{
						list.Add(text);
					}
				}
			}
			eventComboBox.PONF(list);
			// The prompt label's nO94 state follows eVaz.mVap.yV7Q applied to the unattached
			// names.
			promptLabel.nO94(eVaz.mVap.yV7Q<string>(list));
		}

		private MasterRootObject EventContext
		{
			get
			{
				return eventContext;
			}
			set
			{
				// Every assignment rebuilds the list, even when the same object is assigned again.
				eventContext = value;
				RefreshEvents();
			}
		}
	}
}
namespace INdf
{
	/// <summary>
	/// Adds no members of its own to CNUY.lNUB.
	/// </summary>
	public class UNdQ : CNUY.lNUB
	{
	}
}
