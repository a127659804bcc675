/*
 * Holds an action's mapping from function keys to style-property set-action types and rebuilds it
 * from storage in two phases. LoadObjectData reads the stored "_functions" list into a staging
 * list, and OnLoadComplete then copies that list into the dictionary, so the two must run in that
 * order. Pairs exposes the live dictionary. CommitObjectData never writes anything: it always
 * throws NotSupportedException, with a message describing the interaction map and the current
 * pairs.
 */
using Quaratia.DocumentModel.References;
using Quaratia.DocumentModel.Scripting;
using Quaratia.DocumentModel.Storage;
using Quaratia.DocumentModel.Legacy;
using Quaratia.Expressions;
using Quaratia.Utilities;
using System;
using System.Collections.Generic;
using System.Text;

namespace Quaratia.DocumentModel.Interaction
{
    public class SetFunctionValueAction : IxAction
    {

        /// <summary>
        /// Keys are compared with FunctionKey.Comparer, so two keys that this comparer treats as
        /// equal count as duplicates.
        /// </summary>
        private readonly Dictionary<FunctionKey, StylePropertyValueSetActionType> _pairs;
        /// <summary>
        /// Staging list filled by LoadObjectData and emptied into _pairs by OnLoadComplete; it
        /// stays null until LoadObjectData runs.
        /// </summary>
        private List<KeyValuePair<FunctionKey, StylePropertyValueSetActionType>> _pairsList;

        public SetFunctionValueAction(
            [NotNull] IObjectSource storage
            ) : base(storage)
        {
            _pairs = new Dictionary<FunctionKey, StylePropertyValueSetActionType>(FunctionKey.Comparer);
        }

        public SetFunctionValueAction(
            [NotNull] IObjectSource storage,
            Guid actionID
            ) : base(storage, actionID)
        {
            _pairs = new Dictionary<FunctionKey, StylePropertyValueSetActionType>(FunctionKey.Comparer);
        }

        public override string TypeName
        {
            get { return "Set Function Value"; }
        }

        /// <summary>
        /// Each diagnostic step has its own catch, so a failure while describing the map or the
        /// pairs only adds a note and the NotSupportedException is still thrown.
        /// </summary>
        public override void CommitObjectData()
        {
            StringBuilder errorBuilder = new StringBuilder();

            try
            {
                if (IxMap.GetInteractionMap() is ExpiredInteractionMap)
                {
                    errorBuilder.AppendLine("*** storage is expired ***");
                }
                else
                {
                    var interactionMap = IxMap.GetInteractionMap() as WidgetInteractionMap;
                    if (interactionMap != null)
                    {
                        // AppendFormat adds no line break, so the first pair line follows this
                        // text directly.
                        errorBuilder.AppendFormat("interactionMap Type: {0}, Name: {1} Path: {2}", interactionMap.ActualTypeName, interactionMap.DisplayName, interactionMap.GetElementString());
                    }
                    else
                    {
                        errorBuilder.AppendLine("interactionMap is not a WidgetInteractionMap");
                    }
                }
            }
            catch
            {
                errorBuilder.AppendLine("Error in get interactionMap info");
            }

            try
            {
                foreach (var pair in _pairs)
                {
                    errorBuilder.AppendFormat("pair-key: {0} pair-value: {1}\r\n", pair.Key, pair.Value);
                }
            }
            catch
            {
                errorBuilder.AppendLine("Error in get pairs info");
            }

            throw new NotSupportedException(errorBuilder.ToString());
        }

        public override void LoadObjectData()
        {
            base.LoadObjectData();

            _pairsList = new List<KeyValuePair<FunctionKey, StylePropertyValueSetActionType>>();

            if (Storage.TryGetDataChainString("_functions") != null)
            {
                var data = (DataList)Storage.TryGetDataChainString("_functions");
                // Entries alternate key and value: a list of count 4 yields the pairs (0,1) and
                // (2,3).
                for (int i = 0; i < data.Count; i += 2)
                {
                    // The key comes from the parsed value of the string entry, and the value from
                    // the int entry cast to the enum.
                    var key = (FunctionKey)((DataString)data[i]).ParsedValue;
                    var value = (StylePropertyValueSetActionType)((DataInt)data[i + 1]);

                    _pairsList.Add(new KeyValuePair<FunctionKey, StylePropertyValueSetActionType>(key, value));
                }
            }
        }

        protected override void OnLoadComplete()
        {
            foreach (var pair in _pairsList)
            {
                // Dictionary.Add throws ArgumentException if two stored keys are equal under
                // FunctionKey.Comparer.
                _pairs.Add(pair.Key, pair.Value);
            }

            base.OnLoadComplete();
        }

        /// <summary>
        /// Returns the action's own dictionary, so changes made by callers change this action's
        /// state.
        /// </summary>
        public IDictionary<FunctionKey, StylePropertyValueSetActionType> Pairs
        {
            get { return _pairs; }
        }
    }
}
