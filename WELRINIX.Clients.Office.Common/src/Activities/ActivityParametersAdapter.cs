using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Activities
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("454B5BAA-56C3-4F4C-A7F8-09B21D2BE7CA")]
    [ComDefaultInterface(typeof(IActivityParametersAdapter))]
    public class ActivityParametersAdapter
        : IActivityParametersAdapter
    {
        public IDictionary<string, object> Parameters { get; private set; }

        public ActivityParametersAdapter(IDictionary<string, object> parameters)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// Returns json array of keys.
        /// </summary>
        public string Names
        {
            get { return Parameters != null ? Parameters.Keys.ToArray().ToJson() : @"[]"; }
        }

        /// <summary>
        /// Returns activity argument with corresponding name.
        /// </summary>
        // ReSharper disable once UnusedMember.Global
        public object GetParameter(string name)
        {
            return Parameters[name];
        }

        /// <summary>
        /// Sets activity argument with corresponding name.
        /// </summary>
        public void SetParameter(string name, object value)
        {
            Parameters[name] = value;
        }
    }
}
