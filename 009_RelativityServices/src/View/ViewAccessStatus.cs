namespace Relativity.Services.View
{
	/// <summary>
	/// The actions the user can execute on a view, returned by the view manager.
	/// </summary>
	public class ViewAccessStatus
	{
	}
}
