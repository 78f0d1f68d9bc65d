namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// The event data raised when a package file is created.
	/// </summary>
	public class PackageEventArgs : EventArgs
	{
		public PackageEventArgs(ITransferRequest request, string file)
		{
			this.Request = request;
			this.File = file;
		}

		public string File { get; }

		public ITransferRequest Request { get; }
	}
}
