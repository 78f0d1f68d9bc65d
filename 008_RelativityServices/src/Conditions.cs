using Relativity.Services.DataContracts.DTOs.Support;
using Relativity.Services.Field;
using Relativity.Services.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Relativity.Services
{
	#region Condition

	/// <summary>
	/// Base of all query conditions. Field conditions and composites derive from it, so composites
	/// can nest any mix of them.
	/// </summary>
	public class Condition
	{
		/// <summary>
		/// Returns a new NotCondition that wraps this instance; this instance itself is not
		/// changed.
		/// </summary>
		public NotCondition Negate()
		{
			return new NotCondition(this);
		}
	}

	#endregion

	#region CompositeCondition

	/// <summary>
	/// A binary node that joins two conditions with one operator. Combine treats a node with
	/// HasPrecedence as a closed group and does not reach into it.
	/// </summary>
	public class CompositeCondition : Condition
	{
		private Condition _c1 = null;
		private Condition _c2 = null;
		private bool _hasPrecedence = false;
		private CompositeConditionEnum _operator;

		/// <summary>
		/// HasPrecedence starts false, so Combine can later regroup a node built here.
		/// </summary>
		public CompositeCondition(Condition c1, CompositeConditionEnum op, Condition c2)
		{
			this.Condition1 = c1;
			this.Condition2 = c2;
			this.Operator = op;
		}

		/// <summary>
		/// Joins left to the leftmost operand of right, so chained calls group from the left. For
		/// example, Combine(A, And, B Or C) with no precedence on the right gives (A And B) Or C.
		/// If right is not a composite, or has precedence, the result is A op right. Right is
		/// changed in place and returned, so the caller must not keep using it as a separate tree.
		/// </summary>
		public static CompositeCondition Combine(Condition left, CompositeConditionEnum op, Condition right)
		{
			CompositeCondition rightAsComposite = right as CompositeCondition;
			if (rightAsComposite == null || rightAsComposite.HasPrecedence)
			{
				return new CompositeCondition(left, op, right);
			}
			else
			{
				// Descends through nested composites on the left side until it meets a plain
				// condition or a group with precedence. Each level keeps its own operator.
				Condition c1 = rightAsComposite.Condition1;
				rightAsComposite.Condition1 = null;
				CompositeCondition subComposite = Combine(left, op, c1);
				// The new subtree replaces the old first operand, so right keeps its operator and
				// its second operand.
				rightAsComposite.Condition1 = subComposite;
				return rightAsComposite;
			}
		}

		/// <summary>
		/// Leaves both operands null and Operator at the enum's default value.
		/// </summary>
		public CompositeCondition()
		{ }

		public Condition Condition1
		{
			get
			{
				return _c1;
			}
			set
			{
				_c1 = value;
			}
		}

		public Condition Condition2
		{
			get
			{
				return _c2;
			}
			set
			{
				_c2 = value;
			}
		}

		public CompositeConditionEnum Operator
		{
			get
			{
				return _operator;
			}
			set
			{
				_operator = value;
			}
		}

		/// <summary>
		/// When true, Combine keeps this node whole instead of pushing the left operand into it, as
		/// if it were in parentheses.
		/// </summary>
		public bool HasPrecedence
		{
			get
			{
				return _hasPrecedence;
			}
			set
			{
				_hasPrecedence = value;
			}
		}
	}

	#endregion

	#region FieldCondition

	/// <summary>
	/// Names its field in one of three ways: by name in Field, by ArtifactID, or by Guid. Each
	/// derived constructor that takes an identifier sets exactly one and leaves the other two null.
	/// </summary>
	public class FieldCondition : Condition
	{
		public FieldCondition()
		{ }

		public virtual string Field
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a condition that names its field another way leaves these null.
		/// </summary>
		public virtual Guid? Guid
		{
			get;
			set;
		}

		public virtual int? ArtifactID
		{
			get;
			set;
		}
		
		/// <summary>
		/// Internal, so it is not part of the public contract; none of the constructors shown sets
		/// it.
		/// </summary>
		internal string Identifier
		{
			get;
			set;
		}
	}

	#endregion

	#region BooleanCondition

	/// <summary>
	/// Represents a condition on a single boolean field.
	/// </summary>
	public class BooleanCondition : FieldCondition
	{
		/// <summary>
		/// Initializes a new instance of the BooleanCondition class using the field name,
		/// an operator, and a boolean value.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A value to compare against the field's value.
		/// </param>
		public BooleanCondition(string field, BooleanConditionEnum op, bool value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}

		/// <summary>
		/// Names the field by artifact ID and leaves Field null; the Guid overload below does the
		/// same with Guid.
		/// </summary>
		public BooleanCondition(int artifactID, BooleanConditionEnum op, bool value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public BooleanCondition(Guid guid, BooleanConditionEnum op, bool value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}


		/// <summary>
		/// Initializes a new instance of the BooleanCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		public BooleanCondition(string field, BooleanConditionEnum op)
		{
			// Value is not set here and keeps its default of false.
			this.Field = field;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the BooleanCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="artifactID">
		///  The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		public BooleanCondition(int artifactID, BooleanConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the BooleanCondition class using the guid, and an operator.
		/// </summary>
		/// <param name="guid">
		///  The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		public BooleanCondition(Guid guid, BooleanConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the BooleanCondition class.
		/// </summary>
		public BooleanCondition()
		{
		}

		/// <summary>
		/// This value will be used to compare against the field's value when 
		/// querying for artifacts.
		/// </summary>
		public bool Value { get; set; }

		/// <summary>
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </summary>
		public BooleanConditionEnum Operator
		{
			get;
			set;
		}
	}

	#endregion

	#region TextCondition

	/// <summary>
	/// Represents a condition on a single text field. 
	/// </summary>
	public class TextCondition : FieldCondition
	{
		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field name,
		/// an operator, and the value of the field to compare against.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		/// <param name="value">
		/// The value of the field to compare against.
		/// </param>
		public TextCondition(string field, TextConditionEnum op, string value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}


		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field name,
		/// an operator, and the text value to compare against.
		/// </summary>
		/// <param name="artifactID">
		/// The ID of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		/// <param name="value">
		/// The value of the field to compare against.
		/// </param>
		public TextCondition(int artifactID, TextConditionEnum op, string value)
		{
			this.ArtifactID = artifactID;
			this.Operator =	op;
			this.Value = value;
		}

		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field name,
		/// an operator, and the text value to compare against.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		/// <param name="value">
		/// The value of the field to compare against.
		/// </param>
		public TextCondition(Guid guid, TextConditionEnum op, string value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}


		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field name,
		/// an operator, and the value of the field to compare against.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		/// <param name="value">
		/// The value of the field to compare against.
		/// </param>
		public TextCondition(string field, TextConditionEnum op, string[] value)
		{
			this.Field = field;
			this.Operator = op;
			// Joins the values with commas and no spaces: {"a", "b"} becomes "a,b". An empty array
			// gives an empty string, and a null array throws ArgumentNullException.
			this.Value = string.Join(",", value);
		}


		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field name,
		/// an operator, and the text value to compare against.
		/// </summary>
		/// <param name="artifactId">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		/// <param name="value">
		/// The value of the field to compare against.
		/// </param>
		public TextCondition(int artifactId, TextConditionEnum op, string[] value)
		{
			this.ArtifactID = artifactId;
			this.Operator = op;
			// Joins the values with commas, as in the field-name overload.
			this.Value = string.Join(",", value);
		}


		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field name,
		/// an operator, and the text value to compare against.
		/// </summary>
		/// <param name="guid">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		/// <param name="value">
		/// The value of the field to compare against.
		/// </param>
		public TextCondition(Guid guid, TextConditionEnum op, string[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			// Joins the values with commas, as in the field-name overload.
			this.Value = string.Join(",", value);
		}

		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field name, and an operator.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		public TextCondition(string field, TextConditionEnum op)
		{
			// Value stays null when no value is given.
			this.Field = field;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field artifact ID, and an operator.
		/// </summary>
		/// <param name="artifactID">
		/// The Artifact ID of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		public TextCondition(int artifactID, TextConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the TextCondition class using the field guid, and an operator.
		/// </summary>
		/// <param name="guid">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </param>
		public TextCondition(Guid guid, TextConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the TextCondition class.
		/// </summary>
		public TextCondition()
		{
		}

		/// <summary>
		/// These fields are protected, so derived classes can read and set them directly; Value is
		/// also virtual.
		/// </summary>
		protected string _value;
		protected TextConditionEnum _operator;

		/// <summary>
		/// This value will be used to compare against the field's value when 
		/// querying for artifacts.
		/// </summary>
		public virtual string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </summary>
		public TextConditionEnum Operator
		{
			get
			{
				return _operator;
			}
			set
			{
				_operator = value;
			}
		}
	}

	#endregion

	#region MonthOfCondition

	/// <summary>
	/// Compares a field against a single Month value. Unlike the other typed conditions, it has no
	/// operator-only constructor.
	/// </summary>
	public class MonthOfCondition : FieldCondition
	{
		public MonthOfCondition(string field, MonthOfConditionEnum op, Month value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}

		public MonthOfCondition(int artifactID, MonthOfConditionEnum op, Month value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public MonthOfCondition(Guid guid, MonthOfConditionEnum op, Month value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public MonthOfCondition()
		{ }

		[DataMemberAttribute(IsRequired = true)]
		public Month Value { get; set; }

		[DataMemberAttribute(IsRequired = true)]
		public MonthOfConditionEnum Operator { get; set; }
	}

	#endregion

	#region NumericCondition

	/// <summary>
	/// Represents a condition on a single whole number field. 
	/// </summary>
	public class WholeNumberCondition : FieldCondition
	{
		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field name,
		/// an operator, and a list of integer values.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of integer values to compare against.
		/// </param>
		public WholeNumberCondition(string field, NumericConditionEnum op, List<int> value)
		{
			this.Field = field;
			// The list is stored as given, not copied, so later changes to the caller's list show
			// up in this condition.
			this.Value = value;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field name,
		/// an operator, and a list of integer values.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact ID of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of integer values to compare against.
		/// </param>
		public WholeNumberCondition(int artifactID, NumericConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field guid,
		/// an operator, and a list of integer values.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of integer values to compare against.
		/// </param>
		public WholeNumberCondition(Guid guid, NumericConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field name,
		/// an operator, and a list of integer values.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of integer values to compare against.
		/// </param>
		public WholeNumberCondition(string field, NumericConditionEnum op, int[] value)
		{
			this.Field = field;
			// ToList copies the array, so later changes to it do not reach this condition. A null
			// array throws ArgumentNullException.
			this.Value = value.ToList();
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field name,
		/// an operator, and a list of integer values.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of integer values to compare against.
		/// </param>
		public WholeNumberCondition(int artifactID, NumericConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList();
		}
		
		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field guid,
		/// an operator, and a list of integer values.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of integer values to compare against.
		/// </param>
		public WholeNumberCondition(Guid guid, NumericConditionEnum op, int[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList();
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field name,
		/// an operator, and an integer value.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// An integer value to compare against the field's value.
		/// </param>
		public WholeNumberCondition(string field, NumericConditionEnum op, int value)
		{
			this.Field = field;
			// A single value becomes a one-element list, so Value is always a list here; for
			// example, 5 gives [5].
			this.Value = new List<int>(new[] { value });
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field name,
		/// an operator, and an integer value.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// An integer value to compare against the field's value.
		/// </param>
		public WholeNumberCondition(int artifactID, NumericConditionEnum op, int value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = new List<int>(new[] { value });
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field guid,
		/// an operator, and an integer value.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// An integer value to compare against the field's value.
		/// </param>
		public WholeNumberCondition(Guid guid, NumericConditionEnum op, int value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = new List<int>(new[] { value });
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		public WholeNumberCondition(string field, NumericConditionEnum op)
		{
			// Value stays null when no value is given.
			this.Field = field;
			this.Operator = op;
		}


		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="artifactID">
		/// The named ID of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		public WholeNumberCondition(int artifactID, NumericConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}
		
		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class using the field guid,
		/// and an operator.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		public WholeNumberCondition(Guid guid, NumericConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the WholeNumberCondition class.
		/// </summary>
		public WholeNumberCondition()
		{
		}

		/// <summary>
		/// Null until a value constructor or the setter assigns a list.
		/// </summary>
		private List<int> _value;
		private NumericConditionEnum _operator;

		/// <summary>
		/// Gets or sets an integer value to compare against the field's value.
		/// </summary>
		public List<int> Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </summary>
		public NumericConditionEnum Operator
		{
			get
			{
				return _operator;
			}
			set
			{
				_operator = value;
			}
		}
	}

	#endregion

	#region NumericCondition

	/// <summary>
	/// Represents a condition on a single floating-point field. 
	/// </summary>
	public class DecimalCondition : FieldCondition
	{
		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// an operator, and a list of floating-point values.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// A list of floating-point values to compare against.
		/// </param>
		public DecimalCondition(string field, NumericConditionEnum op, decimal[] value)
		{
			this.Field = field;
			// The array is stored as given, not copied; the List overloads below copy it with
			// ToArray.
			this.Value = value;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// an operator, and a list of floating-point values.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// A list of floating-point values to compare against.
		/// </param>
		public DecimalCondition(int artifactID, NumericConditionEnum op, decimal[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// an operator, and a list of floating-point values.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// A list of floating-point values to compare against.
		/// </param>
		public DecimalCondition(Guid guid, NumericConditionEnum op, decimal[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// an operator, and a list of floating-point values.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of floating-point values to compare against.
		/// </param>
		public DecimalCondition(string field, NumericConditionEnum op, List<decimal> value)
		{
			this.Field = field;
			// ToArray copies the list. Because it is called on the list itself, a null list throws
			// NullReferenceException.
			this.Value = value.ToArray();
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// an operator, and a list of floating-point values.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of floating-point values to compare against.
		/// </param>
		public DecimalCondition(int artifactID, NumericConditionEnum op, List<decimal> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToArray();
		}
		
		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// an operator, and a list of floating-point values.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		/// <param name="value">
		/// A list of floating-point values to compare against.
		/// </param>
		public DecimalCondition(Guid guid, NumericConditionEnum op, List<decimal> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToArray();
		}

		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		public DecimalCondition(string field, NumericConditionEnum op)
		{
			// Value stays null when no value is given.
			this.Field = field;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		public DecimalCondition(int artifactID, NumericConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the DecimalCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this condition's value.
		/// </param>
		public DecimalCondition(Guid guid, NumericConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the DecimalCondition class.
		/// </summary>
		public DecimalCondition()
		{
		}

		/// <summary>
		/// Values are held as an array, unlike the list in WholeNumberCondition, so List arguments
		/// are converted.
		/// </summary>
		private decimal[] _value;
		private NumericConditionEnum _operator;

		/// <summary>
		/// A list of floating-point values to compare against.
		/// </summary>
		public decimal[] Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </summary>
		public NumericConditionEnum Operator
		{
			get
			{
				return _operator;
			}
			set
			{
				_operator = value;
			}
		}
	}

	#endregion

	#region DateTimeCondition

	/// <summary>
	/// Represents a condition on a date field. 
	/// </summary>
	public class DateTimeCondition : FieldCondition
	{
		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// an operator, and a list of dates for comparison.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// The list of dates that will be compared against the field's value.
		/// </param>
		public DateTimeCondition(string field, DateTimeConditionEnum op, DateTime[] value)
		{
			this.Field = field;
			// The array is stored as given, not copied, so later changes by the caller show up in
			// this condition.
			this.Value = value;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// an operator, and a list of dates for comparison.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// The list of dates that will be compared against the field's value.
		/// </param>
		public DateTimeCondition(int artifactID, DateTimeConditionEnum op, DateTime[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// an operator, and a list of dates for comparison.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// The list of dates that will be compared against the field's value.
		/// </param>
		public DateTimeCondition(Guid guid, DateTimeConditionEnum op, DateTime[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}
		
		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// an operator, and a single date to use in the comparison.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// The date that will be compared against the field's value.
		/// </param>
		public DateTimeCondition(string field, DateTimeConditionEnum op, DateTime value)
		{
			this.Field = field;
			this.Operator = op;
			// A single date becomes a one-element array.
			this.Value = new[] { value };
		}


		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// an operator, and a single date to use in the comparison.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// The date that will be compared against the field's value.
		/// </param>
		public DateTimeCondition(int artifactID, DateTimeConditionEnum op, DateTime value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = new[] { value };
		}

		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// an operator, and a single date to use in the comparison.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		/// <param name="value">
		/// The date that will be compared against the field's value.
		/// </param>
		public DateTimeCondition(Guid guid, DateTimeConditionEnum op, DateTime value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = new[] { value };
		}

		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="field">
		/// The name of the field as it appears in Relativity.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		public DateTimeCondition(string field, DateTimeConditionEnum op)
		{
			// Value stays null when no date is given.
			this.Field = field;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="artifactID">
		/// The artifact id of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		public DateTimeCondition(int artifactID, DateTimeConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}
		
		/// <summary>
		/// Initializes a new instance of the DateCondition class using the field name,
		/// and an operator.
		/// </summary>
		/// <param name="guid">
		/// The guid of the field.
		/// </param>
		/// <param name="op">
		/// An enumerated value describing how to compare the field's value to this
		/// condition's value.
		/// </param>
		public DateTimeCondition(Guid guid, DateTimeConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		/// <summary>
		/// Initializes a new instance of the DateCondition class.
		/// </summary>
		public DateTimeCondition()
		{
		}

		/// <summary>
		/// A list of dates to compare against the field's value using this condition's
		/// operator property.
		/// </summary>
		public DateTime[] Value { get; set; }

		/// <summary>
		/// An enumerated value indicating how to compare the field's value
		/// to this condition's value.
		/// </summary>
		public DateTimeConditionEnum Operator { get; set; }
	}

	#endregion
}
