/*
 * Loads or creates the symmetric key and IV for a caller's algorithm and keeps them
 * DPAPI-protected in the current user's registry under the Office "Encryption" subkey. Initialize
 * calls InnerInitialize, which reads the stored values, decides the protection scope, and either
 * unprotects what is stored into the algorithm or generates and stores fresh values. If that
 * fails, for instance because stored data no longer unprotects, the entropy, key and IV values are
 * deleted and InnerInitialize runs once more. A second failure is rethrown. The result is true
 * only when existing values were reused unchanged.
 */
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using WELRINIX.Clients.Office.Common.Dispose;
using System.Diagnostics;

namespace WELRINIX.Clients.Office.Common.Encryption
{
    public class CryptoSecrets
    {
        /// <summary>
        /// Returns false when new key material had to be generated, including after the recovery
        /// path, since the deleted values force regeneration.
        /// </summary>
        public bool Initialize(SymmetricAlgorithm algorithm)
        {
            Debug.Assert(algorithm != null);

            bool result = false;

            try
            {
                result = this.InnerInitialize(algorithm);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                try
                {
                    using (RegistryKey key = this.OpenKey(RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        // Missing values are ignored (throwOnMissingValue is false). The scope
                        // marker value is not deleted, so the retry keeps the same scope and, for
                        // LocalMachine, creates fresh entropy.
                        key.DeleteValue(entropyName, false);
                        key.DeleteValue(keyName, false);
                        key.DeleteValue(ivName, false);
                    }

                    // A failure here is not retried. The outer catch logs it and rethrows it to
                    // the caller.
                    result = this.InnerInitialize(algorithm);
                }
                catch (Exception ex2)
                {
                    ex2.HandleException();
                    throw;
                }
            }

            return result;
        }

        private bool InnerInitialize(SymmetricAlgorithm algorithm)
        {
            bool isDirty = false;
            byte[] entropy = null;
            byte[] key;
            byte[] iv;
            DataProtectionScope scope;

            using (RegistryKey regKey = this.OpenKey(RegistryKeyPermissionCheck.ReadSubTree))
            {
                // detect if upgrading from existing current user registry scheme
                scope = (regKey.GetValue(scopeName) == null ? DataProtectionScope.CurrentUser : DataProtectionScope.LocalMachine);

                if (scope == DataProtectionScope.LocalMachine)
                {
                    // only used if LocalMachine scope
                    entropy = (byte[])regKey.GetValue(entropyName);
                }

                key = (byte[])regKey.GetValue(keyName);
                iv = (byte[])regKey.GetValue(ivName);
            }

            // New entropy invalidates anything protected without it, so the key and IV are dropped
            // here and regenerated below under the new entropy.
            if (scope == DataProtectionScope.LocalMachine && entropy == null)
            {
                // add entropy
                entropy = GenerateRandomBytes(entropyLength);
                key = null;
                iv = null;
                isDirty = true;
            }

            if (key == null)
            {
                // generate new key
                algorithm.GenerateKey();
                // Only the protected form is kept for writing. The plain key stays in the
                // algorithm instance.
                key = ProtectValue(algorithm.Key, entropy, scope);
                isDirty = true;
            }
            else
            {
                algorithm.Key = UnprotectValue(key, entropy, scope);
            }

            if (iv == null)
            {
                // generate new initialization vector
                algorithm.GenerateIV();
                iv = ProtectValue(algorithm.IV, entropy, scope);
                isDirty = true;
            }
            else
            {
                algorithm.IV = UnprotectValue(iv, entropy, scope);
            }

            if (isDirty)
            {
                using (RegistryKey regKey = this.OpenKey(RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    // In CurrentUser scope entropy is always null, so any stale Entropy value left
                    // from a LocalMachine setup is removed.
                    if (entropy != null)
                    {
                        regKey.SetValue(entropyName, entropy);
                    }
                    else
                    {
                        regKey.DeleteValue(entropyName, false);
                    }

                    regKey.SetValue(keyName, key);
                    regKey.SetValue(ivName, iv);
                }
            }

            // True means nothing was written, so stored and loaded values match.
            return !isDirty;
        }

        private RegistryKey OpenKey(RegistryKeyPermissionCheck permission)
        {
            string keyName = CommonUtilities.GetOfficeRegistryKeyName(@"Encryption");
            // Always opens or creates the subkey in HKEY_CURRENT_USER. The DataProtectionScope
            // affects only DPAPI protection, not which hive holds the values.
            return CommonUtilities.OpenOrCreateSubKey(Registry.CurrentUser, keyName, permission);
        }

        private static byte[] ProtectValue(byte[] value, byte[] entropy, DataProtectionScope scope)
        {
            return ProtectedData.Protect(value, entropy, scope);
        }

        private static byte[] UnprotectValue(byte[] encrypted, byte[] entropy, DataProtectionScope scope)
        {
            return ProtectedData.Unprotect(encrypted, entropy, scope);
        }

        private static byte[] GenerateRandomBytes(int count)
        {
            byte[] bytes = new byte[count];
            using (RNGCryptoServiceProvider serviceProvider = new RNGCryptoServiceProvider())
            {
                serviceProvider.GetBytes(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// Size in bytes of the random entropy generated for LocalMachine scope.
        /// </summary>
        private const int entropyLength = 16;
        private const string keyName = @"Key";
        private const string ivName = @"IV";
        private const string entropyName = @"Entropy";
        private const string scopeName = @"DataProtectionScope";
    }
}
