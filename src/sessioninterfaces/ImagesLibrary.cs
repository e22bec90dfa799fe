/*
 * A process-wide registry of objects, keyed by any object and held in one static Hashtable.
 */
namespace sessioninterfaces
{
    public class ImagesLibrary
    {
        public static System.Collections.Hashtable icons = new System.Collections.Hashtable();

        /// <summary>
        /// Hashtable.Add throws ArgumentException on a duplicate key.
        /// </summary>
        public static void Add(object key, object value)
        {
            icons.Add(key, value);
        }

        public static bool ContainsKey(object key)
        {
            return icons.ContainsKey(key);
        }

        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        public static object GetValue(object key)
        {
            object value = default(object);
            if (icons.ContainsKey(key)) { value = icons[key]; }
            return value;
        }
    }
}
