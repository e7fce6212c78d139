// Stand-in for small vendor platform classes: the analysis shaders' colour ranges, the script writer,
// a transparent control, the library's global callback and the array helper (in TeltaZo.IwGeometry, beside IwTArray).
namespace TeltaZo.Platform
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Colours of the analysis shaders. The add-in reads and sets the value ranges they map.
    /// </summary>
    public static class HSLColor
    {
        public static double globalDistanceMax;
        public static double globalDistanceMin;
        public static bool useManualUserDistanceMinMax;

        public static double globalCurvatureMax;
        public static double globalCurvatureMin;
        public static bool useManualUserCurvatureMinMax;
    }

    /// <summary>
    /// Writes a script line by line to a text writer, each line indented by the current depth.
    /// </summary>
    public class ScriptBuilder
    {
        private readonly TextWriter m_writer;
        private int m_indent;

        public ScriptBuilder(TextWriter writer)
        {
            m_writer = writer;
        }

        /// <summary>
        /// Writes one line at the current indent.
        /// </summary>
        public void AppendLine(string line)
        {
            m_writer.Write(new string('\t', m_indent));
            m_writer.WriteLine(line);
        }

        /// <summary>
        /// Indents the following lines one step more.
        /// </summary>
        public void AddIndent()
        {
            m_indent++;
        }

        /// <summary>
        /// Indents the following lines one step less.
        /// </summary>
        public void RemoveIndent()
        {
            if (m_indent > 0)
            {
                m_indent--;
            }
        }
    }

    /// <summary>
    /// A control that draws nothing and lets its parent show through; used to catch the mouse (tool tips) over other controls.
    /// </summary>
    public class TransparentControl : Control
    {
        public TransparentControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = System.Drawing.Color.Transparent;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_EX_TRANSPARENT = 0x20;
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TRANSPARENT;
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }

    /// <summary>
    /// The library's callbacks into the application. The stand-in library makes no call back.
    /// </summary>
    public class GlobalCallbackClassImplementation
    {
    }

    /// <summary>
    /// Global state of the geometry library.
    /// </summary>
    public static class GlobalLibrary
    {
        /// <summary>
        /// The application's callbacks, set once at start.
        /// </summary>
        public static GlobalCallbackClassImplementation GlobalCallback { get; set; }
    }
}

namespace TeltaZo.IwGeometry
{
    using System.Collections.Generic;

    /// <summary>
    /// Helpers between .NET collections and IwTArray.
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        /// A new IwTArray holding the items in order.
        /// </summary>
        public static IwTArray<T> ToIwTArray<T>(this IEnumerable<T> items)
        {
            IwTArray<T> array = new IwTArray<T>();
            foreach (T item in items)
            {
                array.Add(item);
            }
            return array;
        }
    }
}
