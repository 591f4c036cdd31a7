using UnityEngine;

namespace Assets.GameBase
{
    public static class ArrayExtension
    {
        /// <summary>
        /// One element drawn at random; the array must not be empty.
        /// </summary>
        public static T PickRandom<T>(this T[] source)
        {
            return source[Random.Range(0, source.Length)];
        }
    }
}
