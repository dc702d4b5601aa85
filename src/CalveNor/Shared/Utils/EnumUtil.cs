/*
 * Generic wrappers over System.Enum for parsing names and listing the values of an enum type T.
 */
using System;
using System.Collections.Generic;

namespace CalveNor.Shared.Utils
{
    public class EnumUtil
    {
        public static T Parse<T>(string s) where T : struct
        {
            // Case-sensitive, and an unknown name throws rather than giving a default value.
            return (T)Enum.Parse(typeof(T), s);
        }

        public static bool TryParse<T>(string s, out T result) where T : struct
        {
            return Enum.TryParse(s, out result);
        }
        
        public static IEnumerable<T> GetValues<T>() where T : struct
        {
            foreach (var value in Enum.GetValues(typeof(T)))
            {
                yield return (T)value;
            }
        }
    }
}
