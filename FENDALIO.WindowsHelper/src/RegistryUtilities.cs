/*
 * Walks a backslash-separated key path under the given key, creating each missing segment one
 * level at a time, and returns the final key opened for writing.
 */
using System;
using Microsoft.Win32;

namespace FENDALIO.WindowsHelper
{
    public class RegistryUtilities
    {
        [Obsolete("The normal RegistryKey class does this already.  Just use RegistryKey.CreateSubKey(string).")]
        public static RegistryKey CreateRegistryTree(RegistryKey UserHive, string KeyPath)
        {
            string[] Keys = KeyPath.Split('\\');
            int Len = Keys.Length;
            string CurrKeyPath = "";
            // For "A\B", CurrKeyPath goes "" → "A\" → "A\B\", and each segment is created under
            // the key opened at the previous path.
            for (int i = 0;i < Len;i++)
            {
                if (UserHive.OpenSubKey(CurrKeyPath + "\\" + Keys[i]) == null)
                {
                    UserHive.OpenSubKey(CurrKeyPath, true).CreateSubKey(Keys[i]);
                }
                CurrKeyPath = CurrKeyPath + Keys[i] + "\\";
            }
            return UserHive.OpenSubKey(KeyPath, true);
        }
    }
}
