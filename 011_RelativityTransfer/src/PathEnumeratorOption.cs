namespace Relativity.Transfer
{
	/// <summary>
	/// Whether a search enumerates the top directory only or all sub-directories.
	/// </summary>
	public enum PathEnumeratorOption
	{
		TopDirectoryOnly,
		AllDirectories
	}
}
