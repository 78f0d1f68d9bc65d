using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Provides data for the <see cref="TransferControllerEvent.HandleSerializeProgress"/> event.
	/// </summary>
	public class SerializedPathsEventArgs : EventArgs
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SerializedPathsEventArgs"/> class.
		/// </summary>
		/// <param name="batch">
		/// The serialized batch progress.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="batch"/> is <c>null</c>.
		/// </exception>
		public SerializedPathsEventArgs(SerializedBatch batch)
		{
			if (batch == null)
			{
				throw new ArgumentNullException(nameof(batch));
			}

			// The batch is kept by reference, so event handlers see the same instance the sender
			// holds.
			Batch = batch;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Gets an object that provides information about the serialize progress.
		/// </summary>
		/// <value>
		/// An object that provides information about the serialize progress.
		/// </value>
		public SerializedBatch Batch { get; }

		#endregion //Properties
	}
}
