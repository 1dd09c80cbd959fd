/*
 * Plain exception type with a parameterless constructor and a message constructor, adding no
 * members.
 */
using System;

namespace MITEZA.Empower
{
    public class EmpowerNotEnabledException : Exception
    {
        public EmpowerNotEnabledException() : base()
        {
        }

        public EmpowerNotEnabledException(String message) : base(message)
        {
        }
    }
}
