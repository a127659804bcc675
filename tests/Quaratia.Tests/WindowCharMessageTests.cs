using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace Quaratia.Tests
{
    // Keyboard input in build C's native windows (CxiR.Nxi6): dead and system characters go to the character
    // handler with WM_CHAR, as build A's pLcp.mLc2, build B's Jrm4.HrmE and the readable WindowImplementation
    // dispatch them.
    public class WindowCharMessageTests
    {
        private sealed class RecordingWindow : CxiR.Nxi6
        {
            public readonly List<int> Chars = new List<int>();

            protected override void GCdz(ref SxM4.ixML a)
            {
                Chars.Add(a.oJtS());
            }
        }

        [Fact]
        public void DeadAndSystemCharactersReachTheCharacterHandler()
        {
            var window = new RecordingWindow();
            MethodInfo wndProc = typeof(CxiR.Nxi6).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // System.Windows.Forms.Message, which the test project does not reference.
            MethodInfo create = wndProc.GetParameters()[0].ParameterType.GetElementType().GetMethod("Create");
            foreach (int msg in new[] { 0x0102, 0x0103, 0x0106, 0x0107 })
            {
                object[] args = { create.Invoke(null, new object[] { IntPtr.Zero, msg, (IntPtr)('a' + msg - 0x0102), IntPtr.Zero }) };
                wndProc.Invoke(window, args);
            }
            Assert.Equal(new[] { 'a' + 0, 'a' + 1, 'a' + 4, 'a' + 5 }, window.Chars.ToArray());
        }
    }
}
