using System;
using System.Runtime.CompilerServices;

namespace Quaratia.Utility
{
	/// <summary>
	/// 计时器参数
	/// </summary>
	public class TimerArgs : EventArgs
	{
		/// <summary>
		/// 脚本代码块Id
		/// </summary>
		private readonly int scriptId;

		/// <summary>
		/// 计时器名称
		/// </summary>
		private readonly string timerName;

		/// <summary>
		/// 间隔计时
		/// </summary>
		private readonly int interval;

		/// <summary>
		/// 脚本代码块Id
		/// </summary>
		[SpecialName]
		public int GetScriptId()
		{
			return scriptId;
		}

		/// <summary>
		/// 计时器名称
		/// </summary>
		[SpecialName]
		public string GetTimerName()
		{
			return timerName;
		}

		/// <summary>
		/// 间隔计时
		/// </summary>
		[SpecialName]
		public int GetInterval()
		{
			return interval;
		}

		/// <summary>
		/// 给定字段实例化一个新的<see cref="T:Quaratia.Utility.TimerArgs" />类。
		/// </summary>
		public TimerArgs(string name, int milliseconds, int codeCollectionId)
		{
			// Fields are readonly and there are no setters, so the timer name, interval and script
			// id are fixed once the args are built.
			timerName = name;
			interval = milliseconds;
			scriptId = codeCollectionId;
		}
	}
}
