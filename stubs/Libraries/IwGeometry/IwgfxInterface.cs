// Stand-in for the vendor's OpenGL drawing interface: keeps the settings it is given and draws nothing.
using System;
using TeltaZo.IwGeometry;

/// <summary>
/// The OpenGL drawing interface (in the global namespace: the add-in reaches it from files with
/// different usings). Nothing is drawn; the viewport is a fixed 800 x 600.
/// </summary>
public static class IwgfxInterface
{
    private static bool s_initialized;
    private static int s_width = 800;
    private static int s_height = 600;
    private static double[] s_viewMatrix = Identity();
    private static double[] s_projectionMatrix = Identity();

    private static double[] Identity()
    {
        return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
    }

    public static bool BackEdgesEnabled { get; private set; }
    public static bool TransparencyEnabled { get; private set; }
    public static float Transparency { get; private set; }
    public static bool FixedFunctionForced { get; private set; }
    public static IwVector3d AmbientLight { get; private set; }
    public static IwVector3d LightPosition { get; private set; }
    public static IwVector3d EyePosition { get; private set; }
    public static int ZebraLineCount { get; private set; }
    public static int ZebraOrientation { get; private set; }

    public static void LoadOpenGL32()
    {
    }

    public static bool Initialize()
    {
        s_initialized = true;
        return true;
    }

    public static void Terminate()
    {
        s_initialized = false;
    }

    public static void OnClose()
    {
        s_initialized = false;
    }

    /// <summary>Begins a frame; true when initialized.</summary>
    public static bool OnRender()
    {
        return s_initialized;
    }

    public static void EndRender()
    {
    }

    public static void ClearZBuffer()
    {
    }

    public static void ClearAllStatic()
    {
    }

    public static void ClearStrings()
    {
    }

    public static void DrawString(string text, IwVector3d position)
    {
    }

    public static void EnableBackEdges()
    {
        BackEdgesEnabled = true;
    }

    public static void DisableBackEdges()
    {
        BackEdgesEnabled = false;
    }

    public static void EnableTransparency(bool enable, bool unused)
    {
        TransparencyEnabled = enable;
    }

    public static void SetTransparency(float value)
    {
        Transparency = value;
    }

    public static void ForceFixedFunction(bool force)
    {
        FixedFunctionForced = force;
    }

    /// <summary>Shaders are not used (no OpenGL here).</summary>
    public static bool IsUsingShaders(bool unused)
    {
        return false;
    }

    public static void SetAmbientLight(IwVector3d light)
    {
        AmbientLight = light;
    }

    public static void SetLightPosition(IwVector3d position)
    {
        LightPosition = position;
    }

    public static void SetEyePosition(float x, float y, float z)
    {
        EyePosition = new IwVector3d(x, y, z);
    }

    public static void SetViewMatrix(double[] matrix)
    {
        s_viewMatrix = (double[])matrix.Clone();
    }

    public static void GetModelViewMatrix(double[] matrix)
    {
        Array.Copy(s_viewMatrix, matrix, Math.Min(matrix.Length, s_viewMatrix.Length));
    }

    public static void GetProjectionMatrix(double[] matrix)
    {
        Array.Copy(s_projectionMatrix, matrix, Math.Min(matrix.Length, s_projectionMatrix.Length));
    }

    public static void GetViewport(int[] viewport)
    {
        int[] v = { 0, 0, s_width, s_height };
        Array.Copy(v, viewport, Math.Min(viewport.Length, v.Length));
    }

    public static int GetViewportWidth()
    {
        return s_width;
    }

    public static int GetViewportHeight()
    {
        return s_height;
    }

    public static void UpdateZebraLineCount(int count)
    {
        ZebraLineCount = count;
    }

    public static void UpdateZebraOrientation(int orientation)
    {
        ZebraOrientation = orientation;
    }
}
