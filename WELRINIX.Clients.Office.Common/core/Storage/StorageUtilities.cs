/*
 * Extension helpers for storage providers: binary load, save and copy of named values, each done
 * while holding that name's lock. It also has recursive deletion of an isolated storage folder and
 * a string hash that depends only on the characters.
 */
namespace WELRINIX.Clients.Office.Common.Storage
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Runtime.Serialization.Formatters.Binary;
    using Exceptions;

    public static class StorageUtilities
    {
        public static T Load<T>(this IStorageProvider storageProvider, string name) where T : new()
        {
            using (storageProvider.Lock(name))
            {
                using (StorageStreamWrapper stream = storageProvider.GetReadStream(name))
                {
                    // A name with no stored data gives an empty wrapper, so a new T is returned
                    // instead of reading.
                    if (stream.IsValid)
                    {
                        BinaryFormatter formatter = new BinaryFormatter();

                        // The cast throws InvalidCastException when the stored object is not a T.
                        return (T)formatter.Deserialize(stream);
                    }

                    return new T();
                }
            }
        }

        public static void Save(this IStorageProvider storageProvider, string name, object obj)
        {
            using (storageProvider.Lock(name))
            {
                using (StorageStreamWrapper stream = storageProvider.GetWriteStream(name))
                {
                    BinaryFormatter formatter = new BinaryFormatter();

                    formatter.Serialize(stream, obj);
                    // Commit runs only after Serialize succeeds; if Serialize throws, the wrapper
                    // is just disposed and the commit action is never run.
                    stream.Commit();
                }
            }
        }

        public static void CopyValue(this IStorageProvider storageProvider, IStorageProvider copyProvider, string name)
        {
            // The source name is locked first and then the destination, and both locks are held
            // for the whole copy.
            using (storageProvider.Lock(name))
            {
                using (copyProvider.Lock(name))
                {
                    using (var readStream = storageProvider.GetReadStream(name))
                    {
                        using (var writeStream = copyProvider.GetWriteStream(name))
                        {
                            // The copy is done only when both sides have a stream; otherwise
                            // OfficeException is thrown and nothing is committed.
                            if (readStream.IsValid && writeStream.IsValid)
                            {
                                readStream.Stream.CopyTo(writeStream);
                                writeStream.Commit();
                            }
                            else
                            {
                                throw new OfficeException(WELRINIX.Clients.Office.Common.Utilities.StringUtilities.Format("Couldn't copy storage: {0}", name));
                            }
                        }
                    }
                }
            }
        }

        public static void DeleteFolder(this IsolatedStorageFile file, string folder)
        {
            try
            {
                // Search pattern to delete all files
                string pattern = Path.Combine(folder, "*");

                // Subfolders are emptied and removed recursively before files, so the folder is
                // empty by the time DeleteDirectory runs.
                foreach (string innerFolder in file.GetDirectoryNames(pattern))
                {
                    // GetDirectoryNames and GetFileNames return bare names, so each is joined to
                    // the folder again.
                    string innerFolderQualified = Path.Combine(folder, innerFolder);

                    DeleteFolder(file, innerFolderQualified);
                }

                foreach (string innerFile in file.GetFileNames(pattern))
                {
                    string innerFileQualified = Path.Combine(folder, innerFile);

                    file.DeleteFile(innerFileQualified);
                }

                file.DeleteDirectory(folder);
            }
            catch (DirectoryNotFoundException)
            {
                // Eat it, not a big deal during clean up
            }
            catch (Exception ex)
            {
                // A missing folder is ignored silently; any other failure goes to HandleException.
                ex.HandleException();
            }
        }

        /// <summary>
        /// Gives the same result for the same string in every process, unlike string.GetHashCode;
        /// null throws NullReferenceException at value.Length.
        /// </summary>
        public static ulong GetStableHashCode(this string value)
        {
            unchecked
            {
                ulong hash = 3074457345618258791;
                for (int i = 0; i < value.Length; i++)
                {
                    hash += value[i];
                    // For a one-character string "A", 65 is added to the seed and the sum is
                    // multiplied by the second constant. unchecked makes each step wrap modulo
                    // 2^64 instead of throwing on overflow.
                    hash *= 3074457345618258799;
                }

                return hash;
            }
        }
    }
}
