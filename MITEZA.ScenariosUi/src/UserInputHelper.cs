using System;
using System.Linq;

namespace MITEZA.ScenariosUi
{
    /// <summary>
    /// Static helpers for text typed by the user.
    /// </summary>
    public static class UserInputHelper
    {

        /// <summary>
        /// Removes leading and trailing spaces from input.
        /// </summary>
        /// <param name="input">The input to be trimmed.</param>
        /// <returns>The input with any leading or trailing spaces removed.</returns>
        public static string TrimInput(string input)
        {
            string result = input;
            if (input != null)
                result = input.Trim();
            return result;
        }
    }
}
