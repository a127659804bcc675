/*
 * Converts filter combination types to and from integer codes and to display strings, and maps a
 * separate set of integer codes to filter operator display strings. The display strings are read
 * once from the Strings resources into static fields when the class is first used. Each method
 * throws ArgumentException for a value outside its mapping.
 */
using System;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.Conversion
{
  public static class Extensions
  {
    private static readonly string Smart = Strings.ConditionTypeSmart;
    private static readonly string All = Strings.ConditionTypeAll;
    private static readonly string Any = Strings.ConditionTypeAny;
    private static readonly string Contains = Strings.FilterOperatorContains;
    private static readonly string NotContains = Strings.FilterOperatorDoesNotContain;
    private static readonly string Equals = Strings.FilterOperatorEquals;


    /// <summary>
    /// The codes run Any 0, All 1, Smart 2. AsFilterComboType inverts this mapping, so converting
    /// to an int and back returns the original value.
    /// </summary>
    public static int AsTypeInt(this FilterComboType a)
    {
      switch (a)
      {
        case FilterComboType.Smart:
          return 2;
        case FilterComboType.All:
          return 1;
        case FilterComboType.Any:
          return 0;
      }
      throw new ArgumentException("Not valid type of FilterComboType");
    }

    public static FilterComboType AsFilterComboType(this int a)
    {
      switch (a)
      {
        case 2:
          return FilterComboType.Smart;
        case 1:
          return FilterComboType.All;
        case 0:
          return FilterComboType.Any;
      }
      throw new ArgumentException("Not valid type of value");
    }

    public static string Description(this FilterComboType type)
    {
      switch (type)
      {
        case FilterComboType.All:
          return All;
        case FilterComboType.Any:
          return Any;
        case FilterComboType.Smart:
          return Smart;
        default:
          throw new ArgumentException("Not valid type of FilterComboType");
      }
    }

    /// <summary>
    /// These codes are separate from the FilterComboType codes: 0 gives the contains text, 1 the
    /// does-not-contain text and 2 the equals text, so 0.AsDescriptionString() is not the Any text.
    /// </summary>
    public static string AsDescriptionString(this int a)
    {
      switch (a)
      {
        case 0:
          return Contains;
        case 1:
          return NotContains;
        case 2:
          return Equals;
      }
      throw new ArgumentException("Not valid type of value");
    }
  }
}
