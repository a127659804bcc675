/*
 * Text element that holds an attributed string. The first constructor stores the string, and the
 * guid-based constructor leaves it null. AttributedString can be set only from inside this class.
 */
using System;

namespace TextElements
{
	public class AttributedTextElement : pxsC.gxsT
	{
		public AttributedTextElement(gzw.qzn project, Y2a.I2u attributedString) : base(project)
		{
			AttributedString = attributedString;
		}

		public AttributedTextElement(gzw.qzn project, Guid guid) : base(project, guid)
		{
		}

		public override string TypeName => wxDc.FxDB.bJku(301548);

		internal Y2a.I2u AttributedString 
        { 
	        get 
	        { 
		        return this._attributedString; 
	        }  

	        private set 
	        { 
		        this._attributedString = value; 
	        } 
        }

		private Y2a.I2u _attributedString;
	}
}
