/*
 * Holds client path and file name length limits, both starting at int.MaxValue until a caller sets
 * them.
 */
namespace Relativity.Transfer
{
	public class ClientLimits
	{
		public ClientLimits()
		{
			MaxSupportedPathLength = int.MaxValue;
			TransferFileNameLength = int.MaxValue;
		}

		public int MaxSupportedPathLength { get; set; }

		public int TransferFileNameLength { get; set; }
	}
}
