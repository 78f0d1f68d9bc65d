/*
 * Exception for refused access; the parameterless form uses the message "Access Denied".
 */
using System;

namespace Relativity.CustomPages.Exceptions
{
	class AccessDeniedException : Exception
    {
		public AccessDeniedException()
			: base("Access Denied")
		{ }

		public AccessDeniedException(string message)
			: base(message)
		{ }
    }
}
