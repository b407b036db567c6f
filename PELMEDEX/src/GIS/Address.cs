using System;
using System.ComponentModel;

namespace PELMEDEX.GIS
{
   /// <summary>
   /// A postal address; expands in a property grid so each part can be edited.
   /// </summary>
   [Serializable]
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class Address : IAddress
   {
      #region Fields

      private string m_StreetAddress = string.Empty;
      private string m_City = string.Empty;
      private string m_State = string.Empty;
      private string m_Zip = string.Empty;
      private string m_Country = string.Empty;

      #endregion

      public Address()
      {
      }

      /// <summary>
      /// Creates an address with the parts of any <see cref="IAddress"/>.
      /// </summary>
      public static Address Create(IAddress address)
      {
         Address newAddress = new Address();
         newAddress.StreetAddress = address.StreetAddress;
         newAddress.City = address.City;
         newAddress.State = address.State;
         newAddress.Zip = address.Zip;
         newAddress.Country = address.Country;
         return newAddress;
      }

      #region Properties

      public string StreetAddress
      {
         get { return m_StreetAddress; }
         set { m_StreetAddress = value; }
      }

      public string City
      {
         get { return m_City; }
         set { m_City = value; }
      }

      public string State
      {
         get { return m_State; }
         set { m_State = value; }
      }

      public string Zip
      {
         get { return m_Zip; }
         set { m_Zip = value; }
      }

      public string Country
      {
         get { return m_Country; }
         set { m_Country = value; }
      }

      #endregion

      /// <summary>
      /// The address on one line, e.g. "1 Main St, Springfield, IL 62701, USA".
      /// </summary>
      public override string ToString()
      {
         return string.Format(Properties.Resources.GISAddressFormat, m_StreetAddress, m_City, m_State, m_Zip, m_Country);
      }
   }
}
