using System;
using System.Runtime.CompilerServices;
using KABK;
using MU4H;
using lMNp;
using q1JU;
using xAPw;

namespace Contracts
{
	/// <summary>
	/// GetNativeControl returns the underlying toolkit control untyped, so callers must cast it
	/// themselves.
	/// </summary>
	public interface IPlatformControl : IDisposable
	{
		object GetNativeControl();

		IU49 GetOwner();

		void SetOwner(IU49 value);

		fABu GetParentView();

		void SetParentView(fABu value);

		void ApplyLayout(P1J1 panelLayout);

		void Focus();

		dAPE GetLocation();

		void SetLocation(dAPE value);

		XMN2 GetSize();

		void SetSize(XMN2 value);

		bool GetVisible();

		void SetVisible(bool value);
	}
}
