// Stand-in for the native OpenGL renderer that is bound to a window's device context. There is no
// OpenGL here: a render pass begins and ends and draws nothing.
using System;

public class OpenGLSimpleAdapter
{
    private readonly IntPtr dc;

    public OpenGLSimpleAdapter(IntPtr dc)
    {
        this.dc = dc;
    }

    public void BeginRender() { }

    public void EndRender() { }
}
