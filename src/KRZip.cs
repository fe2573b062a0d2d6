/*
 * Implements the zip interface with DotNetZip and reads and writes entry names as Shift_JIS. Each
 * method wraps its work in a catch-all that turns any exception into false, so callers get no
 * error detail. The methods share no state: backup writes an archive beside the folder, and
 * extraction writes into a target folder.
 */
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace TorbeRen
{
    public class KRZip : IKRZip
    {
        /// <summary>
        /// 指定したフォルダを含めて ZIPファイルを作成する
        /// </summary>
        /// <param name="sDirectory">配下を含めて圧縮するフォルダパス (ディレクトリ末尾に区切りなしで)</param>
        /// <param name="sPassWord">ZIPのパスワード</param>
        public bool BackupDirectory(string sDirectory, string sPassWord)
        {
            if (string.IsNullOrEmpty(sDirectory)) { return false; }

            try
            {
                using (var zip = new ZipFile(Encoding.GetEncoding("shift_jis")) { CompressionLevel = CompressionLevel.BestCompression })
                {
                    // 基準となるフルパスを取得する
                    var sBasePath = Path.GetFullPath(sDirectory);
                    // 保存対象ファイル
                    var arrFiles = Directory.GetFiles(sBasePath, "*", SearchOption.AllDirectories).Where(f => Path.GetExtension(f).ToLowerInvariant() != "").ToArray();
                    // ファイルエントリ
                    ZipEntry file;
                    // Files are collected recursively, but a file whose name has no extension,
                    // such as README, is left out of the archive.
                    foreach (var sFile in arrFiles)
                    {
                        // The entry folder is the file's directory with the base path removed, so
                        // base C:\data and file C:\data\a\b.txt give entry folder \a, while files
                        // directly in C:\data land at the archive root.
                        file = zip.AddFile(sFile, Path.GetDirectoryName(sFile).Replace(sBasePath, string.Empty));

                        // The password is set per entry, so a null or empty password leaves every
                        // entry unencrypted.
                        if (!string.IsNullOrEmpty(sPassWord)) { file.Password = sPassWord; }
                    }

                    // zip ファイルを保存する
                    zip.Save(sBasePath + ".zip");
                }
            }
            catch (Exception)
            {
                return false;
            };
            // The archive path is the folder's full path plus .zip, so C:\data is saved as
            // C:\data.zip.
            return true;
        }

        /// <summary>
        /// ZIP パスワードチェック
        /// </summary>
        public bool CheckProtectedPass(string sSrcFile, string sPassWord)
        {
            try
            {
                return ZipFile.CheckZipPassword(sSrcFile, sPassWord);
            }
            catch (Exception)
            {
                // A missing or unreadable file also yields false, so false does not tell a wrong
                // password apart from a bad archive.
                return false;
            }
        }

        /// <summary>
        /// ZIPファイル解凍
        /// </summary>
        /// <param name="sSrcFile">ZIPファイルパス</param>
        /// <param name="sPassWord">パスワード</param>
        /// <param name="sOutPut">解凍先出力フォルダ</param>
        public bool UnZipfile(string sSrcFile, string sPassWord, string sOutPut)
        {
            if (string.IsNullOrEmpty(sSrcFile)) { return false; }
            try
            {
                // CreateDirectory does nothing when the folder already exists.
                if (!File.Exists(sOutPut)) { Directory.CreateDirectory(sOutPut); }

                //ZIPファイルを読み込む
                using (ZipFile zip = ZipFile.Read(sSrcFile, new ReadOptions() { Encoding = Encoding.GetEncoding("shift_jis"), StatusMessageWriter = System.Console.Out }))
                {
                    // The Shift_JIS read option must match how entry names were written for them
                    // to decode correctly, and progress messages go to the console.
                    if (!string.IsNullOrEmpty(sPassWord)) { zip.Password = sPassWord; }

                    // Files already present in the output folder are replaced without prompting.
                    zip.ExtractAll(sOutPut, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

    }
}
