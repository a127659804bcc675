/*
 * Plain settable holder for an auto-generation URL, project name, workspace name and an optional
 * user-only flag; every value starts null and nothing is validated.
 */
using System;
namespace Quaratia.Platform.Storage.RevisionTracking
{	public 	class AutoGenInfo
	{
		private string autoGenUrl;
		private string projectName;
		private string workspaceName;
		public string AutoGenUrl
		{
			get
			{
				return autoGenUrl;
			}
			set
			{
				autoGenUrl = value;
			}
		}
		public string ProjectName
		{
			get
			{
				return projectName;
			}
			set
			{
				projectName = value;
			}
		}
		public string WorkspaceName
		{
			get
			{
				return workspaceName;
			}
			set
			{
				workspaceName = value;
			}
		}
		/// <summary>
		/// Null means the flag was never set.
		/// </summary>
		public System.Boolean? IsUserOnly
		{get; set;}
		public AutoGenInfo()
		{
			dLvA.DLvO.MTTr();
		}
	}
}
