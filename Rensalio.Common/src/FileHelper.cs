using System;
using System.IO;
using System.Security;

namespace Rensalio.Common
{
    public static class FileHelper
    {
        /// <summary>
        /// The file name of the path, with its extension.
        /// </summary>
        public static string GetFileName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            return Path.GetFileName(path);
        }

        /// <summary>
        /// The extension of the path, with its dot ("" when it has none).
        /// </summary>
        public static string GetExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            return Path.GetExtension(path);
        }

        /// <summary>
        /// Gives the path the extension (e.g. ".PM4"); a path that already has it, in any case, is kept.
        /// </summary>
        public static string ChangeExtension(string path, string extension)
        {
            if (string.Compare(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return path;
            }
            return Path.ChangeExtension(path, extension);
        }

        /// <summary>
        /// True when the text is a well-formed path to a file.
        /// </summary>
        public static bool IsValidFilePath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }
            try
            {
                string fileName = Path.GetFileName(Path.GetFullPath(path));
                return fileName.Length > 0 && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            catch (PathTooLongException)
            {
                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// False when the file, or the nearest existing folder on its path, may not be read.
        /// </summary>
        public static bool HasAccessRights(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                    }
                    return true;
                }
                string folder = Path.GetDirectoryName(Path.GetFullPath(path));
                while (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    folder = Path.GetDirectoryName(folder);
                }
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.GetFileSystemEntries(folder);
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
            catch (IOException)
            {
                return true;
            }
            catch (ArgumentException)
            {
                return true;
            }
        }

        /// <summary>
        /// True while another one holds the file open (it can't be opened alone).
        /// </summary>
        public static bool IsFileOpen(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
