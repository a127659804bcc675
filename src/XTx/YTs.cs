/*
 * Extension method that turns a ReadValueOperation value into the property name to read, with a
 * flag that swaps in an alternate name for two of the operations.
 */
using Quaratia.Client.Interaction;
using System;
using System.ServiceModel;

namespace XTx 
{
	public static class YTs
	{
		public static String lhMw(this ReadValueOperation operation, Boolean useAlternate)
		{
			// Subtracting 1 shifts the cases, so underlying value 1 gives
			// "TargetElementIdProvider" and value 23 reaches case 22.
			switch((int)operation - 1)
			{
				case 0: 		
					return "TargetElementIdProvider";					
				case 1: 		
					return "InputType";					
				case 2: 		
					return "PlaceholderText";					
				case 3: 		
					return "Text";					
				case 4: 		
					return "TextCursor";					
				case 5: 		
					return "Hint";					
				case 6: 		
					return "SelectedItem";					
				case 7: 		
					return "Current";					
				case 8: 		
					return "PageName";					
				case 9: 		
					return "Location";					
				case 10: 		
					return "SelectedPath";					
				case 11: 		
					return "ImageFileName";					
				case 12: 		
					return "FinalUrlBaseWindow";					
				case 13: 		
					return "FinalUrlPopup";					
				case 14: 		
					return "FinalUrlWindow";					
				case 15: 		
					return "WindowWidth";					
				case 16: 		
					return "WindowHeight";					
				case 17: 		
					return "WindowLeft";					
				case 18: 		
					return "WindowTop";					
				case 19: 		
					return "WindowName";					
				case 20: 		
				// Cases 20 and 21 (values 21 and 22) behave identically: useAlternate returns
				// "checked" instead of "ToolTipTarget".
				if(useAlternate)
				{
					return "checked";					
				}
				return "ToolTipTarget";
				case 21: 		
				if(useAlternate)
				{
					return "checked";
				}
				return "ToolTipTarget";
				case 22:
					// Value 23 gets its name from a runtime lookup with key 89618 rather than a
					// literal.
					return hVv.VV2.DT1g(wxDc.FxDB.bJku(89618));
			}
			// Values 0, negatives and anything above 23 match no case and yield an empty string,
			// never null.
			return "";
		}
	}
}
