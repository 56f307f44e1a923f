// Stand-in for the PreviewLabs.PlayerPrefs plug-in: bools kept in their own file in the engine
// stand-in's data folder, written on Flush.
using System.Text.Json;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static Store store;

        static Store Current => store ?? (store = Store.Load("previewlabs-playerprefs.json"));

        internal static void Reload()
        {
            store = null;
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return Current.Values.TryGetValue(key, out JsonElement value) ? value.GetBoolean() : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Current.Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void Flush()
        {
            Current.Save();
        }
    }
}
