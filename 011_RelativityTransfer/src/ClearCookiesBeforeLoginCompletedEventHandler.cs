namespace Relativity.Transfer
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void ClearCookiesBeforeLoginCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
