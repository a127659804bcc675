using System.Runtime.CompilerServices;

namespace Quaratia.Script
{
	/// <summary>
	/// Holds one parsed condition: a bit mask per character code plus flags set by marker
	/// characters in the source text.
	/// </summary>
	public class ScriptCondition
	{
		/// <summary>
		/// 在条件语句外做一个反转的效果
		/// </summary>
		private bool inverted;

		/// <summary>
		/// 根据变量计算得出的条件结果
		/// </summary>
		private readonly int[] condition;

		/// <summary>
		/// 条件计算的代数
		/// </summary>
		private int generation;

		private int minusCount;

		/// <summary>
		/// 是否作为实参传入
		/// </summary>
		private bool isArgument;

		/// <summary>
		/// 是否作为另一个实参传入
		/// </summary>
		private bool isOtherArgument;

		/// <summary>
		/// 用于错误的时候定位条件语句的字符串
		/// </summary>
		private string sourceText;

		/// <summary>
		/// 在条件语句外做一个反转的效果
		/// </summary>
		[SpecialName]
		public bool GetInverted()
		{
			return inverted;
		}

		/// <summary>
		/// 在条件语句外做一个反转的效果
		/// </summary>
		[SpecialName]
		public void SetInverted(bool value)
		{
			inverted = value;
		}

		/// <summary>
		/// 根据变量计算得出的条件结果
		/// </summary>
		public int[] Condition => condition;

		/// <summary>
		/// 条件计算的代数
		/// </summary>
		[SpecialName]
		public int GetGeneration()
		{
			return generation;
		}

		/// <summary>
		/// 条件计算的代数
		/// </summary>
		[SpecialName]
		public void SetGeneration(int value)
		{
			generation = value;
		}

		/// <summary>
		/// Counts the '-' characters seen by the parser; it is only incremented there, never reset.
		/// </summary>
		[SpecialName]
		public int GetMinusCount()
		{
			return minusCount;
		}

		[SpecialName]
		public void SetMinusCount(int value)
		{
			minusCount = value;
		}

		/// <summary>
		/// 是否作为实参传入
		/// </summary>
		[SpecialName]
		public bool GetIsArgument()
		{
			return isArgument;
		}

		/// <summary>
		/// 是否作为实参传入
		/// </summary>
		[SpecialName]
		public void SetIsArgument(bool value)
		{
			isArgument = value;
		}

		/// <summary>
		/// 是否作为另一个实参传入
		/// </summary>
		[SpecialName]
		public bool GetIsOtherArgument()
		{
			return isOtherArgument;
		}

		/// <summary>
		/// 是否作为另一个实参传入
		/// </summary>
		[SpecialName]
		public void SetIsOtherArgument(bool value)
		{
			isOtherArgument = value;
		}

		/// <summary>
		/// 用于错误的时候定位条件语句的字符串
		/// </summary>
		[SpecialName]
		public string GetSourceText()
		{
			return sourceText;
		}

		/// <summary>
		/// 用于错误的时候定位条件语句的字符串
		/// </summary>
		[SpecialName]
		public void SetSourceText(string value)
		{
			sourceText = value;
		}

		/// <summary>
		/// 给定字段实例化一个新的<see cref="T:Quaratia.Script.ScriptCondition" />类。
		/// </summary>
		public ScriptCondition()
		{
			// One slot per character code below 256; the parser indexes this array directly by
			// character.
			condition = new int[256];
		}
	}
}
