/*
 * Event data that carries a local variable row and a text value, both set once at construction and
 * read-only.
 */
using System;
using rrz7 = global::Quaratia.Editors.Variables.LocalVariableRow;
using dLvA;

namespace Trzu
{
	public class RrzS : EventArgs
	{
		private readonly rrz7 _Row;

		private readonly string _Text;

		public rrz7 Row => _Row;

		public string Text => _Text;

		public RrzS(rrz7 a, string b)
		{
			dLvA.DLvO.MTTr();
			_Row = a;
			_Text = b;
		}
	}
}
