/*
 * Tests FileUtils on a throwaway tree under a unique temp folder: the constructor builds a
 * template with a workbook and a subfolder logo, each test copies or inspects it, and Dispose
 * deletes the whole root.
 */
using System;
using System.IO;
using Xunit;

namespace GalleNor.Tests {
    public class FileUtilsTests : IDisposable {
        /// <summary>
        /// A new GUID per instance keeps runs from sharing folders.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string template;

        public FileUtilsTests() {
            template = Path.Combine(root, "template");
            Directory.CreateDirectory(Path.Combine(template, "sub"));
            File.WriteAllText(Path.Combine(template, "Invoice.xlsm"), "workbook");
            File.WriteAllText(Path.Combine(template, "sub", "logo.png"), "logo");
        }

        public void Dispose() {
            Directory.Delete(root, true);
        }

        [Fact]
        public void CopiedTreeComparesEqualUntilAFileDiffers() {
            string copy = Path.Combine(root, "copy");
            FileUtils.CopyDirectory(template, copy);
            Assert.True(FileUtils.CompareDirectories(template, copy));

            File.WriteAllText(Path.Combine(copy, "sub", "logo.png"), "LOGO");
            Assert.False(FileUtils.CompareDirectories(template, copy));

            // Recopying overwrites the changed logo, so afterwards only the extra file makes the
            // trees differ.
            FileUtils.CopyDirectory(template, copy);
            File.WriteAllText(Path.Combine(template, "sub", "extra.txt"), "");
            Assert.False(FileUtils.CompareDirectories(template, copy));
            // Checked both ways, since the extra file exists only in the template.
            Assert.False(FileUtils.CompareDirectories(copy, template));
        }

        [Fact]
        public void FindsTheWorkbookOrNull() {
            Assert.Equal("Invoice.xlsm", FileUtils.GetFilenameWithExtension(template, ".xlsm"));
            // The subfolder holds only logo.png, so the search finds nothing and null passes
            // through Path.GetFileName.
            Assert.Null(FileUtils.GetFilenameWithExtension(Path.Combine(template, "sub"), ".xlsm"));
        }

        [Fact]
        public void EachBackupGetsANewFolderAndDeleteRemovesATree() {
            string first = FileUtils.GetNewBackupDirectory(root);
            Assert.Equal(root, Path.GetDirectoryName(first));
            FileUtils.CopyDirectory(template, first);
            // The first backup folder now exists, so the counter moves past it to the next number.
            string second = FileUtils.GetNewBackupDirectory(root);
            Assert.NotEqual(first, second);
            Assert.False(Directory.Exists(second));

            FileUtils.DeleteDirectory(template);
            Assert.False(Directory.Exists(template));
        }
    }
}
