/*
 * Records an undoable change to a list object's options and multiple-selection flag. The
 * constructor snapshots the text and selected state of both the current and the proposed options;
 * Commit writes the new snapshot back onto the new option objects and installs them, and Undo does
 * the same with the old ones. Re-applying text and selection on every swap lets option objects
 * shared by both lists show the right values in each state.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel.Objects
{
    public class ListObjectEdit : NotificationBase
    {
        private readonly bool _newMultiple;
        private readonly List<ListOption> _newOptions;
        private readonly List<string> _newOptionsText;
        private readonly List<bool> _newOptionsSelected;

        private readonly bool _oldMultiple;
        private readonly List<ListOption> _oldOptions;
        private readonly List<string> _oldOptionsText;
        private readonly List<bool> _oldOptionsSelected;

        private readonly ListObject _listObject;
        public ListObject EditedObject => _listObject;

        public ListObjectEdit(ListObject listObject, IEnumerable<ListOption> newOptions, bool newMultiple, Dictionary<int, int> changedOptions) : base(true)
        {
            _listObject = listObject;
            _oldOptions = listObject.Options;
            // Text and selection are captured before any substitution below, so they reflect each
            // option as it was when the edit was created.
            _oldOptionsText = _oldOptions.Select(option => option.GetText()).ToList();
            _oldOptionsSelected = _oldOptions.Select(option => option.Selected).ToList();
            _oldMultiple = listObject.Multiple;
            _newOptions = new List<ListOption>(newOptions);
            _newOptionsText = _newOptions.Select(option => option.GetText()).ToList();
            _newOptionsSelected = _newOptions.Select(option => option.Selected).ToList();
            _newMultiple = newMultiple;

            // Keys are positions in the new list and values positions in the old one; each listed
            // slot reuses the old option object. Example: {0: 2} puts old option 2 at new slot 0,
            // so Commit gives it new slot 0's text and selection, while Undo restores its old text
            // as slot 2.
            foreach (var pair in changedOptions)
            {
                _newOptions[pair.Key] = _oldOptions[pair.Value];
            }
        }

        public override void Commit()
        {
            // The text and selection lists were built from the same options in the same order, so
            // index i matches in all three lists.
            for (int i = 0; i < _newOptions.Count; i++)
            {
                _newOptions[i].SetText(_newOptionsText[i]);
                _newOptions[i].Selected = _newOptionsSelected[i];
            }
            EditedObject.Options = _newOptions;
            EditedObject.Multiple = _newMultiple;
            base.Commit();
        }
        public override void Undo()
        {
            for (int i = 0; i < _oldOptions.Count; i++)
            {
                _oldOptions[i].SetText(_oldOptionsText[i]);
                _oldOptions[i].Selected = _oldOptionsSelected[i];
            }
            EditedObject.Options = _oldOptions;
            EditedObject.Multiple = _oldMultiple;
            base.Undo();
        }

        /// <summary>
        /// Yields the edited list object only while the edit has not been discarded.
        /// </summary>
        public override IEnumerable<IFindable> Search(bool findAll = false)
        {
            if (!IsDiscarded())
            {
                ListObject listObject = EditedObject;
                yield return listObject;
            }
        }
    }
}
