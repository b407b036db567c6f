using System;
using System.Collections.Generic;

namespace PELMEDEX.Components
{
	/// <summary>
	/// Holds the component container of the whole program, where the libraries look up services.
	/// </summary>
	public static class ComponentContainerLocator
	{
		private static readonly ComponentContainer m_RootComponentContainer = new ComponentContainer();

		/// <summary>
		/// Gets the program's root container.
		/// </summary>
		public static ComponentContainer RootComponentContainer
		{
			get { return m_RootComponentContainer; }
		}
	}

	/// <summary>
	/// A container of service instances, one for each service type.
	/// </summary>
	public class ComponentContainer
	{
		private readonly Dictionary<Type, object> m_Components = new Dictionary<Type, object>();

		/// <summary>
		/// Returns whether an instance serves <typeparamref name="T"/>.
		/// </summary>
		public bool IsRegistered<T>()
		{
			lock (m_Components)
			{
				return m_Components.ContainsKey(typeof(T));
			}
		}

		/// <summary>
		/// Returns the instance that serves <typeparamref name="T"/>.
		/// </summary>
		/// <exception cref="InvalidOperationException">No instance serves <typeparamref name="T"/>.</exception>
		public T Resolve<T>()
		{
			lock (m_Components)
			{
				object component;
				if (!m_Components.TryGetValue(typeof(T), out component))
				{
					throw new InvalidOperationException(string.Format("No component is registered for {0}.", typeof(T).FullName));
				}
				return (T)component;
			}
		}
	}
}
