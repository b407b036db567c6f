/*
 * Abstract, serializable non-generic XmlSerializationCollection that fixes the item type to
 * object.
 */
using System;

namespace PELMEDEX.Xml.Serialization
{
   [Serializable]
   public abstract class XmlSerializationCollection : XmlSerializationCollection<object>
   {
      protected XmlSerializationCollection()
         : base()
      {
      }
   }
}
