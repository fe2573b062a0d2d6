/*
 * Declares a COM-visible dual interface for backing up a folder to zip, testing a zip password and
 * extracting an archive, each returning success as a bool.
 */
using System.Runtime.InteropServices;

namespace TorbeRen
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKRZip
    {
            bool BackupDirectory(string sDirectory, string sPassWord);

            /// <summary>
            /// Zip ファイルのパスワードチェック
            /// </summary>
            bool CheckProtectedPass(string sSrcFile, string sPassWord);

            bool UnZipfile(string sSrcFile, string sPassWord, string sOutPut);

    }
}
