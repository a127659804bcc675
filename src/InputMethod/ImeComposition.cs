/*
 * Reads an input-method composition through a context handle: its text, its byte length, clause
 * ranges and the first run of bytes valued 1 or 3. Each reader sizes its buffer with a first call
 * that passes no buffer, then fills it with a second call.
 */
using System;
using System.Collections.Generic;

namespace InputMethod;

public abstract class ImeComposition
{
    /// <summary>
    /// Only wraps a lambda in gHU.FHJ; inside it, yElj(hImc, true) runs only when GElr(hImc) is
    /// false, and then mEub(hwnd, hImc) runs in every case.
    /// </summary>
    private static gHU.FHJ CreateContextRelease(IntPtr hwnd, IntPtr hImc)
    {
        return new gHU.FHJ(() => {
            if (!trZR.krZY.GElr(hImc)) {
                trZR.krZY.yElj(hImc, true);
            }

            trZR.krZY.mEub(hwnd, hImc);
        });
    }

    public static CiN.Kie GetTargetRange(IntPtr hImc)
    {
        var num = trZR.krZY.QEu0(hImc, 16, null, 0u);
        if (num <= 0) {
            return CiN.Kie.J29p;
        }

        var array = new byte[num];
        trZR.krZY.QEu0(hImc, 16, array, (uint) num);

        var start = -1;
        // For example, bytes 0,0,1,1,3,0 give start 2, and the next loop stops at index 5, so the
        // result is start 2, length 3; a run that reaches the end uses num as its end.
        for (var i = 0; i < num; i++) {
            var b = array[i];
            if (b == 1 || b == 3) {
                start = i;
                break;
            }
        }

        if (start == -1) {
            return CiN.Kie.J29p;
        }

        var end = -1;
        for (var i = start + 1; i < num; i++) {
            var b = array[i];
            if (b != 1 && b != 3) {
                end = i;
                break;
            }
        }

        if (end == -1) {
            end = num;
        }

        return (CiN.Kie) (start, end - start);
    }

    public static IEnumerable<CiN.Kie> GetClauses(IntPtr hImc)
    {
        var size = trZR.krZY.QEu0(hImc, 32, null, 0u);
        if (size <= 0) {
            yield break;
        }

        // size is in bytes, giving size/4 boundaries; consecutive pairs become clauses, so 0,3,7
        // yields (0,3) and (3,4). No native call runs until enumeration starts.
        var clauses = new uint[size / 4];
        trZR.krZY.QEuC(hImc, 32, clauses, (uint) size);
        for (var i = 0; i < clauses.Length - 1; i++) {
            var start = (int) clauses[i];
            var end = (int) clauses[i + 1];
            yield return (CiN.Kie) (start, end - start);
        }
    }

    public static int GetCompositionStringLength(IntPtr hImc, Quaratia.Win32Wrapper.Imm32.CompositionValues imm32CompositionString)
    {
        return trZR.krZY.vEuN(hImc, (int) imm32CompositionString, null, 0u);
    }

    public static string GetCompositionString(IntPtr hImc, bool resultStr)
    {
        var imm32CompositionString = resultStr
            ? Quaratia.Win32Wrapper.Imm32.CompositionValues.GCS_RESULTSTR
            : Quaratia.Win32Wrapper.Imm32.CompositionValues.GCS_COMPSTR;
        var num = GetCompositionStringLength(hImc, imm32CompositionString);
        if (num <= 0) {
            return null;
        }

        // num counts bytes and each char takes two, so 10 bytes give 5 chars.
        var array = new char[num / 2];
        trZR.krZY.vEuN(hImc, (int) imm32CompositionString, array, (uint) num);
        return new string(array);
    }
}
