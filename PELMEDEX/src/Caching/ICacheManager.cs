/*
 * Declares a cache contract: three Insert overloads taking System.Web.Caching expiration,
 * dependency, priority and removal-callback settings, plus a typed Get; every member ends with a
 * params argument array.
 */
using System;
using System.Web.Caching;

namespace PELMEDEX.Caching
{  
   /// <summary>
   /// Defines a cache manager interface so all methods are exposed.
   /// </summary>
   public interface ICacheManager
   {
      #region inserts
      void Insert(string key, object data, TimeSpan slidingExpiration, CacheItemRemovedCallback cacheItemRemovedCallback, params object[] args);
      void Insert(string key, object data, DateTime absoluteExpiration, CacheItemRemovedCallback cacheItemRemovedCallback, params object[] args);
      void Insert(string key, object data, CacheDependency dependency, DateTime absoluteExpiration, TimeSpan slidingExpiration, CacheItemPriority priority, CacheItemRemovedCallback cacheItemRemovedCallback, params object[] args);
      #endregion

      #region gets
      /// <summary>
      /// Get is generic, so each caller picks the result type T.
      /// </summary>
      T Get<T>(string key, params object[] args);
      #endregion
   }
}
