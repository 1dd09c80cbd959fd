/*
 * Wraps PowerPoint's collection of open presentations. It opens files, adds new presentations,
 * looks presentations up by zero-based index or by name, and supports enumeration. Before a file
 * is handed to PowerPoint it is probed with the Open XML SDK, and two known failures become
 * exception types declared here: an encrypted package raises
 * PresentationPasswordProtectedException and a file locked by another process raises
 * PresentationInUseException. Name lookups turn one COM error code into IndexOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    public class NoActivePresentationsException : Exception
    {
        public NoActivePresentationsException() : base()
        {
        }
    
        public NoActivePresentationsException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown by CheckIfPasswordProtected when the file is an encrypted package envelope. Its
    /// message is the text of the original format error.
    /// </summary>
    public class PresentationPasswordProtectedException : Exception
    {
        public PresentationPasswordProtectedException() : base()
        {
        }

        public PresentationPasswordProtectedException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown by CheckIfPasswordProtected when opening the file fails because another process is
    /// using it.
    /// </summary>
    public class PresentationInUseException : Exception
    {
        public PresentationInUseException() : base()
        {
        }

        public PresentationInUseException(string message) : base(message)
        {
        }
    }

    public class PresentationWithSameNameAlreadyOpenException : Exception
    {
        public PresentationWithSameNameAlreadyOpenException() : base()
        {
        }

        public PresentationWithSameNameAlreadyOpenException(string message) : base(message)
        {
        }
    }

    public class PresentationsWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.Presentations>, IEnumerable<PresentationWrapper>, IEnumerableComWrapper<PresentationWrapper>
    {
        #region Creation
        public static PresentationsWrapper CreateWrapper(Presentations wrappedObject)
        {
            PresentationsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PresentationsWrapper)) as PresentationsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PresentationsWrapper(wrappedObject);
            }
            return wrapper;
        }

        private PresentationsWrapper(Presentations wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Creation

        #region Public Members
        public int Count
        {
            get
            {
                return this.WrappedObject.Count;
            }
        }

        /// <summary>
        /// Convenience overload that opens the file read-write, not untitled, and in a window.
        /// </summary>
        public PresentationWrapper OpenPresentation(String fileName)
        {
            return OpenPresentation(fileName, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.False, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.False, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.True);
        }

        public PresentationWrapper OpenPresentation(String fileName, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState readOnly, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState Untitled, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState withWindow)
        {
            // Runs first, so a protected or locked file raises one of this file's exceptions
            // before PowerPoint's Open is called. Any probe failure that is rethrown also stops
            // the open.
            CheckIfPasswordProtected(fileName);
            // The three TriState arguments are cast by number into MsoTriState for the interop
            // Open call.
            return PresentationWrapper.CreateWrapper(this.WrappedObject.Open(fileName, (Microsoft.Office.Core.MsoTriState)readOnly, (Microsoft.Office.Core.MsoTriState)Untitled, (Microsoft.Office.Core.MsoTriState)withWindow));
        }

        private void CheckIfPasswordProtected(String fullFilename)
        {
            try
            {
                // Open the file with the Open XML SDK; an encrypted or legacy file
                // is not a valid package and makes this throw
                using (PresentationDocument document = PresentationDocument.Open(fullFilename, false))
                {
                }
            }
            catch (System.IO.FileFormatException ex)
            {
                // Only a message with this prefix leads to the encryption test, and any other
                // FileFormatException is rethrown. If the prefix matches but the file is not an
                // encrypted envelope, the method returns without error and the open goes ahead.
                if(!String.IsNullOrEmpty(ex.Message) && ex.Message.StartsWith("File contains corrupted data."))
                {
                    // Not an OPC package: check for an encrypted package envelope
                    if (System.IO.Packaging.EncryptedPackageEnvelope.IsEncryptedPackageEnvelope(fullFilename) == true)
                    {
                        throw new PresentationPasswordProtectedException(ex.Message);
                    }
                }
                else
                {
                    throw;
                }
            }
            catch (System.IO.IOException ex)
            {
                // Matches on the message text, so only an IOException whose message holds this
                // phrase becomes PresentationInUseException. All other IO errors are rethrown
                // unchanged.
                if(!String.IsNullOrEmpty(ex.Message) && ex.Message.IndexOf("because it is being used by another process") > 0)
                {
                    throw new PresentationInUseException(ex.Message);
                }
                else
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// Looks a presentation up by name through the COM collection; no local search is done.
        /// </summary>
        public PresentationWrapper this[String name]
        {
            get
            {
                try
                {
                    return PresentationWrapper.CreateWrapper(this.WrappedObject[name]);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // Only this COM error code becomes an IndexOutOfRangeException naming the
                    // missing presentation. Every other COM failure propagates unchanged.
                    if (ex.ErrorCode == -2147352565)
                    {
                        throw new IndexOutOfRangeException(name + " is not a presentation in the collection");
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Zero-based like the other collection wrappers: index 0 returns COM item 1, and with
        /// Count 0 every index throws.
        /// </summary>
        public PresentationWrapper this[int index]
        {
            get
            {
                if (index < 0 || index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(String.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count, MITEZA.Localization.ResourceStrings.Presentations));
                }
                return PresentationWrapper.CreateWrapper(this.WrappedObject[(index + 1)]);
            }
        }

        /// <summary>
        /// The visibility flag is cast by number from EnumsWrapper.MsoTriState to the Office Core
        /// MsoTriState, and the new presentation is returned wrapped.
        /// </summary>
        public PresentationWrapper Add(EnumsWrapper.MsoTriState visible)
        {
            return PresentationWrapper.CreateWrapper(WrappedObject.Add((Microsoft.Office.Core.MsoTriState)visible));
        }

        public IEnumerator<PresentationWrapper> GetEnumerator()
        {
            // Enumeration goes through ComWrapperEnumerator, with this collection wrapper as its
            // source.
            return new ComWrapperEnumerator<PresentationWrapper>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion Public Members
    }
}
