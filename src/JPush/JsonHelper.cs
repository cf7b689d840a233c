/*
 * Converts arrays and lists to and from JSON with Unity's JsonUtility. Because JsonUtility cannot
 * handle a top-level array, the array is wrapped in a serializable object with a single Items
 * field.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JPush
{
    public static class JsonHelper
    {
        /// <summary>
        /// The input must have the form {"Items":[...]}, which is what the ToJson overloads write.
        /// </summary>
        public static T[] FromJson<T>(string json)
        {
            Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
            return wrapper.Items;
        }

        public static string ToJson<T>(T[] array)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper);
        }

        public static string ToJson<T>(List<T> list)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            // The list is copied into an array first, so a null list throws at this point.
            wrapper.Items = list.ToArray();
            return JsonUtility.ToJson(wrapper);
        }

        public static string ToJson<T>(T[] array, bool prettyPrint)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper, prettyPrint);
        }

        [System.Serializable]
        private class Wrapper<T>
        {
            public T[] Items;
        }
    }
}
