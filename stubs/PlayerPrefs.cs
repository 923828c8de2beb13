// Stand-in for the engine's PlayerPrefs: integers kept in PlayerPrefs.txt under
// Application.persistentDataPath, a "key=value" line each, written at every change.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(v => v.Split('=')).ToDictionary(v => v[0], v => int.Parse(v[1]))
                        : new Dictionary<string, int>();
                }

                return _values;
            }
        }

        /// <summary>
        /// A key that was never set gives 0.
        /// </summary>
        public static int GetInt(string key)
        {
            int value;
            Values.TryGetValue(key, out value);

            return value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(v => v.Key + "=" + v.Value));
        }
    }
}
