/*
 * Reads the current input method composition from a context: the composition or result text, its
 * clauses as start and length pairs, and the target clause found from per-character attribute
 * bytes. Each query first asks for the size with a null buffer, then fetches into a buffer of that
 * size.
 */
namespace TLwF
{
	using dLvA;
	using fLwJ;
	using nIFf;
	using rVaK;
	using System;
	using System.Collections.Generic;
	using System.Drawing.Drawing2D;
	using System.Security.AccessControl;
	using System.ServiceModel;
	
	public abstract class JLwL
	{
		/// <summary>
		/// Opens the input context first if it is closed, then releases it with ImmReleaseContext.
		/// </summary>
		private static dVau CreateOpenStatusAction(nint window, nint context)
		{
			return () =>
			{
				if (!Quaratia.Win32Wrapper.Imm32.ImmGetOpenStatus(context))
				{
					Quaratia.Win32Wrapper.Imm32.ImmSetOpenStatus(context, true);
				}
				Quaratia.Win32Wrapper.Imm32.ImmReleaseContext(window, context);
			};
		}
	
		public static KIFQ GetTargetClause(nint context)
		{
			int
				length = Quaratia.Win32Wrapper.Imm32.ImmGetCompositionBytes(context, 16, null, 0U);
			if (length <= 0)
			{
				return KIFQ.lIFW;
			}
			byte[]
				attributes = new byte[length];
			Quaratia.Win32Wrapper.Imm32.ImmGetCompositionBytes(context, 16, attributes, (uint)length);
			int
				start = -1;
			// The target starts at the first byte equal to 1 or 3 and runs while bytes keep either
			// value; for [0,1,1,0] this gives start 1, length 2.
			for (int index = 0; index < length; index++)
			{
				byte
					attribute = attributes[index];
				if (attribute == 1 || attribute == 3)
				{
					start = index;
					break;
				}
			}
			if (start == -1)
			{
				return KIFQ.lIFW;
			}
			int
				end = -1;
			for (int index = start + 1; index < length; index++)
			{
				byte
					attribute = attributes[index];
				if (attribute != 1 && attribute != 3)
				{
					end = index;
					break;
				}
			}
			// A run reaching the final byte ends at length.
			if (end == -1)
			{
				end = length;
			}
			return (KIFQ)new ValueTuple<int, int>(start, end - start);
		}
	
		/// <summary>
		/// Runs lazily, so the context is read only when the sequence is enumerated.
		/// </summary>
		public static IEnumerable<KIFQ> GetClauses(nint context)
		{
			int
				size = Quaratia.Win32Wrapper.Imm32.ImmGetCompositionBytes(context, 32, null, 0U);
			if (size <= 0)
			{
				yield break;
			}
			// The size is in bytes, four per offset; offsets [0,2,5] yield clauses (0,2) and
			// (2,3), and a single offset yields none.
			uint[]
				clauses = new uint[size / 4];
			Quaratia.Win32Wrapper.Imm32.ImmGetCompositionOffsets(context, 32, clauses, (uint)size);
			for (int index = 0; index < clauses.Length - 1; index++)
			{
				int
					start = (int)clauses[index];
				int
					end = (int)clauses[index + 1];
				yield return (KIFQ)new ValueTuple<int, int>(start, end - start);
			}
		}
	
		public static int GetCompositionLength(nint context, Quaratia.Win32Wrapper.Imm32.CompositionValues kind)
		{
			return Quaratia.Win32Wrapper.Imm32.ImmGetCompositionString(context, (int)kind, null, 0U);
		}
	
		public static string GetCompositionString(nint context, bool result)
		{
			Quaratia.Win32Wrapper.Imm32.CompositionValues
				kind;
			if (result)
			{
				kind = Quaratia.Win32Wrapper.Imm32.CompositionValues.GCS_RESULTSTR;
			}
			else
			{
				kind = Quaratia.Win32Wrapper.Imm32.CompositionValues.GCS_COMPSTR;
			}
			int
				length = GetCompositionLength(context, kind);
			// Returns null, not an empty string, when there is no text.
			if (length <= 0)
			{
				return null;
			}
			// The length is in bytes of UTF-16 text, two per char.
			char[]
				buffer = new char[length / 2];
			Quaratia.Win32Wrapper.Imm32.ImmGetCompositionString(context, (int)kind, buffer, (uint)length);
			return new string(buffer);
		}
	}
}
