/*
 * Wraps an Office ReflectionFormat COM object, forwarding reads and writes of offset,
 * transparency, type, blur and size. CreateWrapper rebinds the instance WrapperPoolsManager
 * returns through Initialize when that instance is of this type, and otherwise constructs a new
 * one.
 */
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Core;
using System;

namespace FENDALIO.OfficeWrappers
{
    public class ReflectionFormatWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Core.ReflectionFormat>
    {
        public new static ReflectionFormatWrapper CreateWrapper(Microsoft.Office.Core.ReflectionFormat wrappedObject)
        {
            var formatWrapper = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(ReflectionFormatWrapper)) as ReflectionFormatWrapper;
            if (formatWrapper != null)
                formatWrapper.Initialize(wrappedObject);
            else
                formatWrapper = new ReflectionFormatWrapper(wrappedObject);

            return formatWrapper;
        }

        private ReflectionFormatWrapper(Microsoft.Office.Core.ReflectionFormat wrappedObject) :
        base(wrappedObject) { }
        public float Offset
        {    
            get { return (float)WrappedObject.Offset; }
            set { WrappedObject.Offset = value; }
        }

        public float Transparency
        { get { return (float)WrappedObject.Transparency; }
            set { WrappedObject.Transparency = value; }
        }

        /// <summary>
        /// Unlike the tri-state and line enums in the other wrappers, the reflection type is passed
        /// through as MsoReflectionType without translation into OfficeWrapperEnums.
        /// </summary>
        public MsoReflectionType Type
        {
            get { return WrappedObject.Type; }
            set { WrappedObject.Type = value; }
        }

        public float Blur
        {
            get { return WrappedObject.Blur; }
            set { WrappedObject.Blur = value; }
        }

        public float Size
        {
            get { return WrappedObject.Size; }
            set { WrappedObject.Size = value; }
        }


    }
}
