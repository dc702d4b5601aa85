/*
 * Gives persisted models a shared PlayerPrefs key scheme built from the runtime type name and an
 * optional storageId, plus typed read and write helpers. Subclasses override Load and Save to move
 * their fields through these helpers.
 */
using System;
using UnityEngine;

namespace CalveNor.Shared.Models
{
    internal abstract class ModelBase
    {
        /// <summary>
        /// Set by subclasses; when it is null, keys use the type name alone.
        /// </summary>
        internal string storageId { get; private protected set; } = null;
        private protected virtual string storageName => GetType().Name;
        /// <summary>
        /// The stored instance's identifier: its storageId.
        /// </summary>
        internal string Key => storageId;
        /// <summary>
        /// True while the model reads its stored fields; a Save then would write half-loaded state.
        /// </summary>
        private protected bool beingLoaded;

        /// <summary>
        /// Writes the preferences set by the model to disk.
        /// </summary>
        internal virtual void Save() => PlayerPrefs.Save();

        internal virtual void Load() { }

        /// <summary>
        /// For example, a type named Settings with storageId "a" gives "Settings.a", and with a
        /// null storageId it gives "Settings".
        /// </summary>
        internal string GetStoragePrefix() => storageId == null ? storageName : storageName + "." + storageId;

        /// <summary>
        /// Continuing the example, field "Volume" becomes "Settings.a.Volume".
        /// </summary>
        internal string GetPrefKey(string fieldName) => GetStoragePrefix() + "." + fieldName;

        private protected void SetPrefInt(string fieldName, int value) => PlayerPrefs.SetInt(GetPrefKey(fieldName), value);

        private protected int GetPrefInt(string fieldName, int defaultValue) => PlayerPrefs.GetInt(GetPrefKey(fieldName), defaultValue);

        private protected void SetPrefFloat(string fieldName, float value) => PlayerPrefs.SetFloat(GetPrefKey(fieldName), value);

        private protected float GetPrefFloat(string fieldName, float defaultValue) => PlayerPrefs.GetFloat(GetPrefKey(fieldName), defaultValue);

        private protected void SetPrefString(string fieldName, string value) => PlayerPrefs.SetString(GetPrefKey(fieldName), value);

        private protected string GetPrefString(string fieldName, string defaultValue) => PlayerPrefs.GetString(GetPrefKey(fieldName), defaultValue);

        /// <summary>
        /// Bools are stored as ints 1 and 0; on reading, any nonzero value means true.
        /// </summary>
        private protected void SetPrefBool(string fieldName, bool value) => SetPrefInt(fieldName, value ? 1 : 0);

        private protected bool GetPrefBool(string fieldName, bool defaultValue) => GetPrefInt(fieldName, defaultValue ? 1 : 0) != 0;

        /// <summary>
        /// ToBinary keeps the DateTime Kind, and the long is written as text because PlayerPrefs
        /// has no long setter.
        /// </summary>
        private protected void SetPrefDateTime(string fieldName, DateTime value) => SetPrefString(fieldName, value.ToBinary().ToString());

        /// <summary>
        /// A missing or unparsable stored value returns defaultValue.
        /// </summary>
        private protected DateTime GetPrefDateTime(string fieldName, DateTime defaultValue) =>
            long.TryParse(GetPrefString(fieldName, ""), out var binary) ? DateTime.FromBinary(binary) : defaultValue;
    }
}
