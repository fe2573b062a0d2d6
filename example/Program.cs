/*
 * Runs one KRZip operation chosen by the first argument and turns its boolean result into a
 * process exit code.
 */
using System;

namespace TorbeRen
{
    /// <summary>
    /// COM クライアントの代わりに KRZip を呼び出すサンプル
    /// </summary>
    public static class Program
    {
        public static int Main(string[] arrArgs)
        {
            IKRZip zip = new KRZip();
            bool bResult;
            // With no arguments the verb becomes an empty string, which falls through to the usage
            // message.
            switch (arrArgs.Length > 0 ? arrArgs[0] : "")
            {
                case "backup": bResult = zip.BackupDirectory(arrArgs[1], arrArgs[2]); break;
                case "check": bResult = zip.CheckProtectedPass(arrArgs[1], arrArgs[2]); break;
                case "unzip": bResult = zip.UnZipfile(arrArgs[1], arrArgs[2], arrArgs[3]); break;
                default:
                    Console.WriteLine("usage: backup <folder> <password> | check <zip> <password> | unzip <zip> <password> <outdir>");
                    return 2;
            }
            Console.WriteLine(bResult);
            // Exit codes are 0 when the call returns true, 1 when it returns false, and 2 for an
            // unknown verb.
            return bResult ? 0 : 1;
        }
    }
}
