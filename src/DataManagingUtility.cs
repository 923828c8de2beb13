/*
 * Saves, loads and deletes one object of type T with BinaryFormatter, in a file under the
 * persistent data folder. The path is appended to the folder as plain text, so it must begin with
 * a separator to land inside the folder.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Keeps data in a file at Application.persistentDataPath plus the path given.
/// </summary>
public static class DataManagingUtility<T>
{
    /// <summary>
    /// File.Create overwrites any earlier file at this path.
    /// </summary>
    public static void SaveDataWithBinarryFormatter(T data, string path)
    {
        using (var stream = File.Create(Application.persistentDataPath + path))
        {
            new BinaryFormatter().Serialize(stream, data);
        }
    }

    /// <summary>
    /// A missing file makes OpenRead throw FileNotFoundException. A stored object of another type
    /// makes the cast throw.
    /// </summary>
    public static T LoadDataWithBinarryFormatter(string path)
    {
        using (var stream = File.OpenRead(Application.persistentDataPath + path))
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }

    public static void ClearData(string path)
    {
        // File.Delete does nothing when the file does not exist.
        File.Delete(Application.persistentDataPath + path);
    }
}
