using System;
using System.IO;
using System.Xml.Serialization;

namespace CommonClassLibrary
{
    /// <summary>
    /// Saves an object to a file and reads it back, as XML so that public structs without
    /// [Serializable] can be stored too.
    /// </summary>
    public static class FormatterFunc
    {
        /// <summary>
        /// Returns false, and leaves obj as it was, when the file is missing or can't be read.
        /// Fields the file does not hold come back with their default values.
        /// </summary>
        public static bool LoadObj<T>(string filePath, ref T obj)
        {
            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    obj = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the whole object, creating the file's folder first.
        /// </summary>
        public static void SaveObj(string filePath, object obj)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(obj.GetType()).Serialize(stream, obj);
            }
        }
    }
}
