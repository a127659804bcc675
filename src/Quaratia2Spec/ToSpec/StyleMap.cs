/*
 * Keeps style properties and Info records per style Guid, and compares them with a project's style
 * list to decide which styles count as constant. Register clears every map and refills them from a
 * set of styles, so it must run before AddCustomStyle or ToStyle. AddCustomStyle then sets
 * IsGrouping when the default style differs, and records other differing or unknown IDs in
 * ChildrenLists. IsConstant reads that shared state, and ToStyle rebuilds a style from the stored
 * properties. IsGrouping and ChildrenLists are inherited from IdMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Collections;
using Quaratia2Spec.FSharp.FontFile;
using Quaratia2Spec.FSharp.Json;
using Quaratia2Spec.FSharp.Json.FromJson;
using QuaratiaProject;
using QuaratiaProject.Document;
using QuaratiaProject.Element;
using QuaratiaProject.Style;

namespace Quaratia2Spec.ToSpec
{
    /// <summary>
    /// ID → Style プロパティを保持するマップ
    /// </summary>
    public class StyleMap : IdMap
    {
        /// <summary>
        /// Keyed by style Id; Register builds each list from that style's properties, all tagged
        /// with the same source object.
        /// </summary>
        private readonly Dictionary<Guid, List<StyleProperty>> _props;
        /// <summary>
        /// Info プロパティを保持するマップ
        /// </summary>
        private readonly Dictionary<Guid, Info> _infos;
        private Dictionary<TypefaceKey, string> _typefaceToFullName;
        /// <summary>
        /// The setter is private, so callers can change the entries but cannot replace the
        /// dictionary.
        /// </summary>
        private Dictionary<TypefaceKey, string> _typefaceToCssName;

        #region プロパティの定義

        public Dictionary<Guid, List<StyleProperty>> Props => _props;
        private Dictionary<Guid, Info> Infos => _infos;

        /// <summary>
        /// Typeface to fontname
        /// </summary>
        private Dictionary<TypefaceKey, string> TypefaceToFullName {
            get => _typefaceToFullName;
            set => _typefaceToFullName = value;
        }

        /// <summary>
        /// Typeface to cssname
        /// </summary>
        public Dictionary<TypefaceKey, string> TypefaceToCssName {
            get => _typefaceToCssName;
            private set => _typefaceToCssName = value;
        }

        public StyleMap(bool isGrouping = false)
        {
            IsGrouping = isGrouping;
            _props = new Dictionary<Guid, List<StyleProperty>>();
            _infos = new Dictionary<Guid, Info>();
            TypefaceToFullName = new Dictionary<TypefaceKey, string>();
            TypefaceToCssName = new Dictionary<TypefaceKey, string>();
        }

        #endregion


        /// <summary>
        /// カスタムスタイルを登録する
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool AddCustomStyle(QuaratiaProject.Element.StyleList list, bool force = false)
        {
            // Clearing grouping first means that, with force, only a differing default style in
            // this pass can turn grouping back on.
            if (force)
                IsGrouping = false;

            foreach (var p in Props)
            {
                // default style
                if (p.Key == QuaratiaProject.Element.StyleList.DefaultStyleId)
                {
                    // The OR keeps grouping on once it has been set. Only the overridden subset of
                    // the stored properties is compared with the list's default style.
                    IsGrouping = IsGrouping || !Schema.Overridden(p.Value).ItemsEqual(list.DefaultStyle.GetProperties(), false);
                    continue;
                }

                var s = list.Get(p.Key, true);
                // An ID the list does not know (null) is recorded just like one whose properties
                // differ. ChildrenLists is not cleared here, so entries from earlier calls remain
                // until Register runs.
                if (s == null || !Schema.Overridden(p.Value).ItemsEqual(s.GetProperties(), false))
                    ChildrenLists.Add(p.Key);
            }

            if (IsGrouping)
                return true;

            // Returns true if any ID has been recorded so far, including IDs from earlier calls.
            return ChildrenLists.Any();
        }
        /// <summary>
        /// 共有スタイルなどを登録する
        /// </summary>
        /// <param name="styles"></param>
        public void Register(IEnumerable<Style> styles)
        {
            // Register starts over: grouping is off and all three collections are emptied before
            // refilling.
            IsGrouping = false;

            Props.Clear();
            Infos.Clear();
            ChildrenLists.Clear();

            foreach (var style in styles)
            {
                // default style and other styles which is registered in Quaratia
                Props[style.Id] = style.GetProperties()
                    .Select(prop => StyleProperty.Create(prop.Name, prop.GetValue(), (object)"<source>"))
                    .ToList();
                Infos[style.Id] = new Info(style, null);
            }
        }

        /// <summary>
        /// QuaratiaStyle 形式のスタイルを取得する
        /// </summary>
        /// <param name="info"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public Style ToStyle(Info info, QuaratiaProject.Element.StyleList list)
        {
            // When the Id was never registered, the lookup yields null and so does ToStyle.
            var props = Props.Get(info.Id) as List<StyleProperty>;
            if (props == null)
                return null;

            // Register fills Infos together with Props, so a registered Id has an entry; the
            // passed info is used only if the stored one is null.
            var i = Infos[info.Id] ?? info;

            return list.Style(props, i);
        }

        public override bool IsConstant(JSONObject x)
        {
            // Objects whose capabilities fail the style-name check are never constant.
            if (!Schema.StyleName(x.Capabilities))
                return false;

            if (IsGrouping)
                return true;

            var guid = x.GetId();
            // Without an id, a style object is not constant unless grouping is on.
            if (!Option.IsSome(guid))
                return false;

            // A recorded differing ID is constant. Otherwise the object is constant only when its
            // ID was never registered.
            if (ChildrenLists.Contains(guid.Value))
                return true;
            else
                return !Props.ContainsKey(guid.Value);
        }

        /// <summary>
        /// Builds an object with "id" taken from val and a "props" array of each property's JSON.
        /// ctx must be a Schema.StyleCtx, or the cast throws.
        /// </summary>
        static FParser.FParser.Json Json(IEnumerable<StyleProperty> props, object val, object ctx)
        {
            var styleCtx = (Schema.StyleCtx)ctx;
            var d = new FParser.FParser.Json();
            d.Add("id", (JSON)val);
            d.Add("props", (JSON)new JSON.ArrayType(
                props.Select(p => p.GenJson(styleCtx))
                ));

            return d;
        }
    }
}
