/*
 * Reads a JSON index with a Newtonsoft JsonReader and builds an AVV.qVP, filling its Root with a
 * tree of cVI.aV1 groups and its Heap with page ranges. WT3s walks the outer object and hands each
 * property to LT3m, which calls xT34 for groups, ReadItem for items and ReadPageRanges for range
 * arrays. Each reader assumes it starts on a value's opening token and returns on that value's
 * last token, so the caller's next Read reaches the following property name or EndObject. Property
 * names are compared with strings from wxDc.FxDB.bJku, and some values are skipped without being
 * parsed.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace XVJ {
public abstract class zVk {

    public static AVV.qVP WT3s(object reader)
    {
        JsonReader json = (JsonReader)reader;
        AVV.qVP index = new AVV.qVP();
        // From a fresh reader, the first Read reaches StartObject and the second reaches the first
        // property name (or EndObject if the object is empty).
        json.Read();
        json.Read();
        while (json.TokenType != JsonToken.EndObject)
        {
            LT3m(reader, index, (string)json.Value);
            json.Read();
        }
        // Called only after every property has been read, so it sees both Root and Heap when both
        // were present.
        index.dTkf();
        return index;
    }

    public static void LT3m(object reader, object index, object propertyName)
    {
        JsonReader json = (JsonReader)reader;
        string name = (string)propertyName;
        if (name == wxDc.FxDB.bJku(224106))
        {
            // Steps from the property name onto the value's StartObject, which is where xT34
            // expects to start.
            json.Read();
            ((AVV.qVP)index).Root = xT34(reader);
        }
        else if (name == wxDc.FxDB.bJku(224118))
        {
            json.Read();
            ((AVV.qVP)index).Heap = ReadHeap(json);
        }
        else if (name == wxDc.FxDB.bJku(224188)
            || name == wxDc.FxDB.bJku(184766)
            || name == wxDc.FxDB.bJku(224208)
            || name == wxDc.FxDB.bJku(224234))
        {
            // SkipValue advances onto the value and, for an object or array, consumes it through
            // its closing token; a scalar is left as the current token.
            SkipValue(json);
        }
    }

    private static void SkipValue(JsonReader json, bool advance = true)
    {
        // Callers pass false when the reader already stands on the value, as happens for nested
        // values inside SkipObject and SkipArray.
        if (advance)
        {
            json.Read();
        }
        if (json.TokenType == JsonToken.StartObject)
        {
            SkipObject(json);
        }
        else if (json.TokenType == JsonToken.StartArray)
        {
            SkipArray(json);
        }
    }

    private static void SkipObject(JsonReader json)
    {
        json.Read();
        while (json.TokenType != JsonToken.EndObject)
        {
            json.Read();
            if (json.TokenType == JsonToken.EndObject)
            {
                return;
            }
            SkipValue(json, false);
            json.Read();
        }
    }

    private static void SkipArray(JsonReader json)
    {
        // Moves to the first element or to EndArray; each element is skipped in place, then the
        // next Read reaches the following element.
        json.Read();
        while (json.TokenType != JsonToken.EndArray)
        {
            SkipValue(json, false);
            json.Read();
        }
    }

    private static Quaratia.Collections.PageRangeList ReadHeap(JsonReader json)
    {
        Quaratia.Collections.PageRangeList heap = new Quaratia.Collections.PageRangeList();
        json.Read();
        while (json.TokenType != JsonToken.EndObject)
        {
            ReadHeapProperty(json, heap, (string)json.Value);
            json.Read();
        }
        return heap;
    }

    private static void ReadHeapProperty(JsonReader json, Quaratia.Collections.PageRangeList heap, string name)
    {
        if (name == wxDc.FxDB.bJku(224130))
        {
            // ReadPageRanges starts from the property name itself, so no Read is needed before it.
            heap.SetRanges(ReadPageRanges(json));
        }
        else
        {
            SkipValue(json);
        }
    }

    public static cVI.aV1 xT34(object reader)
    {
        JsonReader json = (JsonReader)reader;
        cVI.aV1 group = new cVI.aV1();
        // Recursive: used both for Root and for every nested child group.
        json.Read();
        while (json.TokenType != JsonToken.EndObject)
        {
            ReadGroupProperty(json, group, (string)json.Value);
            json.Read();
        }
        return group;
    }

    private static void ReadGroupProperty(JsonReader json, cVI.aV1 group, string name)
    {
        if (name == wxDc.FxDB.bJku(224146))
        {
            // A JSON null leaves the member unset and returns with the reader on the Null token.
            json.Read();
            if (json.TokenType == JsonToken.Null)
            {
                return;
            }
            Dictionary<string, cVI.aV1> childGroups = new Dictionary<string, cVI.aV1>();
            json.Read();
            while (json.TokenType != JsonToken.EndObject)
            {
                string key = (string)json.Value;
                json.Read();
                // Dictionary.Add throws ArgumentException if the same key appears twice in one
                // object.
                childGroups.Add(key, xT34(json));
                json.Read();
            }
            group.ChildGroups = childGroups;
        }
        else if (name == wxDc.FxDB.bJku(184766))
        {
            json.Read();
            if (json.TokenType == JsonToken.Null)
            {
                return;
            }
            Dictionary<string, XVU.lVX> items = new Dictionary<string, XVU.lVX>();
            json.Read();
            while (json.TokenType != JsonToken.EndObject)
            {
                string key = (string)json.Value;
                json.Read();
                items.Add(key, ReadItem(json));
                json.Read();
            }
            group.Items = items;
        }
        else if (name == wxDc.FxDB.bJku(74476))
        {
            group.Name = json.ReadAsString();
        }
        else
        {
            SkipValue(json);
        }
    }

    private static XVU.lVX ReadItem(JsonReader json)
    {
        XVU.lVX item = new XVU.lVX();
        json.Read();
        while (json.TokenType != JsonToken.EndObject)
        {
            ReadItemProperty(json, item, (string)json.Value);
            json.Read();
        }
        return item;
    }

    private static void ReadItemProperty(JsonReader json, XVU.lVX item, string name)
    {
        if (name == wxDc.FxDB.bJku(223974))
        {
            // ReadAsInt32 yields null for a JSON null, which becomes 0 here; StartPage below keeps
            // the null instead.
            item.Id = json.ReadAsInt32().GetValueOrDefault();
        }
        else if (name == wxDc.FxDB.bJku(224018))
        {
            item.PageRanges = ReadPageRanges(json).ToArray();
        }
        else if (name == wxDc.FxDB.bJku(224042))
        {
            item.StartPage = json.ReadAsInt32();
        }
        else if (name == wxDc.FxDB.bJku(224064))
        {
            item.Length = json.ReadAsInt32().GetValueOrDefault();
        }
        else if (name == wxDc.FxDB.bJku(223982))
        {
            // A null date becomes DateTime.MinValue.
            item.LastWriteTime = json.ReadAsDateTime() ?? DateTime.MinValue;
        }
        else if (name == wxDc.FxDB.bJku(224080))
        {
            // The value is read as a signed Int32 and then cast, so in the default unchecked
            // context -1 becomes 4294967295.
            item.Crc32 = (uint)json.ReadAsInt32().GetValueOrDefault();
        }
        else if (name == wxDc.FxDB.bJku(118346))
        {
            json.Read();
            item.Key = ReadKey(json);
        }
        else if (name == wxDc.FxDB.bJku(224312)
            || name == wxDc.FxDB.bJku(224294)
            || name == wxDc.FxDB.bJku(224420)
            || name == wxDc.FxDB.bJku(224456)
            || name == wxDc.FxDB.bJku(224510)
            || name == wxDc.FxDB.bJku(224378)
            || name == wxDc.FxDB.bJku(224340)
            || name == wxDc.FxDB.bJku(224488))
        {
            // A single Read steps onto the value and discards it; unlike SkipValue, it does not
            // walk nested objects or arrays.
            json.Read();
        }
        else
        {
            SkipValue(json);
        }
    }

    private static List<VNQ.sNA> ReadPageRanges(JsonReader json)
    {
        List<VNQ.sNA> ranges = new List<VNQ.sNA>();
        // The first Read reaches the outer StartArray and the second reaches the first pair's
        // StartArray or the outer EndArray. Each pair holds two numbers: [[3,7],[10,2]] gives
        // (3,7) then (10,2), and a null number becomes 0.
        json.Read();
        json.Read();
        while (json.TokenType != JsonToken.EndArray)
        {
            int first = json.ReadAsInt32().GetValueOrDefault();
            int second = json.ReadAsInt32().GetValueOrDefault();
            ranges.Add(new VNQ.sNA(first, second));
            // The first Read reaches the pair's EndArray and the second reaches the next pair or
            // the outer EndArray.
            json.Read();
            json.Read();
        }
        return ranges;
    }

    private static VV5.HVg ReadKey(JsonReader json)
    {
        VV5.HVg key = default(VV5.HVg);
        json.Read();
        while (json.TokenType != JsonToken.EndObject)
        {
            // Passed by ref so that assignments land on the local that ReadKey returns.
            ReadKeyProperty(json, ref key, (string)json.Value);
            json.Read();
        }
        return key;
    }

    private static void ReadKeyProperty(JsonReader json, ref VV5.HVg key, string name)
    {
        if (name != wxDc.FxDB.bJku(224094))
        {
            return;
        }
        List<string> path = new List<string>(5);
        // Moves from the property name to StartArray, then to the first string element. Each
        // element's Value is collected in order, so ["a","b"] becomes Path {"a","b"}.
        json.Read();
        json.Read();
        while (json.TokenType != JsonToken.EndArray)
        {
            path.Add((string)json.Value);
            json.Read();
        }
        key.Path = path.ToArray();
    }
}


}
