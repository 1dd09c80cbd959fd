/*
 * An upload outcome: a success flag and a list of error messages.
 */
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.Results
{
    public interface IUploadResult
    {
        bool                                    IsSuccess { get; set; }
        List<UploadResult.ErrorMessage>         ErrorMessages { get; set; }
    }
}
