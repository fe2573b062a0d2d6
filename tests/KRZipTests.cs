/*
 * Tests KRZip against a small temporary folder tree, which Backup fills and archives with a
 * password. The tests then inspect the archive, validate passwords and extract it, and Dispose
 * removes the folder, the output folder and the archive afterwards.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace TorbeRen
{
    public class KRZipTests : IDisposable
    {
        private readonly IKRZip zip = new KRZip();
        /// <summary>
        /// Each test gets a fresh instance, so the GUID gives each one its own folder; the archive
        /// is expected beside it as this path plus ".zip".
        /// </summary>
        private readonly string sDirectory = Path.Combine(Path.GetTempPath(), "krzip." + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// テスト用フォルダを作成して、パスワード付きでバックアップする
        /// </summary>
        private string Backup()
        {
            Directory.CreateDirectory(Path.Combine(sDirectory, "sub"));
            File.WriteAllText(Path.Combine(sDirectory, "top.txt"), "top");
            File.WriteAllText(Path.Combine(sDirectory, "sub", "inner.txt"), "inner");
            File.WriteAllText(Path.Combine(sDirectory, "日本語.txt"), "日本語");
            // This extensionless file is absent from every expected listing, so the tests require
            // backup to leave it out.
            File.WriteAllText(Path.Combine(sDirectory, "noext"), "noext");
            Assert.True(zip.BackupDirectory(sDirectory, "pass"));
            return sDirectory + ".zip";
        }

        public void Dispose()
        {
            foreach (var sPath in new[] { sDirectory, sDirectory + "_out" }.Where(Directory.Exists)) { Directory.Delete(sPath, true); }
            // File.Delete does not throw when the archive was never created.
            File.Delete(sDirectory + ".zip");
        }

        [Fact]
        public void BackupDirectory()
        {
            // Entry names are decoded as Shift_JIS, so the Japanese name only matches if the
            // backup stored it in that encoding.
            using (var zipFile = ZipFile.Read(Backup(), new ReadOptions() { Encoding = Encoding.GetEncoding("shift_jis") }))
            {
                // Ordinal sorting makes the comparison independent of archive order and culture;
                // the Japanese name sorts after the ASCII ones.
                var arrNames = zipFile.Entries.Select(e => e.FileName).OrderBy(s => s, StringComparer.Ordinal);
                Assert.Equal(new[] { "sub/inner.txt", "top.txt", "日本語.txt" }, arrNames);
            }
            // An empty folder path must yield false rather than an exception.
            Assert.False(zip.BackupDirectory("", "pass"));
        }

        [Fact]
        public void CheckProtectedPass()
        {
            var sZip = Backup();
            Assert.True(zip.CheckProtectedPass(sZip, "pass"));
            Assert.False(zip.CheckProtectedPass(sZip, "wrong"));
            Assert.False(zip.CheckProtectedPass("", "pass"));
        }

        [Fact]
        public void UnZipfile()
        {
            var sZip = Backup();
            var sOutPut = sDirectory + "_out";
            Assert.True(zip.UnZipfile(sZip, "pass", sOutPut));
            // Extracting again into the same folder must still succeed over the files already
            // there.
            Assert.True(zip.UnZipfile(sZip, "pass", sOutPut));
            Assert.Equal(3, Directory.GetFiles(sOutPut, "*", SearchOption.AllDirectories).Length);
            Assert.Equal("top", File.ReadAllText(Path.Combine(sOutPut, "top.txt")));
            Assert.Equal("inner", File.ReadAllText(Path.Combine(sOutPut, "sub", "inner.txt")));
            Assert.Equal("日本語", File.ReadAllText(Path.Combine(sOutPut, "日本語.txt")));
            // A wrong password must fail even though the output folder already exists.
            Assert.False(zip.UnZipfile(sZip, "wrong", sOutPut));
            Assert.False(zip.UnZipfile("", "pass", sOutPut));
        }
    }
}
