/*
 * Calls the platform's user manager SOAP service to clear cookies, log in with an email address
 * and password, and generate a distributed authentication token. Each of these is a blocking call.
 */
namespace Relativity.Transfer.External.UserManager
{
	using System.Web.Services;
	using System.Web.Services.Description;
	using System.Web.Services.Protocols;

	/// <summary>
	/// The SOAP client of the platform's user manager web service (UserManager.asmx).
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[WebServiceBinding(Name = "UserManagerSoap", Namespace = UserManager.Namespace)]
	public class UserManager : SoapHttpClientProtocol
	{
		/// <summary>
		/// The namespace also serves as the SOAP action prefix of each method below.
		/// </summary>
		private const string Namespace = "http://www.kCura.com/EDDS/UserManager";

		/// <summary>
		/// A void operation: the response is discarded, and a SOAP fault still surfaces as an
		/// exception.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/ClearCookiesBeforeLogin", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void ClearCookiesBeforeLogin() => this.Invoke("ClearCookiesBeforeLogin", new object[0]);

		/// <summary>
		/// The email address and password go into the request body in that order. The first
		/// response part is cast to the login result.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/Login", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool Login(string emailAddress, string password) => (bool)this.Invoke("Login", new object[] { emailAddress, password })[0];

		/// <summary>
		/// Takes no arguments, and the token comes back as the first response part cast to a
		/// string.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/GenerateDistributedAuthenticationToken", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string GenerateDistributedAuthenticationToken() => (string)this.Invoke("GenerateDistributedAuthenticationToken", new object[0])[0];
	}
}
