/*
 * Defines project objects for image-pair and font mappings, a font-map lookup, and nested story
 * scopes for variables. StoryScopeMgr keeps scopes as a stack: NewScope makes the current top the
 * new scope's parent, so lookups in StoryScope can walk outward through the parent chain.
 * FontMap.GetFontMap takes the FontRenderController's font-map list and filters it against a
 * TextStyle. It prefers an exact typeface match and falls back to a mapping for the same family
 * that has no typeface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Project;
using Model;
using Utils;
using Formatting;
using Styles;
using Rendering;
using StringUtils = global::MelsaVan.StringExtensions;

namespace ImageMapping
{
	public class IImagePairMap : AbstractObject
	{
		public IImagePairMap(GlobalProject a, String b) : base(a)
		{
			Name = b;
		}
		public IImagePairMap(GlobalProject a, Guid b) : base(a, b)
		{
		}

		bool disabled;
		public bool Disabled
		{
			get { return disabled; }
			set
			{
				disabled = value;
			}
		}

		String regular;
		public String Name
		{
			get { return regular; }
			set
			{
				regular = value;
			}
		}

		bool fontFace;
		public bool FontFace
		{
			get { return fontFace; }
			set
			{
				fontFace = value;
			}
		}

		/// <summary>
		/// Starts as an empty string rather than null, so dataIndex has a value to pass on even
		/// when Text was never set.
		/// </summary>
		String regular_1 = "";
		public String Text
		{
			get { return regular_1; }
			set
			{
				regular_1 = value;
			}
		}


		/// <summary>
		/// Builds the index from Text with "-" as its separator argument. The ".ttf" suffix is
		/// added only when FontFace is set.
		/// </summary>
		public String dataIndex()
		{
			if (FontFace)
				return StringUtils.Format("{0}.ttf", new object[] { PropUtils.generateDataIndex(Text, "-") });
			else
				return PropUtils.generateDataIndex(Text, "-");
		}

		public override String TypeName
		{
			get { return "Image Pair Mapping"; }
		}
	}
}

namespace FontMapping
{
	public class FontMap : AbstractObject
	{
		/// <summary>
		/// The string constructor sets the descriptive strings to "" while the Guid constructor
		/// leaves them null; GetKey treats null and empty alike.
		/// </summary>
		public FontMap(GlobalProject a, String b) : base(a)
		{
			Font = b;
			FontStyle = "";
			FontWeight = "";
			TypefaceName = "";
			FontFamily = "";
		}
		public FontMap(GlobalProject a, Guid b) : base(a, b)
		{
		}
		 
		public override String TypeName
		{
			get { return "Font Mapping"; }
		}

		String regular;
		public String Font
		{
			get { return regular; }
			set
			{
				regular = value;
			}
		}

		String regular_1;
		public String FontFamily
		{
			get { return regular_1; }
			set
			{
				regular_1 = value;
			}
		}
		
		bool regular_2;
		public bool UseTypeface
		{
			get { return regular_2; }
			set
			{
				regular_2 = value;
			}
		}

		String regular_3;
		public String TypefaceName
		{
			get { return regular_3; }
			set
			{
				regular_3 = value;
			}
		}

		int regular_4;
		public int TypefaceWeight
		{
			get { return regular_4; }
			set
			{
				regular_4 = value;
			}
		}
		
		Quaratia.Platform.AxFontStyle regular_5;
		public Quaratia.Platform.AxFontStyle TypefaceStyle
		{
			get { return regular_5; }
			set
			{
				regular_5 = value;
			}
		}

		int regular_6;
		public int TypefaceStretch
		{
			get { return regular_6; }
			set
			{
				regular_6 = value;
			}
		}

		String regular_7;
		public String FontWeight
		{
			get { return regular_7; }
			set
			{
				regular_7 = value;
			}
		}

		String regular_8;
		public String FontStyle
		{
			get { return regular_8; }
			set
			{
				regular_8 = value;
			}
		}

		/// <summary>
		/// Appends the typeface name only when UseTypeface is set, e.g. Font "Arial" with
		/// TypefaceName "Bold" gives "Arial-Bold", otherwise just "Arial".
		/// </summary>
		public String FontName
		{
			get
			{
				return Font + (UseTypeface ? "-" + TypefaceName : "");
			}
		}
		
		/// <summary>
		/// Joins the non-empty parts with "-". FontWeight and FontStyle count only when UseTypeface
		/// is set, e.g. family "Sans", weight "700", style "" gives "Sans-700". If every part is
		/// empty or null, the result is "".
		/// </summary>
		public String GetKey()
		{
			List<String> parts = new List<String>();
			
			if (!string.IsNullOrEmpty(FontFamily))
				parts.Add(FontFamily);

			if (UseTypeface)
			{
				if (!string.IsNullOrEmpty(FontWeight))
					parts.Add(FontWeight);

				if (!string.IsNullOrEmpty(FontStyle))
					parts.Add(FontStyle);
			}

			String key = "";

			for (int i = 0; i < parts.Count; i++)
			{
				if (i != 0)
					key += "-";

				key += parts[i];
			}

			return key;
		}
		
		public static FontMap GetFontMap(
				Object fontRenderController,
				Object style,
				int typefaceWeight = -1,
				Quaratia.Platform.AxFontStyle typefaceStyle = Quaratia.Platform.AxFontStyle.None)
		{
			// The cast runs before the controller null check, so a style that is not a TextStyle
			// throws even when the controller is null.
			TextStyle style_ = (TextStyle)style;

			if (fontRenderController == null)
				return null;
			
			// -1 and AxFontStyle.None act as markers meaning "take the value from the style".
			if (typefaceWeight == -1)
				typefaceWeight = style_.Weight;

			if (typefaceStyle == Quaratia.Platform.AxFontStyle.None)
				typefaceStyle = style_.Style;

			FontMap fallbackMatch = null;

			List<FontMap> fontMaps = ((FontRenderController)fontRenderController).getFontMaps();

			// Only mappings whose Font equals the style's family are considered, in list order.
			foreach (var currMapping in fontMaps.Where(currMapping => currMapping.Font == style_.Family))
			{
				if (!currMapping.UseTypeface)
				{
					// Keeps the first typeface-less mapping as a fallback but keeps searching,
					// because a typeface match later in the list wins.
					if (fallbackMatch == null)
						fallbackMatch = currMapping;
					continue;
				}

				// A typeface mapping must match weight, stretch and style exactly; any mismatch
				// skips it.
				if (currMapping.TypefaceWeight != typefaceWeight)
					continue;

				if (currMapping.TypefaceStretch != style_.Stretch)
					continue;

				if (currMapping.TypefaceStyle != typefaceStyle)
					continue;

				return currMapping;
			}
			// Null when the family has no typeface-less mapping and no exact typeface match.
			return fallbackMatch;
		}
	}
}

namespace Expressions
{
	public class ExpressionDefinition : Naming.NamedThing
	{
		public ExpressionDefinition(String thingName) : base(thingName)
		{
		}

		public System.Text.StringBuilder WriteXml(Stories.StoryScope scope, System.Text.StringBuilder psb)
		{
			return null;
		}
	}
}

namespace LocaleUi
{
	public class LocaleUiControlParameter
	{
		private readonly String regular;
		private readonly String regular_1;
		public LocaleUiControlParameter(String name, String value)
		{
			regular = name;
			regular_1 = value;
		}

		public String Name
		{
			get { return regular; }
		}

		public String Value
		{
			get { return regular_1; }
		}
	}
}

namespace Stories
{
	/// <summary>
	/// Holds two separate tables: SetLocalVar/GetLocalVar use one and SetVar/GetVar the other. Only
	/// the second is searched by the parent-walking lookups. Missing keys read as null through the
	/// Hashtable indexer.
	/// </summary>
	public class StoryScope
	{
		private readonly StoryScope regular;
		private readonly Hashtable regular_1;
		private readonly Hashtable regular_2;
		private readonly Workflows.WorkflowDefinition regular_3;
		
		public StoryScope(StoryScope parentScope, Workflows.WorkflowDefinition m)
		{
			regular_1 = new Hashtable();
			regular_2 = new Hashtable();

			regular = parentScope;
			regular_3 = m;
		}

		
		public Workflows.WorkflowDefinition Workflow
		{
			get { return regular_3; }
		}

		public void SetLocalVar(String name, Object value)
		{
			regular_1[name] = value;
		}

		public Object GetLocalVar(String name)
		{
			return regular_1[name];
		}

		public void SetVar(String name, Object value)
		{
			regular_2[name] = value;
		}

		public Object GetVar(String name)
		{
			return regular_2[name];
		}

		/// <summary>
		/// Level 0 reads this scope's vars, level 1 the parent's, level 2 the grandparent's. If the
		/// chain ends first, the result is null.
		/// </summary>
		public Object GetScopedVar(String name, int scopeLevel)
		{
			if (scopeLevel == 0)
				return GetVar(name);

			if (regular == null)
				return null;

			return regular.GetScopedVar(name, scopeLevel - 1);
		}

		/// <summary>
		/// Stops at the nearest scope whose var table contains the key, even if the stored value is
		/// null. If no scope has it, the root's GetVar returns null.
		/// </summary>
		public Object GetNonLocalVar(String name)
		{
			if (!regular_2.ContainsKey(name) && (regular != null))
				return regular.GetNonLocalVar(name);

			return GetVar(name);
		}
	}
}

namespace StoryScopes
{
	public class StoryScopeMgr
	{
		private readonly ArrayList regular;
		
		/// <summary>
		/// The current scope is the last one added; the result is null when no scope exists.
		/// </summary>
		public Stories.StoryScope GetInstance()
		{
			Stories.StoryScope instance = null;

			if (regular.Count > 0)
				instance = (Stories.StoryScope)regular[regular.Count - 1];

			return instance;
		}
		
		public Stories.StoryScope NewScope(Workflows.WorkflowDefinition m)
		{
			Stories.StoryScope scope = new Stories.StoryScope(GetInstance(), m);
				
			regular.Add(scope);
				
			return scope;
		}

		/// <summary>
		/// Refuses to pop the last remaining scope and throws instead, so a base scope stays in
		/// place.
		/// </summary>
		public void EndScope()
		{
			if (regular.Count == 1)
				throw new Exception("");

			regular.RemoveAt(regular.Count - 1);
		}
	}
}

namespace Workflows
{
	public class WorkflowDefinition : Naming.NamedThing
	{
		private readonly Quaratia.Xml.AxUICondition condition;

		public WorkflowDefinition(String thingName, Quaratia.Xml.AxUICondition a) : base(thingName)
		{
			condition = a;
		}
		public Quaratia.Xml.AxUICondition Condition
		{
			get { return condition; }
		}
		public System.Text.StringBuilder WriteXml(Stories.StoryScope scope)
		{
			return null;
		}
	}
}

namespace Naming
{
	/// <summary>
	/// The name is fixed at construction and exposed read-only.
	/// </summary>
	public abstract class NamedThing
	{
		private readonly String header;

		protected NamedThing(String thingName)
		{
			header = thingName;
		}

		public String Name
		{
			get { return header; }
		}
	}
}

namespace Parameters
{
	/// <summary>
	/// Immutable name/value pair; both strings are set once in the constructor.
	/// </summary>
	public class Parameter
	{
		private readonly String name;
		private readonly String value;
		
		public Parameter(String name, String value)
		{
			this.name = name;
			this.value = value;
		}

		public String Name
		{
			get { return name; }
		}

		public String Value
		{
			get { return value; }
		}
	}
}
