/*
 * Stores every form's property collection in one shared XML file, keyed by form id, guarded by the
 * named GlobalReaderWriterLock. Each read deserializes the whole file into a dictionary. Each save
 * takes the writer lock, reloads the file, replaces that one form's entry and rewrites all forms.
 * Instances exist only as the result of a load, so nothing is cached between calls and later
 * writes are picked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanbeLio.Client;
using FENDALIO.IO;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using System.IO;
using System.Xml.Serialization;

namespace LanbeLio.OfficeFormula.UI.Windows.Sticky
{
    public class FormPropertySaver
    {
        private static readonly string s_savedPropertiesPath = Path.Combine(FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.FormulaBuilderPermanentUserData, "formProperties.xml");
        private static GlobalReaderWriterLock s_readerWriterLock = new GlobalReaderWriterLock("MELMEFENFormPropertiesLock", 10);

        private Dictionary<string, FormPropertyCollection> AllSavedForms { get; set; }
        private const int CurrentVersion = 2;

        public FormPropertySaver()
        {
            AllSavedForms = new Dictionary<string, FormPropertyCollection>();
        }

        public static FormPropertyCollection GetSavedProperties(string formId)
        {
            FormPropertyCollection pc = null;
            // A missing id yields a fresh empty collection for that id. It is not written to the
            // file until SaveProperties is called.
            if (LoadFromDisk(true).AllSavedForms.TryGetValue(formId, out pc))
            {
                return pc;
            }
            return new FormPropertyCollection(formId);
        }

        public static void SaveProperties(FormPropertyCollection properties)
        {
            SaveToDisk(properties);
        }

        private static FormPropertySaver LoadFromDisk(bool acquireReaderLock)
        {
            var savedFormProert = new FormPropertySaver();
            if (File.Exists(s_savedPropertiesPath))
            {
                // SaveToDisk passes false because it already holds the writer lock for its whole
                // read-modify-write.
                if (acquireReaderLock)
                {
                    s_readerWriterLock.AcquireReaderLock();
                }
                try
                {
                    using (FileStream file = new FileStream(s_savedPropertiesPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(FormCollection));
                        var formCollection = (FormCollection)ser.Deserialize(file);
                        foreach (var formProperties in formCollection.Forms)
                        {
                            // If two entries share a form id, the later one wins.
                            savedFormProert.AllSavedForms[formProperties.FormId] = formProperties;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure during the read or the loop is logged and the file is deleted.
                    // The caller gets only the forms added before the failure, usually none, and
                    // later loads start empty.
                    Logger.Default.Error(ex);
                    try
                    {
                        File.Delete(s_savedPropertiesPath);
                    }
                    catch (System.Exception ex2)
                    {
                        Logger.Default.Error(ex2);
                    }
                    
                }
                finally
                {
                    if (acquireReaderLock)
                    {
                        s_readerWriterLock.ReleaseReaderLock();
                    }
                }
            }

            return savedFormProert;

            
        }

        private static void SaveToDisk(FormPropertyCollection properties)
        {
            s_readerWriterLock.AcquireWriterLock();
            try
            {
                // Reloading under the writer lock keeps the other forms' entries current before
                // the file is rewritten.
                var savedFormProert = LoadFromDisk(false);
                savedFormProert.AllSavedForms[properties.FormId] = properties;

                // FileMode.Create truncates any existing file, so the whole dictionary must be
                // written back.
                using (FileStream file = new FileStream(s_savedPropertiesPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(FormCollection));

                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // Mapping an empty prefix to an empty namespace keeps the serializer from
                    // emitting its default xsi and xsd declarations.
                    ns.Add("", "");

                    // In the child collectioins, we set the root as "Form/Control" but we want the XML to be the key of the formId, so the (string,specialcollection) KVP structure is converted to a more storable and serializable X/List
                    FormCollection fc = new FormCollection() { Forms = savedFormProert.AllSavedForms.Values.ToList(), Version = CurrentVersion };
                    ser.Serialize(file,fc , ns);
                }
            }
            catch (System.Exception ex)
            {
                // Write errors are logged, not rethrown, so the caller is not told when a save
                // fails.
                Logger.Default.Error(ex);
            }
            finally
            {
                s_readerWriterLock.ReleaseWriterLock();
            }
        }
    }
}
