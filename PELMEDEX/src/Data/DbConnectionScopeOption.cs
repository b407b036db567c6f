/*
 * Three connection scope options; Required has value zero, so it is the default.
 */
namespace PELMEDEX.Data
{
   public enum DbConnectionScopeOption
   {
      Required,
      RequiresNew,
      Suppress,
   }
}
