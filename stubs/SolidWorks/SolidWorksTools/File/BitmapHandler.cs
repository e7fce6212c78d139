// Stand-in for the CAD host's bitmap helper (SolidWorksTools.File): writes embedded bitmap resources to
// temporary files, because the host takes icons as file paths, and deletes the files again on Dispose.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SolidWorksTools.File
{
    /// <summary>Writes embedded bitmaps to files and deletes them on Dispose.</summary>
    public class BitmapHandler : IDisposable
    {
        private readonly List<string> m_files = new List<string>();

        /// <summary>
        /// Writes the embedded resource to a file in the temporary folder and returns its path.
        /// </summary>
        /// <param name="resourceName">Full manifest name of the resource, e.g. "Namespace.Resources.Icons.bmp".</param>
        /// <param name="assembly">The assembly that embeds the resource.</param>
        /// <returns>The file's path, or an empty string when the assembly has no such resource.</returns>
        public string CreateFileFromResourceBitmap(string resourceName, Assembly assembly)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return "";
                }

                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_" + resourceName);
                using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    stream.CopyTo(file);
                }

                m_files.Add(path);
                return path;
            }
        }

        /// <summary>Deletes the files written by this handler.</summary>
        public void Dispose()
        {
            foreach (string path in m_files)
            {
                try
                {
                    System.IO.File.Delete(path);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }

            m_files.Clear();
        }
    }
}
