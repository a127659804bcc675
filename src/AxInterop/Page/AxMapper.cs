/*
 * Models page elements and template structures. AxHeading keeps heading text and turns it into
 * plain text, optionally wrapped in a div marker. AxFontMapping records how a font name maps onto
 * web font attributes, and its static FindMapping picks the best mapping for a font descriptor
 * from a mapper's list. The template types build a tree of named nodes with attribute lists.
 * VariableContext scopes are chained through parent links, and VariableContextStack pushes and
 * pops them over a permanent root scope.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaratia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AxInterop.Page
{
    public class AxHeading : AxElement
    {
        private bool disabled;
        private string name;
        private bool fontFace;
        private string text;
        /// <summary>
        /// Text starts as an empty string, not null; FontFace and Disabled start false.
        /// </summary>
        public AxHeading(AxPage parent, string name) : base(parent)
        {
            text = "";
            Name = name;
        }

        /// <summary>
        /// Leaves Name null, because only the name constructor assigns it.
        /// </summary>
        public AxHeading(AxPage parent, System.Guid id) : base(parent, id)
        {
            text = "";
        }

        public bool Disabled
        {
            get
            {
                return disabled;
            }
            set
            {
                disabled = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public bool FontFace
        {
            get
            {
                return fontFace;
            }
            set
            {
                fontFace = value;
            }
        }
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        /// <summary>
        /// Both branches convert Text with TextConverter.HtmlToPlainText(Text, " "). When FontFace
        /// is true the converted text is wrapped as "&lt;div fontface&gt;…&lt;/div&gt;"; otherwise
        /// it is returned bare.
        /// </summary>
        public string GetHtml()
        {
            if (FontFace)
                return string.Format("<div fontface>{0}</div>", Quaratia.Platform.TextConverter.HtmlToPlainText(Text, " "));
            else
                return Quaratia.Platform.TextConverter.HtmlToPlainText(Text, " ");
        }
        public override string TypeName
        {
            get { return "Heading"; }
        }
    }
}

namespace AxInterop.Fonts
{
    /// <summary>
    /// One mapping entry. Font is the key FindMapping matches against a descriptor's family; the
    /// Typeface fields are compared only when UseTypeface is true.
    /// </summary>
    public class AxFontMapping : AxElement
    {
        private string font;
        private string fontFamily;
        private bool useTypeface;
        private string typefaceName;
        private int typefaceWeight;
        private Quaratia.Platform.AxFontStyle typefaceStyle;
        private int typefaceStretch;
        private string fontWeight;
        private string fontStyle;
        /// <summary>
        /// Sets the string fields to empty rather than null. UseTypeface stays false, and the
        /// weight and stretch stay zero.
        /// </summary>
        public AxFontMapping(AxPage parent, string name) : base(parent)
        {
            Font = name;
            TypefaceName = "";
            FontFamily = "";
            FontStyle = "";
            FontWeight = "";
        }

        /// <summary>
        /// Leaves every string field null, so GetFontFamilies relies on its IsNullOrEmpty checks
        /// for mappings built this way.
        /// </summary>
        public AxFontMapping(AxPage parent, System.Guid id) : base(parent, id)
        {
        }

        public override string TypeName
        {
            get { return "AxFont"; }
        }
        public string Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
            }
        }
        public string FontFamily
        {
            get
            {
                return fontFamily;
            }
            set
            {
                fontFamily = value;
            }
        }
        public bool UseTypeface
        {
            get
            {
                return useTypeface;
            }
            set
            {
                useTypeface = value;
            }
        }
        public string TypefaceName
        {
            get
            {
                return typefaceName;
            }
            set
            {
                typefaceName = value;
            }
        }
        public int TypefaceWeight
        {
            get
            {
                return typefaceWeight;
            }
            set
            {
                typefaceWeight = value;
            }
        }
        public Quaratia.Platform.AxFontStyle TypefaceStyle
        {
            get
            {
                return typefaceStyle;
            }
            set
            {
                typefaceStyle = value;
            }
        }
        public int TypefaceStretch
        {
            get
            {
                return typefaceStretch;
            }
            set
            {
                typefaceStretch = value;
            }
        }
        public string FontWeight
        {
            get
            {
                return fontWeight;
            }
            set
            {
                fontWeight = value;
            }
        }
        public string FontStyle
        {
            get
            {
                return fontStyle;
            }
            set
            {
                fontStyle = value;
            }
        }
        /// <summary>
        /// Appends the typeface name only for typeface mappings. For example, Font "Arial" with
        /// UseTypeface true and TypefaceName "Bold" gives "Arial Bold"; with UseTypeface false it
        /// gives "Arial".
        /// </summary>
        public string FontName
        {
            get { return Font + (UseTypeface ? " " + TypefaceName : ""); }
        }
        /// <summary>
        /// Builds a comma-separated list in a fixed order: FontFamily, then FontWeight and
        /// FontStyle, the last two only when UseTypeface is true. Empty values are skipped, so
        /// FontFamily "serif", weight "700" and an empty style give "serif,700". With nothing set
        /// the result is "".
        /// </summary>
        public string GetFontFamilies()
        {
            var attributeValues = new List<string>();

            if (!string.IsNullOrEmpty(FontFamily))
                attributeValues.Add(FontFamily);

            if (UseTypeface)
            {
                if (!string.IsNullOrEmpty(FontWeight))
                    attributeValues.Add(FontWeight);
                if (!string.IsNullOrEmpty(FontStyle))
                    attributeValues.Add(FontStyle);
            }

            string str = "";
            // Puts a comma before every item except the first, with no spaces, so no separator
            // leads or trails.
            for (int index = 0; index < attributeValues.Count; ++index)
            {
                if (index != 0)
                    str += ",";
                str += attributeValues[index];
            }

            return str;
        }
        /// <summary>
        /// Takes untyped arguments and casts them to FontDescriptor and WebFontMapper, so other
        /// types throw InvalidCastException. Returns null when mapper is null.
        /// </summary>
        public static AxFontMapping FindMapping(object mapper, object font, int weight = -1, Quaratia.Platform.AxFontStyle style = Quaratia.Platform.AxFontStyle.None)
        {
            var fontDescriptor = (FontDescriptor)font;
            if (mapper == null)
                return null;

            // The defaults -1 and AxFontStyle.None mean "use the descriptor's own value". A caller
            // can override weight or style, but stretch always comes from the descriptor.
            if (weight == -1)
                weight = fontDescriptor.Weight;
            if (style == Quaratia.Platform.AxFontStyle.None)
                style = fontDescriptor.Style;

            // Only mappings whose Font equals the descriptor's Family are examined. The first
            // typeface mapping that matches weight, stretch and style exactly is returned at once.
            // Otherwise the first non-typeface mapping seen is kept as a fallback, and
            // non-matching typeface mappings are ignored. For example, with a plain mapping A
            // followed by a typeface mapping B (weight 700), a query for 700 returns B, and a
            // query for 400 returns A. If neither kind is found the result is null.
            AxFontMapping other_match = null;
            foreach (var current_mapping in ((WebFontMapper)mapper).GetFontMappings().Where(currMapping => currMapping.Font == fontDescriptor.Family))
            {
                if (current_mapping.UseTypeface && current_mapping.TypefaceWeight == weight &&
                    current_mapping.TypefaceStretch == fontDescriptor.Stretch &&
                    current_mapping.TypefaceStyle == style)
                    return current_mapping;
                else if (!current_mapping.UseTypeface && other_match == null)
                    other_match = current_mapping;
            }

            return other_match;
        }
    }
}
namespace AxInterop.Templates
{
    public class TemplateFragment : TemplateNode
    {
        public TemplateFragment(string name) : base(name)
        {
        }
        public StringBuilder Render(VariableContext variableContext, StringBuilder xmlSb)
        {
            return null;
        }
    }
}

namespace AxInterop.Templates
{
    public class TemplateParameter
    {
        private readonly string name;
        private readonly string value;
        public string Name
        {
            get
            {
                return name;
            }
        }
        public string Value
        {
            get
            {
                return value;
            }
        }
    }
}

namespace AxInterop.Templates
{
    /// <summary>
    /// One scope in a chain. Locals are read only from this scope. Variables set with SetVariable
    /// are searched up through parent scopes by FindVariable. Hashtable returns null for a missing
    /// key, and setting an existing name overwrites it.
    /// </summary>
    public class VariableContext
    {
        private readonly VariableContext parent;
        private readonly Hashtable localVariables;
        private readonly Hashtable globalVariables;
        private readonly TemplateElement owner;
        public VariableContext(VariableContext parent, TemplateElement owner)
        {
            localVariables = new Hashtable();
            globalVariables = new Hashtable();
            this.parent = parent;
            this.owner = owner;
        }
        public TemplateElement GetOwner()
        {
            return owner;
        }
        public void SetLocal(string name, object value)
        {
            localVariables[name] = value;
        }
        public object GetLocal(string name)
        {
            return localVariables[name];
        }
        public void SetVariable(string name, object value)
        {
            globalVariables[name] = value;
        }
        public object GetVariable(string name)
        {
            return globalVariables[name];
        }
        /// <summary>
        /// Walks exactly maxLevel parents and reads only that scope's variables, without searching.
        /// maxLevel 2 reads the grandparent. A chain shorter than maxLevel, or a negative maxLevel,
        /// runs off the root and returns null.
        /// </summary>
        public object GetVariableAtLevel(string name, int maxLevel)
        {
            if (maxLevel == 0)
                return GetVariable(name);
            else if (parent != null)
                return parent.GetVariableAtLevel(name, maxLevel - 1);
            else
                return null;
        }
        /// <summary>
        /// Returns the value from the nearest scope holding the key. ContainsKey is used rather
        /// than a null test, so a name stored with a null value stops the search and hides any
        /// outer value.
        /// </summary>
        public object FindVariable(string name)
        {
            if (globalVariables.ContainsKey(name))
                return GetVariable(name);
            else if (parent != null)
                return parent.FindVariable(name);
            return null;
        }
    }
}

namespace AxInterop.Templates
{
    /// <summary>
    /// The root context, with null parent and null owner, is created in the constructor and can
    /// never be popped.
    /// </summary>
    public class VariableContextStack
    {
        private readonly ArrayList contexts;
        public VariableContextStack()
        {
            contexts = new ArrayList();
            contexts.Add(new VariableContext(null, null));
        }
        /// <summary>
        /// The stack always holds at least the root, so this returns a non-null context as long as
        /// only these methods change the list.
        /// </summary>
        public VariableContext GetCurrentContext()
        {
            VariableContext context = null;
            if (contexts.Count > 0)
                context = (VariableContext)contexts[contexts.Count - 1];
            return context;
        }
        /// <summary>
        /// The new context's parent is the current top, so lookups from it reach every outer scope.
        /// Each push should be balanced by a PopContext.
        /// </summary>
        public VariableContext PushContext(TemplateElement owner)
        {
            VariableContext context = null;

            context = new VariableContext(GetCurrentContext(), owner);
            contexts.Add(context);

            return context;
        }
        /// <summary>
        /// Refuses to remove the root: popping when only the root remains throws instead of
        /// emptying the stack.
        /// </summary>
        public void PopContext()
        {
            if (contexts.Count == 1)
                throw new Exception("PopVariableContext0");
            else
                contexts.RemoveAt(contexts.Count - 1);
        }
    }
}

namespace AxInterop.Templates
{
    /// <summary>
    /// Keeps the attribute collection reference it is given; GetAttributes returns that same
    /// object.
    /// </summary>
    public class TemplateElement : TemplateNode
    {
        private readonly TemplateAttributeCollection attributes;
        public TemplateElement(string name, TemplateAttributeCollection attributes) : base(name)
        {
            this.attributes = attributes;
        }
        public TemplateAttributeCollection GetAttributes()
        {
            return attributes;
        }
        public StringBuilder Render(VariableContext variableContext)
        {
            return null;
        }
    }
}

namespace AxInterop.Templates
{
    /// <summary>
    /// Base for every template node; the name is fixed at construction.
    /// </summary>
    public abstract class TemplateNode
    {
        private readonly string name;
        protected TemplateNode(string name)
        {
            this.name = name;
        }
        public string Name
        {
            get
            {
                return name;
            }
        }
    }
}

namespace AxInterop.Templates
{
    public class TemplateAttribute
    {
        private readonly string name;
        private readonly string value;
        public TemplateAttribute(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
        public string Name
        {
            get
            {
                return name;
            }
        }
        public string Value
        {
            get
            {
                return value;
            }
        }
    }
}

namespace AxInterop.Templates
{
    /// <summary>
    /// Holds attributes in insertion order, and duplicate names are allowed.
    /// </summary>
    public class TemplateAttributeCollection : CollectionBase
    {
        /// <summary>
        /// Linear, case-sensitive scan that returns the first attribute with this name, so an
        /// earlier duplicate shadows later ones. Returns null when no attribute matches.
        /// </summary>
        public TemplateAttribute this[string Name]
        {
            get
            {
                foreach (TemplateAttribute attribute in this)
                {
                    if (attribute.Name.Equals(Name))
                        return attribute;
                }
                return null;
            }
        }
        /// <summary>
        /// Casts the stored item; an index outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        public TemplateAttribute this[int Index]
        {
            get
            {
                return (TemplateAttribute)base.InnerList[Index];
            }
        }
        public void Add(TemplateAttribute p)
        {
            InnerList.Add(p);
        }
        /// <summary>
        /// Appends in the list's order. foreach casts each item to TemplateAttribute, so an item of
        /// another type throws InvalidCastException.
        /// </summary>
        public void AddRange(IList p)
        {
            foreach (TemplateAttribute item in p)
            {
                Add(item);
            }
        }
        public TemplateAttributeCollection()
        {
        }
    }
}

namespace AxInterop.Templates
{
    /// <summary>
    /// A leaf node pairing a name with literal text.
    /// </summary>
    public class TemplateText : TemplateNode
    {
        private readonly string text;
        public TemplateText(string name, string text) : base(name)
        {
            this.text = text;
        }
        public string Text
        {
            get
            {
                return text;
            }
        }
    }
}
