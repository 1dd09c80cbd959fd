using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers.Utils;
using MITEZA.Localization;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wraps a Excel::Names object.
    /// </summary>
    [ComVisible(true)]
    public class Names : ComWrapper<Microsoft.Office.Interop.Excel.Names>, IEnumerableComWrapper<Name>, IEnumerable<Name>
    {
        /// <summary>
        /// The regex matches every character outside ASCII letters, digits and underscore, so those
        /// characters are removed.
        /// </summary>
        static Regex _santizeRegex = new Regex(@"[^0-9A-Za-z_]", RegexOptions.Compiled);
        /// <summary>
        /// Sanitize unallowed characters for name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Sanitized string</returns>
        /// <see cref="https://support.office.com/en-gb/article/Define-and-use-names-in-formulas-4d0f13ac-53b7-422e-afd2-abd7ff379c64"/>
        /// <seealso cref="NamedRangeHandler.SanitizeName"/>.
        public static string SanitizeName(string name)
        {
            // Only characters are stripped. Null input throws, and the result may be empty or
            // start with a digit.
            return _santizeRegex.Replace(name, string.Empty);
        }

        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.Names object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static Names CreateWrapper(Microsoft.Office.Interop.Excel.Names wrappedObject)
        {
            // A pooled wrapper is reused when available, otherwise a new one is created.
            Names wrapper = WrapperPoolsManager.GetWrapper(typeof(Names)) as Names;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Names(wrappedObject);
            }

            return wrapper;
        }

        private Names(Microsoft.Office.Interop.Excel.Names wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Returns the number of objects in the collection.
        /// </summary>
        public int Count
        {
            get { return WrappedObject.Count; }
        }

        /// <summary>
        /// Checks for Name
        /// </summary>
        /// <param name="name">String name of Name to check</param>
        /// <returns>Exists == true, !Exists == false</returns>
        public bool Contains(string name)
        {
            Name theNamedRange = null;
            try
            {
                // The found name is disposed in finally, so Contains never leaks a wrapper.
                return TryGetName(name, out theNamedRange);

            }
            finally
            {
                if (theNamedRange != null)
                {
                    theNamedRange.Dispose();
                }
            }
        }

        /// <summary>
        /// Attempts to retrieves the specified named range object.
        /// </summary>
        /// <returns><c>true</c> if the named range was found; otherwise, <c>false</c>.</returns>
        /// <param name="name">The name.</param>
        /// <param name="nameObject">The named range if found out param.</param>
        public bool TryGetName(string name, out Name nameObject)
        {

            try
            {
                // Any failure at all counts as not found, not just a missing name, so COM faults
                // are also hidden here.
                nameObject = this[name];
            }
            catch (System.Exception)
            {
                nameObject = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an Name object by its full name (via the Item() method of Microsoft.Office.Interop.Excel.Names)
        /// </summary>
        /// <remarks>
        /// This function allows you to leave off any scopes of the name (name scope needed, workbook, worksheet...etc.)
        /// and it will look for either workbook level or worksheet level scope <myWorkbook>!dataCount and if it finds it,
        /// it will return the name.
        /// <example>
        /// Named Range: Sheet1!dataCount
        /// <code>
        /// Names names = workbook.names;
        /// Name name = names["dataCount"]; //returns the named range because it found Sheet1!dataCount.
        /// </code>
        /// </example>
        /// <example>
        /// <code>
        /// Names names = workbook.names;
        /// Name name = names["NamedRange5"]; //returns null because NamedRange5 is not a valid named range.
        /// </code>
        /// </example>
        /// </remarks>
        ///<param name="name">The name of the object to retrieve.</param>
        public Name this[string name]
        {
            get
            {
                try
                {
                    // Item may return a different name that merely contains the one asked for, so
                    // the result is checked for an exact match.
                    Name returnName = Name.CreateWrapper(WrappedObject.Item(name));
                    if (returnName.NameString != name)
                    {
                        //The name is out of order in the Names collection...
                        //I.E. workbook level name contans_test_wsboss and worksheet (Sheet1) contains_test_wsboss_asrows
                        //This issue is caused by the fact the lookup of a workbook level name even if it doesn't exist 
                        //will look for Worksheet level names that contain the name
                        //You have to crawl to the appropriate sheet to see the issue below
                        //_test_wsboss_assrows is indexed before _test_wsboss
                        int currentIndex = returnName.Index + 1;

                        //While the next name contains the name I was looking for and we are within the bounds
                        //of the index
                        while (currentIndex < this.Count)
                        {
                            // Each neighbour is disposed after checking, and on a match the item
                            // is fetched a second time so the returned wrapper stays live.
                            using (Name nextDoorNeighbor = this[currentIndex])
                            {
                                if (nextDoorNeighbor.NameString == name)
                                {
                                    //We found the one we are looking for...
                                    returnName.Dispose();
                                    return this[currentIndex];
                                }
                                else if (!nextDoorNeighbor.NameString.Contains(name))
                                {
                                    break; //Not there....get out 
                                }
                                else
                                {
                                    currentIndex++;
                                }
                            }
                        }
                        //We did not find a match
                        throw new System.IndexOutOfRangeException(String.Format(MITEZA.Localization.ResourceStrings.WasNotFoundInTheNamesCollection, name));
                    }
                    return returnName;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // Every COM failure during lookup is reported as not found.
                    throw new System.IndexOutOfRangeException(String.Format(MITEZA.Localization.ResourceStrings.WasNotFoundInTheNamesCollection, name));
                }
            }
        }

        /// <summary>
        /// Returns an name object from an index.
        /// </summary>
        /// <remarks>
        /// This method allows us to return an item from this collection without passing in an object
        /// number or name.  This allows us to use this objects (Excel::Names) in foreach loops.
        /// </remarks>
        /// <param name="index">index over collection items to return.</param>
        public Name this[int index]
        {
            get
            {
                // The index is checked zero-based against the live Count before the one-based Item
                // call.
                if (index < 0 || index > Count - 1)
                {
                    throw new System.IndexOutOfRangeException(String.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, MITEZA.Localization.ResourceStrings.Names));
                }
                return Name.CreateWrapper(WrappedObject.Item(index + 1));
            }
        }

        /// <summary>
        /// Required when we want to include this object in a foreach loop
        /// </summary>
        /// <returns></returns>
        public new IEnumerator<Name> GetEnumerator()
        {
            return new ComWrapperEnumerator<Name>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Create a name
        /// </summary>
        /// <param name="name">name of named range</param>
        /// <param name="value">name refers to value</param>
        public void Add(string name, int value)
        {
            Add(name, value, false);
        }

        /// <summary>
        /// Create a name
        /// </summary>
        /// <param name="name">name of named range</param>
        /// <param name="value">name refers to value</param>
        /// <param name="isVisible">possible to see name factor (recommended only for functions)</param>
        public void Add(string name, int value, bool isVisible)
        {
            // The integer is stored as its text, so 5 becomes the RefersTo value "5".
            Add(name, System.Convert.ToString(value), isVisible);
        }

        /// <summary>
        /// Create a name
        /// </summary>
        /// <param name="name">name of named range</param>
        /// <param name="value">name refers to value</param>
        public void Add(string name, string value)
        {
            Add(name, value, false);
        }

        /// <summary>
        /// Create a name
        /// </summary>
        /// <param name="name">name of named range</param>
        /// <param name="value">name refers to value</param>
        /// <param name="isVisible">possible to see name factor (recommended only for functions)</param>
        public void Add(string name, string value, bool isVisible)
        {
            // The new name is wrapped only so its COM reference can be released right away;
            // nothing is returned.
            using (Name.CreateWrapper(WrappedObject.Add(name, value, isVisible)))
            {
            }
        }


        /// <summary>
        /// Create a name
        /// </summary>
        /// <param name="name">name of named range</param>
        /// <param name="refersToRange">name refers to range of cells</param>
        public void Add(string name, Range refersToRange)
        {
            Add(name, refersToRange, false);
        }

        /// <summary>
        /// Create a name
        /// </summary>
        /// <param name="name">name of named range</param>
        /// <param name="refersToRange">name refers to range of cells</param>
        /// <param name="isVisible">possible to see name factor (recommended only for functions)</param>
        public void Add(string name, Range refersToRange, bool isVisible)
        {
            // The raw range is passed over, and the name's wrapper is disposed immediately.
            using (Name.CreateWrapper(WrappedObject.Add(name, refersToRange.GetUnsafeRange(), isVisible)))
            {
            }
        }

        /// <summary>
        /// Create a name
        /// </summary>
        /// <param name="name">name of named range</param>
        /// <param name="refersToRange"></param>
        /// <param name="isVisible"></param>
        /// <param name="macroType"></param>
        /// <param name="shortcutKey"></param>
        /// <param name="category"></param>
        /// <param name="nameLocal"></param>
        /// <param name="refersToLocal"></param>
        /// <param name="categoryLocal"></param>
        /// <param name="refersToR1C1"></param>
        /// <param name="refersToR1C1Local"></param>
        /// <returns></returns>
        public Name Add(string name, object refersToRange, object isVisible, object macroType, string shortcutKey, string category, string nameLocal, object refersToLocal, string categoryLocal, object refersToR1C1, object refersToR1C1Local)
        {
            // Unlike the other overloads, this one returns the wrapper, and the caller must
            // dispose it.
            return Name.CreateWrapper(WrappedObject.Add(name, refersToRange, isVisible, macroType, shortcutKey, category, nameLocal, refersToLocal, categoryLocal, refersToR1C1, refersToR1C1Local));
        }

        /// <summary>
        /// Delete an existing Excel::Name object.
        /// </summary>
        /// <remarks>
        /// Attempts to delete a named range...
        /// IMPORTANT NOTE:
        /// We use remote high speed arrays with our datasheets
        /// Some values are protected and values may shift...
        /// This will appear as if the name does not exist...
        /// It instead needs to be unprotected or you can set the value manually.
        /// </remarks>
        /// <param name="name">Excel::Name object to be deleted.</param>
        /// <returns>true if it was able to delete the named range... False if the named range was protected from delete (usually protected due to a shift to the region of attempted delete).</returns>
        public bool Delete(string name)
        {
            bool returnValue = false;
            // The indexer throws when the name is absent, so false is never actually returned for
            // a missing name; the null check cannot fail.
            using (Name theName = this[name])
            {
                if (theName != null)
                {
                    theName.Delete();
                    returnValue = true;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Delete names from a workbook that meet certain criteria
        /// </summary>
        /// <param name="shouldDeleteName">callback function for if we should delete the defined name</param>
        public void DeleteNames(NativeImports.ShouldDeleteNameHandler shouldDeleteName)
        {
            // The raw collection is handed to native code, which calls the delegate once for each
            // name.
            NativeImports.DeleteNames(this.WrappedObject, shouldDeleteName);
        }

        /// <summary>
        /// Gets the name native function that allows for user specified criteria to skip names
        /// </summary>
        /// <param name="callback">callback function per name entry</param>
        /// <param name="rangeAddress">optional range address given</param>
        /// <param name="skipInvisibleNames">skips not visible names</param>
        /// <param name="skipExternalReferenceNames">skips names with external reference ([0]A1 no sheet names)</param>
        /// <param name="useForRetrieve">Do not use.... If set true we will only retrieve inputs</param>
        public void EnumerateNamedRanges(NativeImports.EnumerateNamedRangesCallBack callback, string rangeAddress, bool skipInvisibleNames, bool skipExternalReferenceNames, bool useForRetrieve)
        {
            // The raw collection is passed to native enumeration with the caller's filters.
            NativeImports.EnumerateNamedRanges(this.WrappedObject, callback, rangeAddress, skipInvisibleNames, skipExternalReferenceNames, useForRetrieve);
        }
    }
}
