namespace PELMEDEX {
	/// <summary>
	/// A helper class for easily passing data to event handlers through the generics type.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class EventArgs<T>: System.EventArgs {

		/// <summary>
		/// The data that you wish to pass to an event handler.
		/// </summary>
		protected T m_Data;

		/// <summary>
		/// Gets the data that was provided on the constructor.
		/// </summary>
		/// <value>The data..</value>
		public T Data {
			get {
				return m_Data;
			}
		}

		/// <summary>
		/// Constructs the event args around the data you wish to pass to an event handler.
		/// </summary>
		/// <param name="data">The data..</param>
		public EventArgs(T data) {
			// Data is stored as given and exposed read-only; null is accepted.
			m_Data = data;
		}
	}
}
