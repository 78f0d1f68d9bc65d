namespace Relativity.Transfer
{
	using System.CodeDom.Compiler;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	public delegate void GetServerTimezoneOffsetCompletedEventHandler(object sender, GetServerTimezoneOffsetCompletedEventArgs e);
}
