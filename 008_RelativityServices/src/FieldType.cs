namespace Relativity.Services
{
	using System;
	using System.ServiceModel;
	using Relativity.Services;

	/// <summary>
	///     Specifies the field types available for query criteria.
	/// </summary>
	public enum FieldType
	{
		/// <summary>
		///     The field type is unknown.
		/// </summary>
		Empty = -1,

		/// <summary>
		///     The field type is fixed length text.
		/// </summary>
		FixedLengthText = 0,

		/// <summary>
		///     The field type is whole number.
		/// </summary>
		WholeNumber = 1,

		/// <summary>
		///     The field type is Date.
		/// </summary>
		Date = 2,

		/// <summary>
		///     The field type is boolean.
		/// </summary>
		YesNo = 3,

		/// <summary>
		///     The field type is long text.
		/// </summary>
		LongText = 4,

		/// <summary>
		///     The field type is single choice.
		/// </summary>
		SingleChoice = 5,

		/// <summary>
		///     The field type is decimal.
		/// </summary>
		Decimal = 6,

		/// <summary>
		///     The field type is currency.
		/// </summary>
		Currency = 7,

		/// <summary>
		///     The field type is multiple choice.
		/// </summary>
		MultipleChoice = 8,

		/// <summary>
		///     The field type is file.
		/// </summary>
		File = 9,

		/// <summary>
		///     The field type is single object.
		/// </summary>
		SingleObject = 10,

		/// <summary>
		///     The field Type is user.
		/// </summary>
		User = 11,

		/// <summary>
		///     The field type is multiple object.
		/// </summary>
		MultipleObject = 13,

		/// <summary>
		///     The field type is single choice (code).
		/// </summary>
		Code = SingleChoice,

		/// <summary>
		///     The field type is multiple choice (multi code).
		/// </summary>
		MultiCode = MultipleChoice,

		/// <summary>
		///     The field type is single object.
		/// </summary>
		Object = SingleObject,

		/// <summary>
		///     The field type is multiple object.
		/// </summary>
		MultiObject = MultipleObject
	}
}
