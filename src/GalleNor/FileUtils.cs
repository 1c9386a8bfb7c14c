using System;
using System.IO;
using System.Linq;

namespace GalleNor {
    /// <summary>
    /// Folder operations that keep the working copy of the template in step with the installed one.
    /// </summary>
    public static class FileUtils {
        // True when both folders hold files of the same relative names and the same bytes.
        public static bool CompareDirectories(string a, string b) {
            string[] filesA = GetRelativeFiles(a);
            string[] filesB = GetRelativeFiles(b);
            if (!filesA.SequenceEqual(filesB)) {
                return false;
            }
            return filesA.All(file => File.ReadAllBytes(Path.Combine(a, file)).SequenceEqual(File.ReadAllBytes(Path.Combine(b, file))));
        }

        private static string[] GetRelativeFiles(string path) {
            string[] files = Directory.GetFiles(path, "*", SearchOption.AllDirectories)
                .Select(file => file.Substring(path.Length).TrimStart(Path.DirectorySeparatorChar)).ToArray();
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        // A folder inside dataPath that does not exist yet.
        public static string GetNewBackupDirectory(string dataPath) {
            int number = 1;
            while (Directory.Exists(Path.Combine(dataPath, "Backup " + number))) {
                number++;
            }
            return Path.Combine(dataPath, "Backup " + number);
        }

        public static void CopyDirectory(string source, string target) {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source)) {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (string directory in Directory.GetDirectories(source)) {
                CopyDirectory(directory, Path.Combine(target, Path.GetFileName(directory)));
            }
        }

        public static void DeleteDirectory(string path) {
            if (Directory.Exists(path)) {
                Directory.Delete(path, true);
            }
        }

        // The name alone of the first file directly in path with that extension, or null.
        public static string GetFilenameWithExtension(string path, string extension) {
            return Path.GetFileName(Directory.GetFiles(path, "*" + extension).FirstOrDefault());
        }
    }
}
