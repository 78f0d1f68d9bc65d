namespace Relativity.Transfer
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class GenerateAuthenticationTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal GenerateAuthenticationTokenCompletedEventArgs(
				object[] results,
				System.Exception exception,
				bool cancelled,
				object userState) :
				base(exception, cancelled, userState)
		{
			this.results = results;
		}
	}
}
