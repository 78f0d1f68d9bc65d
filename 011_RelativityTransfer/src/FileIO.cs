/*
 * Calls the platform's file i/o SOAP service. It sends byte arrays through BeginFill and FileFill,
 * removes fills and temporary files, fetches space reports, and gets and validates the BCP share
 * path. Each operation comes as a blocking form plus a Begin/End pair. The blocking form carries
 * the SOAP attributes, and the Begin form reaches the same operation by name. Every call goes
 * through the base class's Invoke or BeginInvoke with an object array, which must list the
 * arguments in the operation's parameter order.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Web.Services;
	using System.Web.Services.Description;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;

	/// <summary>
	/// The SOAP client of the platform's file i/o web service (FileIO.asmx).
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[WebServiceBinding(Name = "FileIOSoap", Namespace = FileIO.Namespace)]
	public class FileIO : SoapHttpClientProtocol
	{
		/// <summary>
		/// The namespace is also the prefix of every SOAP action below.
		/// </summary>
		private const string Namespace = "http://www.kCura.com/EDDS/FileManager";

		/// <summary>
		/// The bytes travel as base64 text. BeginFill takes them second, before the directory and
		/// file name.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/BeginFill", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public IoResponse BeginFill(int caseContextArtifactID, [XmlElement(DataType = "base64Binary")] byte[] b, string documentDirectory, string fileName) =>
			(IoResponse)this.Invoke("BeginFill", new object[] { caseContextArtifactID, b, documentDirectory, fileName })[0];

		/// <summary>
		/// The name gains a Begin prefix on an operation already called BeginFill. This method is
		/// the asynchronous start of that operation, and EndBeginFill returns its response.
		/// </summary>
		public IAsyncResult BeginBeginFill(int caseContextArtifactID, byte[] b, string documentDirectory, string fileName, AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("BeginFill", new object[] { caseContextArtifactID, b, documentDirectory, fileName }, callback, asyncState);

		public IoResponse EndBeginFill(IAsyncResult asyncResult) => (IoResponse)this.EndInvoke(asyncResult)[0];

		/// <summary>
		/// FileFill takes the same values as BeginFill in a different order, with the bytes last,
		/// so its argument array follows that order.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/FileFill", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public IoResponse FileFill(int caseContextArtifactID, string documentDirectory, string fileName, [XmlElement(DataType = "base64Binary")] byte[] b) =>
			(IoResponse)this.Invoke("FileFill", new object[] { caseContextArtifactID, documentDirectory, fileName, b })[0];

		/// <summary>
		/// The Begin form mirrors FileFill's parameter order, so callers pass the bytes last here
		/// too.
		/// </summary>
		public IAsyncResult BeginFileFill(int caseContextArtifactID, string documentDirectory, string fileName, byte[] b, AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("FileFill", new object[] { caseContextArtifactID, documentDirectory, fileName, b }, callback, asyncState);

		public IoResponse EndFileFill(IAsyncResult asyncResult) => (IoResponse)this.EndInvoke(asyncResult)[0];

		/// <summary>
		/// A void operation: the response is discarded, and a SOAP fault still surfaces as an
		/// exception.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/RemoveFill", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void RemoveFill(int caseContextArtifactID, string documentDirectory, string fileName) =>
			this.Invoke("RemoveFill", new object[] { caseContextArtifactID, documentDirectory, fileName });

		public IAsyncResult BeginRemoveFill(int caseContextArtifactID, string documentDirectory, string fileName, AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("RemoveFill", new object[] { caseContextArtifactID, documentDirectory, fileName }, callback, asyncState);

		/// <summary>
		/// EndInvoke is called only to finish the call and raise any fault it ended with.
		/// </summary>
		public void EndRemoveFill(IAsyncResult asyncResult) => this.EndInvoke(asyncResult);

		[SoapDocumentMethod(Namespace + "/RemoveTempFile", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void RemoveTempFile(int caseContextArtifactID, string fileName) =>
			this.Invoke("RemoveTempFile", new object[] { caseContextArtifactID, fileName });

		public IAsyncResult BeginRemoveTempFile(int caseContextArtifactID, string fileName, AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("RemoveTempFile", new object[] { caseContextArtifactID, fileName }, callback, asyncState);

		public void EndRemoveTempFile(IAsyncResult asyncResult) => this.EndInvoke(asyncResult);

		/// <summary>
		/// The attributes shape the jagged result: the outer items are named ArrayOfString, and
		/// each inner array is read at nesting level 1.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/GetDefaultRepositorySpaceReport", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlArrayItem("ArrayOfString")]
		[return: XmlArrayItem(NestingLevel = 1)]
		public string[][] GetDefaultRepositorySpaceReport(int caseContextArtifactID) =>
			(string[][])this.Invoke("GetDefaultRepositorySpaceReport", new object[] { caseContextArtifactID })[0];

		public IAsyncResult BeginGetDefaultRepositorySpaceReport(int caseContextArtifactID, AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("GetDefaultRepositorySpaceReport", new object[] { caseContextArtifactID }, callback, asyncState);

		/// <summary>
		/// The first response part is cast back to the jagged array.
		/// </summary>
		public string[][] EndGetDefaultRepositorySpaceReport(IAsyncResult asyncResult) => (string[][])this.EndInvoke(asyncResult)[0];

		/// <summary>
		/// The BCP calls take an application id rather than a case context artifact id.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/GetBcpSharePath", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string GetBcpSharePath(int appID) => (string)this.Invoke("GetBcpSharePath", new object[] { appID })[0];

		public IAsyncResult BeginGetBcpSharePath(int appID, AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("GetBcpSharePath", new object[] { appID }, callback, asyncState);

		public string EndGetBcpSharePath(IAsyncResult asyncResult) => (string)this.EndInvoke(asyncResult)[0];

		[SoapDocumentMethod(Namespace + "/GetBcpShareSpaceReport", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlArrayItem("ArrayOfString")]
		[return: XmlArrayItem(NestingLevel = 1)]
		public string[][] GetBcpShareSpaceReport(int appID) => (string[][])this.Invoke("GetBcpShareSpaceReport", new object[] { appID })[0];

		public IAsyncResult BeginGetBcpShareSpaceReport(int appID, AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("GetBcpShareSpaceReport", new object[] { appID }, callback, asyncState);

		public string[][] EndGetBcpShareSpaceReport(IAsyncResult asyncResult) => (string[][])this.EndInvoke(asyncResult)[0];

		/// <summary>
		/// The validation result is the first response part, cast to bool.
		/// </summary>
		[SoapDocumentMethod(Namespace + "/ValidateBcpShare", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool ValidateBcpShare(int appID) => (bool)this.Invoke("ValidateBcpShare", new object[] { appID })[0];

		public IAsyncResult BeginValidateBcpShare(int appID, AsyncCallback callback, object asyncState) =>
			this.BeginInvoke("ValidateBcpShare", new object[] { appID }, callback, asyncState);

		/// <summary>
		/// Like every End method, this must receive the IAsyncResult returned by the matching Begin
		/// call.
		/// </summary>
		public bool EndValidateBcpShare(IAsyncResult asyncResult) => (bool)this.EndInvoke(asyncResult)[0];
	}
}
