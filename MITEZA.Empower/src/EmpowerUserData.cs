/*
 * Property bag serialized to JSON as the user part of the authentication payload.
 */
using System.Collections.Generic;

namespace MITEZA.Empower
{
    public class EmpowerUserData
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public List<string> Groups { get; set; }
    }
}
