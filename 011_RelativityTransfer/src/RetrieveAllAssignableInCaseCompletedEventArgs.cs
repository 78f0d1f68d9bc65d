using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Relativity.Transfer
{
	[ExcludeFromCodeCoverage]
	[GeneratedCode("wsdl", "4.6.1055.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class RetrieveAllAssignableInCaseCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal RetrieveAllAssignableInCaseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public DataSet Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return (DataSet)this.results[0];
			}
		}
	}
}
