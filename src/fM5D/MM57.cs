/*
 * Holds a description, a boolean and a second string, each read and written through a plain getter
 * and setter pair with no checks.
 */
using bMPz;

namespace fM5D
{
	public class MM57 : jMPp
	{
		private string description;

		private bool flag;

		private string text;

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		public bool lM56()
		{
			return flag;
		}

		public void sM5P(bool value)
		{
			flag = value;
		}

		public string EM54()
		{
			return text;
		}

		public void gM58(string value)
		{
			text = value;
		}

		public MM57()
		{
			dLvA.DLvO.MTTr();
		}
	}
}
