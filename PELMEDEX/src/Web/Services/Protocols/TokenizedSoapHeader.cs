using System;
using System.Web.Services.Protocols;

namespace PELMEDEX.Web.Services.Protocols
{
   /// <summary>
   /// This class represents a soap header that grabs a security token 
   /// </summary>
   [Serializable()]
   public class TokenizedSoapHeader : SoapHeader
   {
      /// <summary>
      /// Stays null unless assigned; ToString then shows '' because String.Format writes a null
      /// argument as empty.
      /// </summary>
      private string m_Token = null;

      /// <summary>
      /// Gets or sets the token.
      /// </summary>
      /// <value>The token.</value>
      public string Token
      {
         get
         {
            return m_Token;
         }
         set
         {
            m_Token = value;
         }
      }

      /// <summary>
      /// Creates a new TokenizedSoapHeader object.
      /// </summary>
      public TokenizedSoapHeader() : base()
      {
      }
      
      /// <summary>
      /// Creates a new TokenizedSoapHeader object with the given arguments.
      /// </summary>
      /// <param name="token">The token.</param>
      public TokenizedSoapHeader(string token) : this()
      {
         // Chains to the parameterless constructor, so the SoapHeader base setup runs before the
         // token is stored.
         m_Token = token;
      }
      
      /// <summary>
      /// Converts the SOAP header to a string.
      /// </summary>
      /// <returns>This object as a human-readable string.</returns>
      public override string ToString()
      {
         return String.Format("[Token: '{0}']", m_Token);
      }
   }
}
