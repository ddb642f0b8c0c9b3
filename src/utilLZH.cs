/*
 * Extracts an LZH archive by loading Unlha32.dll at run time, looking up its Unlha export and
 * calling it with a command line. DoMeltLZH sets the DLL and entry names, then hands off to
 * MeltLZH. MeltLZH loads the library, builds a delegate for the export, runs one extract command
 * and frees the library in finally. Results, including failures, come back as message strings
 * rather than exceptions.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace welsano
{
    public class utilLZH
    {
        #region 外部宣言
        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
        static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string
            lpFileName);
        [DllImport("kernel32", SetLastError = true, ExactSpelling = true)]
        static extern bool FreeLibrary(IntPtr hModule);
        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule,
            [MarshalAs(UnmanagedType.LPStr)] string lpProcName);
        #endregion
        #region デリゲート
        // デリゲート宣言
        [UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        private delegate int dllinvoker(IntPtr _hwnd,
            [MarshalAs(UnmanagedType.LPStr)] string _szCmdLine,
            [MarshalAs(UnmanagedType.LPStr)]  StringBuilder  _szOutput,
            uint _dwSize);
        #endregion
        #region フィールド
        // 変数宣言
        private dllinvoker executer;
        private string tgDllName;
        private string tgEntryName;
        #endregion

        public string DoMeltLZH(string tgfname,string outdir)
        {
           
            // Sets the names and clears the cached delegate on the first call, or whenever the
            // field holds another name.
            if (tgDllName == null || tgDllName != "Unlha32.dll")
            {
                tgDllName = "Unlha32.dll";
                tgEntryName = "Unlha";
                executer = null;
            }
            return MeltLZH(tgfname, outdir);
        }

        private string MeltLZH(string tgfname,string outdir)
        {
           
            IntPtr dllPtr = IntPtr.Zero;
            try
            {
                dllPtr = LoadLibrary(tgDllName);
                if (dllPtr == IntPtr.Zero)
                {
                    return "DLLをロード出来ませんでした。";
                }
                IntPtr unlhaRawFunc = GetProcAddress(dllPtr, tgEntryName);
                if (unlhaRawFunc == IntPtr.Zero)
                {
                    return "DLL内の " + tgEntryName + " 見つかりませんでした。";
                }
                // The delegate uses the Winapi calling convention and ANSI strings. Passing a null
                // buffer with size 0 asks the export for no output text.
                executer = (dllinvoker)
                Marshal.GetDelegateForFunctionPointer(unlhaRawFunc, typeof(dllinvoker));
                
                // The command extracts all files from the archive into outdir; both paths are
                // quoted so they may contain spaces. A non-zero return code means it failed.
                if (executer(IntPtr.Zero, string.Format("x \"{0}\" \"{1}\" *", tgfname, outdir), null, 0u) != 0)
                {
                    return tgfname + "解凍中にエラー発生";
                }
                
               
                return tgfname + "解凍終了";
            }
            catch (Exception)
            {
                return "解凍中にエラー発生";
            }
            finally
            {
                // Runs on every return path, including the early error returns, so the library is
                // released after each extraction attempt.
                FreeLibrary(dllPtr);
            }
        }
    }
}
