// Stand-in for the OData client (Microsoft.OData.Client): the members that generated service proxies
// call to build request paths: a context with the service root, entity-set queries, single-entity
// queries (key, cast, function and action segments) and the key serializer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.OData.Client
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class OriginalNameAttribute : Attribute
    {
        public OriginalNameAttribute(string originalName)
        {
            OriginalName = originalName;
        }

        public string OriginalName { get; }
    }

    public class DataServiceContext
    {
        public DataServiceContext(Uri serviceRoot)
        {
            BaseUri = serviceRoot;
        }

        public Uri BaseUri { get; set; }

        public Uri GetRequestUri(string path)
        {
            var root = BaseUri.OriginalString.EndsWith("/", StringComparison.Ordinal) ? BaseUri : new Uri(BaseUri.OriginalString + "/");
            return new Uri(root, path);
        }
    }

    public class DataServiceQuery<TElement>
    {
        public DataServiceQuery(DataServiceContext context, string entitySetName)
        {
            Context = context;
            EntitySetName = entitySetName;
        }

        public DataServiceContext Context { get; }

        public string EntitySetName { get; }

        public Uri RequestUri => Context.GetRequestUri(EntitySetName);

        /// <summary>Path of one entity of the set, from its key segment ("('k')" or "(A=1,B='x')").</summary>
        public string GetKeyPath(string keyString)
        {
            return EntitySetName + keyString;
        }
    }

    public class DataServiceQuerySingle<TElement>
    {
        public DataServiceQuerySingle(DataServiceContext context, string path)
            : this(context, path, true)
        {
        }

        public DataServiceQuerySingle(DataServiceContext context, string path, bool isComposable)
        {
            Context = context;
            Path = path;
            IsComposable = isComposable;
        }

        public DataServiceContext Context { get; }

        public string Path { get; }

        public bool IsComposable { get; }

        public Uri RequestUri => Context.GetRequestUri(Path);

        public string GetPath(string nextSegment)
        {
            return nextSegment == null ? Path : Path + "/" + nextSegment;
        }

        public DataServiceQuerySingle<TResult> CastTo<TResult>()
        {
            return new DataServiceQuerySingle<TResult>(Context, GetPath(ServerTypeName(typeof(TResult))), IsComposable);
        }

        public DataServiceQuerySingle<TResult> CreateFunctionQuerySingle<TResult>(string functionName, bool isComposable)
        {
            return new DataServiceQuerySingle<TResult>(Context, GetPath(functionName + "()"), isComposable);
        }

        public string AppendRequestUri(string nextSegment)
        {
            return GetPath(nextSegment);
        }

        private static string ServerTypeName(Type type)
        {
            var name = type.GetCustomAttributes(typeof(OriginalNameAttribute), false).OfType<OriginalNameAttribute>().Select(a => a.OriginalName).FirstOrDefault();
            return name ?? type.FullName;
        }
    }

    public class DataServiceActionQuery
    {
        public DataServiceActionQuery(DataServiceContext context, string requestUriString)
        {
            Context = context;
            RequestUri = context.GetRequestUri(requestUriString);
        }

        public DataServiceContext Context { get; }

        public Uri RequestUri { get; }
    }

    public static class Serializer
    {
        /// <summary>Key segment: a single value as "(v)", several as "(Name=v,...)"; strings quoted, quotes doubled.</summary>
        public static string GetKeyString(DataServiceContext context, Dictionary<string, object> keys)
        {
            if (keys == null || keys.Count == 0)
            {
                throw new ArgumentException("At least one key value is needed.", nameof(keys));
            }
            if (keys.Count == 1)
            {
                return "(" + Literal(keys.Values.First()) + ")";
            }
            return "(" + string.Join(",", keys.Select(k => k.Key + "=" + Literal(k.Value))) + ")";
        }

        private static string Literal(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case string s:
                    return "'" + Uri.EscapeDataString(s.Replace("'", "''")) + "'";
                case bool b:
                    return b ? "true" : "false";
                case Guid g:
                    return g.ToString("D");
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return "'" + Uri.EscapeDataString(value.ToString().Replace("'", "''")) + "'";
            }
        }
    }
}
