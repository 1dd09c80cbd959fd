/*
 * Declares a marker attribute allowed only on parameters, and an empty class; neither holds data
 * or logic.
 */
using System;
using MITEZA.Caching;

namespace FENDALIO.Caching
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class CacheKeyAttribute : Attribute
    {

        public CacheKeyAttribute()
        {
        }
    }

    public class CacheKey
    {
        public CacheKey()
        {
        }
    }
}
