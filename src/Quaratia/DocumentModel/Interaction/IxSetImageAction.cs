/*
 * Keeps a SetImageStatesInfo of per-state image settings for each diagram object path and turns it
 * into info text. Every getter and setter goes through GetInfo, which indexes PathsInfoMap
 * directly, so the path must already have an entry. Setters change the per-state entry in place
 * and then call OnActionChanged. SetLiteral also binds the new literal to DataSet and to the
 * path's target data set.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.Localization;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using System;
using System.Collections.Generic;
using DiagramObjectPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxSetImageAction : IxPathInfoMapAction<SetImageStatesInfo>
    {
        public static readonly string[] StateName = new string[1]
        {
            "Normal"
        };

        private static readonly string InfoTextPerfix = Localizer.Translate("Set image");

        protected override IEnumerable<string> Filter => StateName;

        /// <summary>
        /// The cast gives null a type, so the compiler picks the base constructor overload that
        /// takes a Dictionary&lt;string, double&gt;.
        /// </summary>
        public IxSetImageAction(gzw.qzn dataCollection)
            : base(dataCollection, (Dictionary<string, double>)null)
        {
        }

        public IxSetImageAction(gzw.qzn dataCollection, Guid id)
            : base(dataCollection, id)
        {
        }

        public override string DefaultInfoText => InfoTextPerfix;

        protected override IEnumerable<string> SectionNames
        {
            get
            {
                yield return Localizer.Translate("Set image for");
            }
        }

        protected override string GetInfoText(KeyValuePair<DiagramObjectPath, SetImageStatesInfo> pair)
        {
            Dictionary<IxStyleState, SetImageStateInfo> dictionary = pair.Value.GetAllActualStates();
            string text = pair.Key.C0Jv();
            // With no actual states, the text is just the path name formatted through the "span"
            // key.
            if (dictionary.Count == 0)
            {
                return Localizer.TranslateFormat("span", text);
            }
            bool flag = true;
            string text2 = "";
            // The first state uses the format that includes the path name, and later states use
            // the shorter format, appended with no separator added here. Example: states Normal
            // then S on path P give the first format with (P, "", value1), followed by the second
            // format with ("S state", value2).
            foreach (IxStyleState current in dictionary.Keys)
            {
                SetImageStateInfo setImageStateInfo = dictionary[current];
                // The label comes from the info's own ImageState, not from the dictionary key, and
                // Normal yields an empty label.
                string text3 = (setImageStateInfo.ImageState == IxStyleState.Normal) ? "" : (setImageStateInfo.ImageState.ToString() + " state");
                if (flag)
                {
                    text2 += Localizer.TranslateFormat("Interaction_SetImageActionInfoTextForValueFirst", text, text3, setImageStateInfo.ValueText);
                    flag = false;
                }
                else
                {
                    text2 += Localizer.TranslateFormat("Interaction_SetImageActionInfoTextForValue", text3, setImageStateInfo.ValueText);
                }
            }
            return text2;
        }

        public override string TypeName => "SetImage";

        protected override SetImageStatesInfo CreateInfoForPath(DiagramObjectPath path) => new SetImageStatesInfo(Vmsi());

        /// <summary>
        /// PathsInfoMap's indexer is used directly, so the path must already have an entry, and the
        /// entry decides what a missing state returns.
        /// </summary>
        private SetImageStateInfo GetInfo(DiagramObjectPath path, IxStyleState state) => PathsInfoMap[path].GetSetImageStateInfo(state);

        public bool IsImageStatic(DiagramObjectPath path, IxStyleState state) => GetInfo(path, state).IsStaticImage;

        public BmV.ImageAsset GetStaticImage(DiagramObjectPath path, IxStyleState state) => GetInfo(path, state).StaticImage;

        public string GetLiteralText(DiagramObjectPath path, IxStyleState state) => GetInfo(path, state).ImageLiteralText;

        /// <summary>
        /// This reads Scope from the literal that GetImage returns, so it has the same precondition
        /// as GetInfo.
        /// </summary>
        public lFX.aFp GetScope(DiagramObjectPath path, IxStyleState state) => GetImage(path, state).Scope;

        public StringLiteral GetImage(DiagramObjectPath path, IxStyleState state) => GetInfo(path, state).ImageLiteral;

        public void SetStaticImage(DiagramObjectPath path, IxStyleState state, BmV.ImageAsset newImage)
        {
            GetInfo(path, state).StaticImage = newImage;
            OnActionChanged();
        }

        public void SetLiteral(DiagramObjectPath path, IxStyleState state, string newImage, lFX.aFp scope)
        {
            // Replaces any earlier literal with a new one built from the given text and scope,
            // then raises the change notification.
            GetInfo(path, state).ImageLiteral = new StringLiteral(Vmsi(), newImage, scope, DataSet, GetTargetDataSet(path));
            OnActionChanged();
        }
    }
}
