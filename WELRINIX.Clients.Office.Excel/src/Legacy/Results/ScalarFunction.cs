using System;
using System.Runtime.Serialization;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Encaksulates a generalized LanbeLio stock wire function
    /// </summary>
    [DataContract, Serializable]
    public class ScalarFunction : LanbeLioFunction
    {
    }
}
