/*
 * Disposable wrapper over a native control that exposes the native object, the IU49 owner, the
 * fABu parent view, P1J1 layout application and focus, along with get and set pairs for location,
 * size and visibility. Through the aliases, location is a Quaratia.Geometry.Vector2D and size is a
 * Geometry.Size2D.
 */
using System;
using System.Runtime.CompilerServices;
using KABK;
using MU4H;
using Size2D = global::Geometry.Size2D;
using q1JU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace Contracts
{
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

		Size2D GetSize();

		void SetSize(Size2D value);

		bool GetVisible();

		void SetVisible(bool value);
	}
}
