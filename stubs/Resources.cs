// Stand-in for the engine's Resources: reads the folder Resources/ beside the build. A sprite is a
// placeholder file of that name; any other asset is made with its serialized fields set from the
// "field: value" lines of its data file. Each file is loaded once and kept, as the engine keeps assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>
        /// An empty array where the folder is missing.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(Root, path);

            if (!Directory.Exists(folder))
            {
                return new T[0];
            }

            return Directory.GetFiles(folder).OrderBy(v => v, StringComparer.Ordinal).Select(v => (T)LoadFile(v, typeof(T))).ToArray();
        }

        /// <summary>
        /// The path names the file without its extension; null where there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.GetDirectoryName(Path.Combine(Root, path));

            if (!Directory.Exists(folder))
            {
                return null;
            }

            var file = Directory.GetFiles(folder).FirstOrDefault(v => Path.GetFileNameWithoutExtension(v) == Path.GetFileName(path));

            return (file == null) ? null : (T)LoadFile(file, typeof(T));
        }

        private static Object LoadFile(string file, Type type)
        {
            Object asset;

            if (_loaded.TryGetValue(file, out asset))
            {
                return asset;
            }

            var name = Path.GetFileNameWithoutExtension(file);

            if (type == typeof(Sprite))
            {
                asset = new Sprite();
                asset.name = name;
            }
            else
            {
                asset = (Object)SerializedFields.Create(type, name, null);

                foreach (var line in File.ReadAllLines(file).Where(v => v.Contains(": ")))
                {
                    var separator = line.IndexOf(": ", StringComparison.Ordinal);
                    SerializedFields.Set(asset, line.Substring(0, separator), line.Substring(separator + 2));
                }
            }

            _loaded[file] = asset;

            return asset;
        }
    }
}
