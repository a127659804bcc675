/*
 * Keeps, for one rule action, a map from repeater paths to a per-repeater choice of data set: the
 * repeater's own set, or another local data set path. Editors add, remove, rename and change
 * entries through the methods below, and each of those that alters the map calls OnActionChanged;
 * writes made straight through RepeaterPathsToSetRepeaterInfo do not. OnIxMapMappedObject rebinds
 * at most one key through ReplacePath before the base class handles mapping. The text properties
 * walk the map to build the rule-diagram caption, and a separate static class adds conversions and
 * display strings for SetPageType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SDocument = System.Xml.XmlDocument;
using IxPathAndIndex = global::CF6.oFZ;
using Quaratia.Collections;
using Common = Quaratia.Collections;



namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Action used to set repeater(s) to a local data set other than their default
    /// </summary>
    public class IxSetRepeaterToDataSetAction : IxRepeaterAction
    {
        #region Setup

        //maps from the path of the repeater to its key of SetRepeaterToDataSetInfo
        private readonly Dictionary<IxPathAndIndex,SetRepeaterToDataSetInfo> _repeaterPathsToSetRepeaterInfo;

        protected override void  OnIxMapMappedObject()
        {
            // An empty path key stands for "this action's own widget"; it is rebound to a path
            // built from this action's owner before dependencies are gathered, so the base collects
            // a real path rather than an empty one.
            IxPathAndIndex emptyPath = RepeaterPathsToSetRepeaterInfo.Keys.FirstOrDefault(path => path.f0Jl());

            // When no key matches, the map is left as is and no change is signalled.
            if (emptyPath != null)
            {
                // ReplacePath moves the existing info object to the new key, so the chosen data
                // set survives the rebinding; only the first key for which f0Jl() is true is
                // handled.
                ReplacePath(emptyPath, GetActualPath(IxPathAndIndex.e0Bz(Vmsi())));
            }

            base.OnIxMapMappedObject();
        }

        /// <summary>
        /// Holds one repeater's setting. Assigning OtherLocalDataSet sets SetToSelf to whether the
        /// path is null, but assigning SetToSelf leaves any stored path in place.
        /// </summary>
        public class SetRepeaterToDataSetInfo : ActionInfo
        {
            private bool _setToSelf = false;
            private IxPathAndIndex _otherLocalDataset = null;

            /// <summary>
            /// New entries created by AddRepeaterPath come through here, so they start pointing at
            /// the repeater's own data set.
            /// </summary>
            public SetRepeaterToDataSetInfo(gzw.qzn xid) : base(xid)
            {
                SetToSelf = true;
            }
            
            /// <summary>
            /// This overload leaves SetToSelf at its field default of false until a property is
            /// assigned.
            /// </summary>
            public SetRepeaterToDataSetInfo(gzw.qzn xid, Guid guid) : base (xid, guid)
            { 
               
            }

            public bool SetToSelf
            {
                get { return _setToSelf; }
                set
                {
                    _setToSelf = value;
                }
            }

            public IxPathAndIndex OtherLocalDataSet
            {
                get { return _otherLocalDataset; }
                set
                {
                    _otherLocalDataset = value;
                    // Example: assigning a path sets SetToSelf to false; assigning null sets it
                    // back to true.
                    SetToSelf = _otherLocalDataset == null;
                }
            }

            /// <summary>
            /// Type name reported by the info object, distinct from the action's own TypeName.
            /// </summary>
            public override string TypeName => "IxSetRepeaterToDataSetInfo";
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance with item/rule of type <see cref="IxSetRepeaterToDataSetAction"/> with its associated property list
        /// and collection of <see cref="RepeaterPathsToSetRepeaterInfo"/>.
        /// </summary>
        public IxSetRepeaterToDataSetAction(gzw.qzn xid) : base(xid)
        {
            // Keys are compared with IxPathAndIndex.s0Jq(), so two distinct path objects
            // naming the same widget map to one entry.
            _repeaterPathsToSetRepeaterInfo = new Dictionary<IxPathAndIndex, SetRepeaterToDataSetInfo>(IxPathAndIndex.s0Jq());
        }

        /// <summary>
        /// Initializes a new instance with item/rule of type <see cref="IxSetRepeaterToDataSetAction"/> with its associated property list
        /// and collection of <see cref="RepeaterPathsToSetRepeaterInfo"/>.
        /// </summary>
        public IxSetRepeaterToDataSetAction(gzw.qzn xid, Guid guid) : base(xid, guid)
        {
            // Same comparer as the other constructor, so lookups behave alike however the action
            // was created.
            _repeaterPathsToSetRepeaterInfo = new Dictionary<IxPathAndIndex, SetRepeaterToDataSetInfo>(IxPathAndIndex.s0Jq());
        }
        #endregion

        #region Properties

        /// <summary>
        /// Builds the summary by joining one fragment per repeater with ", "; keys whose resolved
        /// path gives null from j0JW(null) are skipped.
        /// </summary>
        public string SetRepeaterToDatasetText
        {
            get
            {
                string returnVal = "";

                foreach (IxPathAndIndex path in RepeaterPathsToSetRepeaterInfo.Keys)
                {
                    if(GetActualPath(path).j0JW(null) == null)
                        continue;

                    if (returnVal.Length > 0)
                    {
                        returnVal += ", ";
                    }
                    // Example: two kept entries, A set to self and B set to path C, give "A, <self
                    // text>, B, <text formatted with C's C0Jv()>", each name taken from the key's
                    // C0Jv().
                    returnVal += SetRepeaterToDataSetText(RepeaterPathsToSetRepeaterInfo[path], path.C0Jv());
                }

                if (returnVal.Length > 0)
                {
                    return returnVal;
                }
                else //no repeaters in this action
                {
                    // Reached when the map is empty or every key was skipped.
                    return Strings.IxSetRepeaterNoRepeatersText;
                }
            }
        }

        /// <summary>
        /// The caption wraps the joined summary in the localized case template.
        /// </summary>
        public override string EditorText => string.Format(Strings.IxSetRepeaterDataSetCaseTextEx, SetRepeaterToDatasetText);

        public override string TypeName => "IxSetRepeaterDataSetCaseText";
        #endregion

        #region Methods

        //returns the text to display in the rule diagram relating to the repeater at this path
        public string GetSetRepeaterToDataSetText(IxPathAndIndex path)
        {
            //is a setrepeaterdataset
            IxPathAndIndex repeaterPath = path;
            // Uses the path comparer, so any equal path finds the entry; an absent path yields an
            // empty string, which appends nothing.
            if (RepeaterPathsToSetRepeaterInfo.ContainsKey(repeaterPath))
            {
                // Passing an empty name drops the leading repeater name, so the result is ", "
                // followed by only the data set part.
                return ", " + SetRepeaterToDataSetText(RepeaterPathsToSetRepeaterInfo[repeaterPath], "");
            }

            return "";

        }


        /// <summary>
        /// Parameters are typed object but cast: data must be a SetRepeaterToDataSetInfo and
        /// lastItemInPath a string, where an empty string means no leading name and no separator.
        /// </summary>
        private static string SetRepeaterToDataSetText(object data, object lastItemInPath)
        {
            string returnVal = (string)lastItemInPath;

            if (returnVal.Length > 0)
            {
                returnVal += ", ";
            }

            if (((SetRepeaterToDataSetInfo)data).SetToSelf)
            {
                returnVal += Strings.IxSetRepeaterToBlank_SetToSelf;
            }
            else
            {
                // This branch reads OtherLocalDataSet.C0Jv(), so an entry with SetToSelf false
                // needs that path set.
                returnVal += string.Format(Strings.IxSetRepeaterToBlank, ((SetRepeaterToDataSetInfo)data).OtherLocalDataSet.C0Jv());
            }

            return returnVal;
        }

        /// <summary>
        /// Exposes the live dictionary; changes made through it do not call OnActionChanged.
        /// </summary>
        public IDictionary<IxPathAndIndex, SetRepeaterToDataSetInfo> RepeaterPathsToSetRepeaterInfo => _repeaterPathsToSetRepeaterInfo;

        /// <summary>
        /// Signals a change only when an entry was actually removed.
        /// </summary>
        public void RemoveRepeaterPath(IxPathAndIndex path)
        {
            if (_repeaterPathsToSetRepeaterInfo.ContainsKey(path))
            {
                _repeaterPathsToSetRepeaterInfo.Remove(path);
                OnActionChanged();
            }
        }

        public void AddRepeaterPath(IxPathAndIndex path)
        {
            // An existing entry keeps its settings; adding it again does nothing and signals no
            // change.
            if (!_repeaterPathsToSetRepeaterInfo.ContainsKey(path))
            {
                _repeaterPathsToSetRepeaterInfo[path] = new SetRepeaterToDataSetInfo(Vmsi());

                OnActionChanged();
            }
        }

        /// <summary>
        /// Renames a key while keeping its info object, and with it the chosen data set.
        /// </summary>
        public override void ReplacePath(IxPathAndIndex originalRepeater, IxPathAndIndex newRepeater)
        {
            SetRepeaterToDataSetInfo info;
            if(_repeaterPathsToSetRepeaterInfo.TryGetValue(originalRepeater, out info))
            {
                _repeaterPathsToSetRepeaterInfo.Remove(originalRepeater);
                // Indexer assignment overwrites any entry already stored under newRepeater.
                _repeaterPathsToSetRepeaterInfo[newRepeater] = info;
                OnActionChanged();
            }
            else if (newRepeater != null)
            {
                // When the original path is absent, the new path is added with default settings
                // instead; AddRepeaterPath signals the change itself.
                AddRepeaterPath(newRepeater);
            }
        }

        #region setters and getters
        /// <summary>
        /// These accessors index the dictionary directly, so the path must already have been added
        /// or KeyNotFoundException is thrown.
        /// </summary>
        public void SetSetToRepeaterSelf(IxPathAndIndex path, bool setSelf)
        {
            // Setting SetToSelf here does not clear a stored OtherLocalDataSet.
            _repeaterPathsToSetRepeaterInfo[path].SetToSelf = setSelf;
            OnActionChanged();
        }

        public void SetSetRepeaterLocalDataSet(IxPathAndIndex repeaterPath, IxPathAndIndex localPath)
        {
            // A null localPath turns the entry back to its own data set through the property
            // setter.
            _repeaterPathsToSetRepeaterInfo[repeaterPath].OtherLocalDataSet = localPath;
            OnActionChanged();
        }
        
        public bool GetSetToRepeaterSelf(IxPathAndIndex path)
        {
            return _repeaterPathsToSetRepeaterInfo[path].SetToSelf;
        }

        public IxPathAndIndex GetLocalDataSet(IxPathAndIndex path)
        {
            return _repeaterPathsToSetRepeaterInfo[path].OtherLocalDataSet;
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Extension helpers converting SetPageType to and from int and to user-facing strings.
    /// </summary>
    public static class SetPageTypeFunctions
    {
        public static int ToInt(this SetPageType type)
        {
            return (int)type;
        }
        /// <summary>
        /// Plain cast with no range check, so any int becomes a SetPageType value; values outside
        /// the four handled cases map to an empty string in the text helpers below.
        /// </summary>
        public static SetPageType ToSetPageType(this int value)
        {
            return (SetPageType)value;
        }

        #region ToString functions

        public static string ToDisplayString(this SetPageType type)
        {
            switch (type)
            {
                case SetPageType.Value:
                    // Display text is the translated form of the resource string, while
                    // ToListSelect returns the untranslated string.
                    return Quaratia.Localization.Localizer.Translate(Strings.IxSetPageType.Value);
                case SetPageType.Previous:
                    return Quaratia.Localization.Localizer.Translate(Strings.IxSetPageType.Previous);
                case SetPageType.Next:
                    return Quaratia.Localization.Localizer.Translate(Strings.IxSetPageType.Next);
                case SetPageType.Last:
                    return Quaratia.Localization.Localizer.Translate(Strings.IxSetPageType.Last);
                default:
                    return "";
            }
        }

        public static string ToListSelect(this SetPageType type)
        {
            switch (type)
            {
                case SetPageType.Value:
                    return Strings.IxSetPageType.Value;
                case SetPageType.Previous:
                    return Strings.IxSetPageType.Previous;
                case SetPageType.Next:
                    return Strings.IxSetPageType.Next;
                case SetPageType.Last:
                    return Strings.IxSetPageType.Last;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Fixed order used for list contents: Value, Previous, Next, Last.
        /// </summary>
        private static IEnumerable<SetPageType> SetPageTypeList()
        {
            yield return SetPageType.Value;
            yield return SetPageType.Previous;
            yield return SetPageType.Next;
            yield return SetPageType.Last;
        }

        public static IEnumerable<string> ToStringList()
        {
            // Yields four translated strings in that order; Select is lazy, so translation runs
            // each time the sequence is enumerated.
            return SetPageTypeList().Select(pageType => pageType.ToDisplayString());
        }
        #endregion
        
    }
}
