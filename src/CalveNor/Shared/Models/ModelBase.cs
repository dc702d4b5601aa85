using System;
using UnityEngine;

namespace CalveNor.Shared.Models
{
    /// <summary>
    /// Base for models that persist their fields in Unity PlayerPrefs under per-model keys.
    /// </summary>
    internal abstract class ModelBase
    {
        /// <summary>
        /// Optional identifier for telling apart stored instances of the same model type.
        /// </summary>
        internal string storageId { get; private protected set; } = null;
        private protected virtual string storageName => null;

        internal virtual void Save() { }

        internal virtual void Load() { }

        /// <summary>
        /// Prefix shared by every preference key of this model.
        /// </summary>
        internal string GetStoragePrefix() => null;

        /// <summary>
        /// Builds the full preference key for one field from the storage prefix.
        /// </summary>
        internal string GetPrefKey(string fieldName) => null;

        private protected void SetPrefInt(string fieldName, int value) { }

        private protected int GetPrefInt(string fieldName, int defaultValue) => 0;

        private protected void SetPrefFloat(string fieldName, float value) { }

        private protected float GetPrefFloat(string fieldName, float defaultValue) => 0;

        private protected void SetPrefString(string fieldName, string value) { }

        private protected string GetPrefString(string fieldName, string defaultValue) => null;

        private protected void SetPrefBool(string fieldName, bool value) { }

        private protected bool GetPrefBool(string fieldName, bool defaultValue) => false;

        /// <summary>
        /// PlayerPrefs has no DateTime type, so dates need their own encoding.
        /// </summary>
        private protected void SetPrefDateTime(string fieldName, DateTime value) { }

        private protected DateTime GetPrefDateTime(string fieldName, DateTime defaultValue) => default;
    }
}
