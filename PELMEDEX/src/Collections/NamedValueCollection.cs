using System;
using System.Runtime.Serialization;

namespace PELMEDEX.Collections
{
    /// <summary>
    /// Values by name; XML-serializable like <see cref="SerializableDictionary{TKey, TValue}"/>.
    /// </summary>
    [Serializable]
    public class NamedValueCollection<T> : SerializableDictionary<string, T>
    {
        public NamedValueCollection()
        {
        }

        protected NamedValueCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
