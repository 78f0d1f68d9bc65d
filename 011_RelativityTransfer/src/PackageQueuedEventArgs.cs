namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// The event data raised when a package library queues a package file.
	/// </summary>
	public class PackageQueuedEventArgs : EventArgs
	{
	}
}
