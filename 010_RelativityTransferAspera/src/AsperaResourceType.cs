namespace Relativity.Transfer.Aspera
{
	using System;

	/// <summary>
	///     Aspera resource type.
	/// </summary>
	[Flags]
	internal enum AsperaResourceType
	{
		/// <summary>
		///     Ascp client.
		/// </summary>
		Ascp = 1,

		/// <summary>
		///     Ascp4 client.
		/// </summary>
		Ascp4 = 1 << 1,

		/// <summary>
		///     Ascp and Ascp4 clients.
		/// </summary>
		Universal = Ascp | Ascp4 
	}
}
