/*
 * Exposes a PowerPoint ActionSetting COM object through the pooled ComWrapper scheme, and adds a
 * way to reach the text range that owns it.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class ActionSettingWrapper : ComWrapper<ActionSetting>
    {
        #region Ctor
        public static ActionSettingWrapper CreateWrapper(ActionSetting wrappedObject)
        {
            // If the pool holds a free ActionSettingWrapper, it is rebound through Initialize.
            // Otherwise the private constructor builds a new wrapper.
            ActionSettingWrapper wrap = WrapperPoolsManager.GetWrapper(typeof(ActionSettingWrapper)) as ActionSettingWrapper;
            if (null == wrap)
            {
                wrap = new ActionSettingWrapper(wrappedObject);
            }
            else
            {
                wrap.Initialize(wrappedObject);
            }
            return wrap;
        }

        private ActionSettingWrapper(ActionSetting wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Ctor

        #region Properties
        public TextRangeWrapper ParentTextRange
        {
            get
            {
                // Parent is untyped, so the as-cast yields null for any owner that is not a
                // TextRange, and the getter then returns null instead of throwing.
                TextRange range = WrappedObject.Parent as TextRange;
                if (null != range)
                {
                    return TextRangeWrapper.CreateWrapper(range);
                }
                return null;
            }
        }
        #endregion Properties
    }
}
