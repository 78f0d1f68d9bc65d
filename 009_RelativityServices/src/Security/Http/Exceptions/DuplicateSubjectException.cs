/*
 * Exception for a login profile save that would reuse a subject for an existing provider. When a
 * subject is given, Message fills it into the template.
 */
using System;
using System.Runtime.Serialization;

namespace Relativity.Services.Security.Http.Exceptions
{
	[Serializable]
	public class DuplicateSubjectException : Exception
	{
		private const string UNSPECIFIED_DUPLICATE_SUBJECT_ERROR = @"Saving this login profile would result in duplicate subject(s) for an existing provider. Please choose a different subject(s).";
		private const string DUPLICATE_SUBJECT_ERROR = @"Saving this login profile would result in duplicate subject(s) ('{0}') for an existing provider. Please choose a different subject.";

		private bool _specified;
		private string _duplicateSubject;

		public DuplicateSubjectException()
			: base( UNSPECIFIED_DUPLICATE_SUBJECT_ERROR )
		{
			_specified				= false;
			_duplicateSubject	= string.Empty;
		}

		public DuplicateSubjectException(string duplicateSubject)
			: base( DUPLICATE_SUBJECT_ERROR )
		{
			_specified				= true;
			_duplicateSubject	= duplicateSubject;
		}

		public DuplicateSubjectException(string duplicateSubject, Exception innerException)
			: base( DUPLICATE_SUBJECT_ERROR, innerException )
		{
			_specified				= true;
			_duplicateSubject	= duplicateSubject;
		}

		public DuplicateSubjectException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_specified = false;
		}

		/// <summary>
		/// The base message holds the unformatted template, so formatting happens on each read, and
		/// a null subject formats as empty. Deserialized instances always return the base message,
		/// because that constructor clears the flag.
		/// </summary>
		public override string Message
		{
			get
			{
				return _specified ? string.Format( DUPLICATE_SUBJECT_ERROR, _duplicateSubject ) : base.Message;
			}
		}
	}
}
