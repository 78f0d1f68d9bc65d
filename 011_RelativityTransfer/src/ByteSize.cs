namespace Relativity.Transfer
{
	/// <summary>
	/// A size in bytes, made from a size in megabytes (1 MB = 1024 * 1024 bytes).
	/// </summary>
	internal struct ByteSize
	{
		private ByteSize(double bytes)
		{
			this.Bytes = bytes;
		}

		public double Bytes { get; }

		public static ByteSize FromMegaBytes(double value) => new ByteSize(value * 1024 * 1024);
	}
}
