// Stand-in for SharpDX.DirectComposition (the Windows compositor's managed API), which no
// package registry here serves. The compositor is part of Windows and can't run here: these
// types only keep the visual tree that the program builds (target -> root visual -> content),
// so that the transparent window path compiles and runs without drawing anything.
using System;

namespace SharpDX.DirectComposition
{
    public class Device : IDisposable
    {
        public Device(object dxgiDevice) { }

        public void Commit() { }

        public void Dispose() { }
    }

    public class Target : IDisposable
    {
        Visual root;

        public static Target FromHwnd(Device device, IntPtr hwnd, bool topmost) => new Target();

        public void SetRoot(Visual visual) { root = visual; }

        public void Dispose() { root = null; }
    }

    public class Visual : IDisposable
    {
        object content;

        public Visual(Device device) { }

        public void SetContent(object content) { this.content = content; }

        public void Dispose() { content = null; }
    }
}
