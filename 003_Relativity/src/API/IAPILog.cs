namespace Relativity.API
{
	/// <summary>
	/// Logger handed out by ILogFactory.
	/// </summary>
	public interface IAPILog
	{
	}
}
