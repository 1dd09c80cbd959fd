/*
 * Wraps a single Word Field. It exposes the field's code text and its displayed result as separate
 * RangeWrappers, each created new on every read. Instances come from the pooled CreateWrapper.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class FieldWrapper : ComWrapper<Field>
    {
        #region Static members

        /// <summary>
        /// Gets the new FieldWrapper instance.
        /// </summary>
        /// <param name="wrappedObject">Wrapped Object.</param>
        /// <returns>New FieldWrapper instance.</returns>
        public static FieldWrapper CreateWrapper(Field wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(FieldWrapper)) is FieldWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new FieldWrapper(wrappedObject);
            }

            return wrapper;
        }

        #endregion

        #region Constructors

        private FieldWrapper(Field wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        /// <summary>
        /// The field's code range is wrapped separately from the range returned by Result.
        /// </summary>
        public RangeWrapper Code => RangeWrapper.CreateWrapper(WrappedObject.Code);

        public RangeWrapper Result => RangeWrapper.CreateWrapper(WrappedObject.Result);
    }
}
