/*
 * Contract for objects exposing a settable NamedValueCollection of object values.
 */
namespace PELMEDEX.Collections
{
   public interface IPropertiesProvider
   {
      NamedValueCollection<object> Properties { get; set; }
   }
}
