// Stand-in for the vendor's FTP client used by the crash-report upload: "uploads" go into a local folder, never to a network address.
namespace TeltaZo.Platform
{
    using System;
    using System.IO;

    /// <summary>
    /// An FTP client that writes each upload into a local folder,
    /// %TEMP%/FtpClientUploads/&lt;address&gt;/&lt;RemotePath&gt;/&lt;file name&gt;. It opens no connection.
    /// </summary>
    public class FtpClient
    {
        private readonly string m_address;
        private readonly string m_user;
        private bool m_loggedIn;

        public FtpClient(string address, string user, string password)
        {
            m_address = address;
            m_user = user;
        }

        /// <summary>
        /// The folder on the server the uploads go to (a sub-folder of the local upload folder here).
        /// </summary>
        public string RemotePath { get; set; }

        /// <summary>
        /// The local folder the uploads are written into.
        /// </summary>
        public static string UploadRoot
        {
            get { return Path.Combine(Path.GetTempPath(), "FtpClientUploads"); }
        }

        public void Login()
        {
            m_loggedIn = true;
        }

        /// <summary>
        /// Writes the stream, from its current position, to a file of the given name in the upload folder.
        /// </summary>
        public void UploadStream(string fileName, Stream stream)
        {
            if (!m_loggedIn)
            {
                throw new InvalidOperationException("FtpClient: Login must be called before UploadStream (user " + m_user + ").");
            }

            string folder = Path.Combine(UploadRoot, Safe(m_address));
            if (!String.IsNullOrEmpty(RemotePath))
            {
                foreach (string part in RemotePath.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    folder = Path.Combine(folder, Safe(part));
                }
            }
            Directory.CreateDirectory(folder);

            string target = Path.Combine(folder, Safe(Path.GetFileName(fileName)));
            using (FileStream file = File.Create(target))
            {
                stream.CopyTo(file);
            }
        }

        public void Close()
        {
            m_loggedIn = false;
        }

        private static string Safe(string name)
        {
            if (String.IsNullOrEmpty(name) || name == "." || name == "..")
            {
                return "_";
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }
    }
}
