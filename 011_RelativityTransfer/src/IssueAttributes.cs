/*
 * Each flag is a distinct single bit, from bit 0 for Error to bit 28 for Timeout, so an issue's
 * attributes combine with bitwise OR and are tested with a mask or HasFlag.
 */
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// The attributes that describe a transfer issue.
	/// </summary>
	[Flags]
	public enum IssueAttributes
	{
		/// <summary>
		/// None is zero, so HasFlag(None) is true for any value; compare to None with equality
		/// instead.
		/// </summary>
		None = 0,
		Error = 1 << 0,
		Warning = 1 << 1,
		Job = 1 << 2,
		File = 1 << 3,
		Fatal = 1 << 4,
		Canceled = 1 << 5,
		Authentication = 1 << 6,
		Bypass = 1 << 7,
		ContinueJob = 1 << 8,
		ContinueTransfer = 1 << 9,
		FileNotFound = 1 << 10,
		InvalidCharacters = 1 << 11,
		InvalidPath = 1 << 12,
		Io = 1 << 13,
		IssueError = 1 << 14,
		IssueWarning = 1 << 15,
		License = 1 << 16,
		LongPath = 1 << 17,
		Overwrite = 1 << 18,
		PathNotFound = 1 << 19,
		PathPending = 1 << 20,
		PathSkipped = 1 << 21,
		Permissions = 1 << 22,
		ProcessNotAvailable = 1 << 23,
		ProcessStopped = 1 << 24,
		ReadWrite = 1 << 25,
		ReadWritePermissions = 1 << 26,
		StorageOutOfSpace = 1 << 27,
		Timeout = 1 << 28
	}
}
