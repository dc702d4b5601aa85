using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace CalveNor.Shared.Trackings
{
    /// <summary>
    /// Logstash back end: keeps counters and values by category and writes each event as one JSON
    /// log line.
    /// </summary>
    internal abstract class SharedLogstashTracking : ITracking
    {
        private readonly Dictionary<string, Category> categories = new Dictionary<string, Category>();

        public bool trackIfSandboxBroken => false;

        public abstract void Initialize();

        private protected Category GetCategory(string name)
        {
            if (!categories.TryGetValue(name, out var category))
                categories[name] = category = new Category();
            return category;
        }

        private protected void Log(string eventName, object data) =>
            Debug.Log("[Logstash] " + eventName + " " + JsonConvert.SerializeObject(data));

        internal class Category
        {
            private readonly Dictionary<string, object> values = new Dictionary<string, object>();

            /// <summary>
            /// A missing key reads as 0; assigning null counts one more.
            /// </summary>
            internal object this[string key]
            {
                get => GetOrDefault(key, 0);
                set => values[key] = value ?? (int)GetOrDefault(key, 0) + 1;
            }

            internal object GetOrDefault(string key, object defaultValue) =>
                values.TryGetValue(key, out var value) ? value : defaultValue;

            internal void SetIfEmpty(string key, object value)
            {
                if (!values.ContainsKey(key)) values[key] = value;
            }
        }
    }
}
