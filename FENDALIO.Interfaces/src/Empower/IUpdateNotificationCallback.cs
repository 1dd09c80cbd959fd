/*
 * COM-visible callback invoked when an update is found, passing how to notify the user.
 */
using System;
using System.Runtime.InteropServices;

namespace FENDALIO.Interfaces.Empower
{
        [Guid("50DED997-DC8A-40FE-A96A-C4E9FAE80EA5")]
        [ComVisible(true)]
        public interface IUpdateNotificationCallback
        {
            /// <summary>
            /// Late-bound COM clients call this method by dispatch ID 1.
            /// </summary>
            [DispId(1)]
            void UpdateFound(UpdateNotificationMode mode);
        }
}
