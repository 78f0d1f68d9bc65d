/*
 * Calls the platform's manager SOAP service to fetch the RDC configuration as a DataSet, either
 * synchronously or through a Begin/End pair.
 */
namespace Relativity.Transfer.External.RelativityManager
{
	using System;
	using System.Data;
	using System.Web.Services;
	using System.Web.Services.Description;
	using System.Web.Services.Protocols;

	/// <summary>
	/// The SOAP client of the platform's manager web service (RelativityManager.asmx).
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[WebServiceBinding(Name = "RelativityManagerSoap", Namespace = RelativityManager.Namespace)]
	public class RelativityManager : SoapHttpClientProtocol
	{
		/// <summary>
		/// Serves both as the XML namespace of the messages and as the prefix of each SOAP action.
		/// </summary>
		private const string Namespace = "http://www.kCura.com/EDDS/RelativityManager";

		/// <summary>
		/// Invoke returns the response parts as an array, and the first element is the DataSet.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/RetrieveRdcConfiguration", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public DataSet RetrieveRdcConfiguration() => (DataSet)this.Invoke("RetrieveRdcConfiguration", new object[0])[0];

		/// <summary>
		/// The Begin call has no attribute of its own. The base class finds the SOAP settings
		/// through the method name passed to it.
		/// </summary>
		public IAsyncResult BeginRetrieveRdcConfiguration(AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("RetrieveRdcConfiguration", new object[0], callback, asyncState);

		public DataSet EndRetrieveRdcConfiguration(IAsyncResult asyncResult) => (DataSet)this.EndInvoke(asyncResult)[0];
	}
}
