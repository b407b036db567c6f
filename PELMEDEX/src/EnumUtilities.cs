/*
 * Turns enum names and integers into enum values, and builds maps from an enum's int values to
 * their names. With useCache, each map is kept per enum type in one static dictionary that all
 * callers share. That dictionary is created once on first use and is checked under a lock. A
 * missing map is built outside the lock and stored under a second lock, but only if no other
 * caller stored one for that type first.
 */
using System;
using System.Threading;
using PELMEDEX.Collections;

namespace PELMEDEX {
  public static class EnumUtilities {

    private static SerializableDictionary<Type, SerializableDictionary<int, string>> m_EnumDictionaries; 

    public static T ParseEnum<T>(string name) {
      Guard.ArgumentNotNull(name, "name");
      // Enum.Parse matches member names case-sensitively and throws ArgumentException for an
      // unknown name; a numeric string such as "3" is also accepted.
      return (T) Enum.Parse(typeof(T), name);
    }

    public static T ToObject<T>(int i) {
      // Values with no matching member are not rejected: ToObject<T>(99) yields an enum holding
      // 99.
      return (T) Enum.ToObject(typeof(T), i);
    }

    public static SerializableDictionary<int, string> ToDictionary(Type enumType) {
      return ToDictionary(enumType, false);
    }

    /// <summary>
    /// Converts an enum to dictionary.  This only works with enums where the underlying type is
    /// an int.
    /// </summary>
    /// <param name="enumType"></param>
    /// <returns></returns>
    public static SerializableDictionary<int, string> ToDictionary(Type enumType, bool useCache) {
      Guard.ArgumentNotNull(enumType, "enumType");

      if (useCache) {
        if (m_EnumDictionaries == null) {
          // create the dictionary
          Interlocked.CompareExchange(ref m_EnumDictionaries, new SerializableDictionary<Type, SerializableDictionary<int, string>>(), null);
        }
        lock (m_EnumDictionaries) {
          if (m_EnumDictionaries.ContainsKey(enumType)) { // the enum type is already in the mapping
            return m_EnumDictionaries[enumType]; // return the mapping
          }
        }
      }
      SerializableDictionary<int, string> newDataMap = new SerializableDictionary<int, string>();
      Array data = Enum.GetValues(enumType);
      foreach (object value in data) {
        // Unboxing to int works only for an int underlying type; a value shared by several members
        // is added once, so Add never throws on duplicates.
        if (!newDataMap.ContainsKey((int) value)) {
          newDataMap.Add((int) value, value.ToString());
        }
      }

      if (useCache) {
        lock (m_EnumDictionaries) {
          // Another caller may have cached this type between the two locks; its map is kept, and
          // this caller returns its own equal map.
          if (!m_EnumDictionaries.ContainsKey(enumType)) {
            m_EnumDictionaries.Add(enumType, newDataMap);
          }
        }
      }

      return newDataMap;
    }
  }
}
