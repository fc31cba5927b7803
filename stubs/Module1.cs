// Stand-in for the Windows (user32, gdi32) and OpenGL (opengl32, GLFW) functions that MED16Form
// calls through Module1. There is no OpenGL renderer here: the gl* calls draw nothing. GetDC,
// ReleaseDC and BitBlt copy the pixels a window shows on the screen through GDI+, glfwPollEvents
// pumps the Windows Forms message queue (it is the acquisition and replay loops' message pump),
// and fclose is the real C library's. Win32, GL, Gl and MED16Base.Module1 are other names of this
// class, and WindowHandle and HDC__ other names of HWND__.
global using Win32 = Module1;
global using GL = Module1;
global using Gl = Module1;
global using WindowHandle = HWND__;
global using HDC__ = HWND__;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public unsafe class Module1
{
    public const uint GL_LINES = 1;
    public const uint GL_POLYGON = 9;
    public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
    public const uint GL_COLOR_BUFFER_BIT = 0x00004000;

    // A window's device context is the window handle itself; BitBlt reads the window back from it.
    public static IntPtr GetDC(IntPtr hWnd) => hWnd;
    public static IntPtr GetDC(void* hWnd) => (IntPtr)hWnd;
    public static IntPtr GetDC(HWND__* hWnd) => (IntPtr)hWnd;

    public static int ReleaseDC(IntPtr hWnd, IntPtr hDC) => 1;

    /// <summary>
    /// Copies a width x height block of what the window behind hdcSrc shows on the screen, from
    /// (x1, y1), children included, into the GDI+ graphics behind hdc at (x, y). Only the plain
    /// copy (SRCCOPY) is done.
    /// </summary>
    public static int BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, int rop)
    {
        Control control = Control.FromHandle(hdcSrc);
        if (control == null || cx <= 0 || cy <= 0)
        {
            return 0;
        }
        using (Graphics target = Graphics.FromHdc(hdc))
        {
            target.CopyFromScreen(control.PointToScreen(new Point(x1, y1)), new Point(x, y), new Size(cx, cy));
        }
        return 1;
    }

    public static void glBegin(uint mode) { }
    public static void glEnd() { }
    public static void glFlush() { }
    public static void glClear(uint mask) { }
    public static void glClearColor(float red, float green, float blue, float alpha) { }
    public static void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar) { }
    public static void glLineWidth(float width) { }
    public static void glColor3f(float red, float green, float blue) { }
    public static void glColor3d(double red, double green, double blue) { }
    public static void glColor4f(float red, float green, float blue, float alpha) { }
    public static void glVertex2f(float x, float y) { }
    public static void glVertex2d(double x, double y) { }

    public static void glfwPollEvents()
    {
        Application.DoEvents();
    }

    public static void glfwTerminate() { }

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int fclose(MelleVik._iobuf* stream);
}

/// <summary>The Windows window handle, opaque.</summary>
public struct HWND__
{
}

namespace MED16Base
{
    public class Module1 : global::Module1 { }
}

namespace MED16Library
{
}
