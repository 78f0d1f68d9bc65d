namespace Relativity.Transfer.Aspera
{
	/// <summary>
	/// Defines the limits of the <see cref="AsperaTransferClient"/>.
	/// </summary>
	internal class AsperaClientLimits : ClientLimits
	{
		/// <summary>
		/// The constant value 513, the max length for an Aspera supported path.
		/// </summary>
		private const int AsperaMaxSupportedPathLength = 513;

		/// <summary>
		/// The Aspera doc root buffer length.
		/// </summary>
		private const int AsperaDocRootBufferLength = 43;

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaClientLimits"/> class.
		/// </summary>
		public AsperaClientLimits()
		{
			// We must limit our paths to 470 characters since we don't want to think uploading fails when the length must be recalculated with the Aspera doc root.
			// Aspera limit - Aspera doc root buffer = Aspera max to use in our recalculation logic.
			this.MaxSupportedPathLength = AsperaMaxSupportedPathLength - AsperaDocRootBufferLength;
		}
	}
}
