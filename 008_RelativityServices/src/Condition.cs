/*
 * Defines the condition objects a search query is built from, plus a sort descriptor. Most classes
 * pair a field reference with a typed operator and, for many, a value. The field reference is a
 * name, artifact ID or GUID, stored through members inherited from FieldCondition. Each class
 * offers constructor families for each kind of identifier and each value shape, and converts
 * arrays to lists before storing them. The single- and multi-choice classes expose Value as object
 * and keep one private backing field per element type. Their getters pick which field to return in
 * a fixed order. NotCondition wraps another condition, and ViewCondition refers to a view by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services
{
	/// <summary>
	/// The Value setter checks its input. Null clears every backing field, an empty list throws
	/// ArgumentException, and a list type it does not handle also throws.
	/// </summary>
	public class SingleChoiceCondition : FieldCondition
	{
		/// <summary>
		/// Defines a Single Choice condition for a Search Query.
		/// </summary>
		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, List<int> value)
		{
			this.Field = field;
			// Assigning through the Value property rather than a field means an empty list throws
			// here, and a null list leaves the condition holding no value.
			this.Value = value;
			this.Operator = op;
		}

		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, int[] value)
		{
			this.Field = field;
			// ToList on a null array throws ArgumentNullException before the setter runs, so the
			// array overloads cannot be used to pass a null value.
			this.Value = value.ToList();
			this.Operator = op;
		}

		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, int[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, List<Guid> value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}

		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, List<Guid> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, List<Guid> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, Guid[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, Guid[] value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, Guid[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, List<string> value)
		{
			this.Guid = guid;
			this.Operator = op;
			// The list becomes an array here, and the setter copies it again with ToArray, so the
			// caller's list is never stored.
			this.Value = value.ToArray();
		}

		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, List<string> value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value.ToArray();
		}

		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, List<string> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToArray();
		}

		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op, string[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			// A string[] reaches the IList<string> branch of the setter because arrays implement
			// IList<T>.
			this.Value = value;
		}

		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op, string[] value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}

		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op, string[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		/// <summary>
		/// Operator-only constructors never touch Value, so _isNull keeps its initial true and the
		/// getter returns null.
		/// </summary>
		public SingleChoiceCondition(string field, SingleChoiceConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public SingleChoiceCondition(int artifactID, SingleChoiceConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public SingleChoiceCondition(Guid guid, SingleChoiceConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		/// <summary>
		/// Identifier-only constructors leave Operator at the enum's default value, which is zero.
		/// </summary>
		public SingleChoiceCondition(string field)
		{
			this.Field = field;
		}

		public SingleChoiceCondition(int artifactID)
		{
			this.ArtifactID = artifactID;
		}

		public SingleChoiceCondition(Guid guid)
		{
			this.Guid = guid;
		}

		public SingleChoiceCondition()
		{
		}

		/// <summary>
		/// The getter checks ints first, then GUIDs, then strings. Setting one list type does not
		/// clear the others, so after assigning [1, 2] and then a GUID list, the getter still
		/// returns [1, 2].
		/// </summary>
		public object Value
		{
			get
			{
				// Only a null assignment, or never assigning at all, leaves this flag set. Every
				// non-null assignment that is accepted clears it.
				if (this._isNull)
				{
					return null;
				}
				// The setter rejects empty lists, but it stores the caller's list by reference. If
				// the caller later empties that list, this check fails and the getter falls
				// through to the next type.
				if (this._iValue != null && this._iValue.Any())
				{
					return this._iValue;
				}
				else if (this._gValue != null && this._gValue.Any())
				{
					return this._gValue;
				}
				else if (this._sValue != null && this._sValue.Any())
				{
					return this._sValue;
				}
				else
				{
					// Reached when no backing field holds items, for example when a stored list
					// was emptied after it was assigned.
					return null;
				}
			}
			set
			{
				// A null assignment resets all three backing fields, so a later non-null
				// assignment starts from a clean state.
				if (value == null)
				{
					this._isNull = true;
					this._iValue = null;
					this._gValue = null;
					this._sValue = null;
				}
				else if (value is List<int>)
				{
					List<int> intValue = (List<int>) value;
					if (!intValue.Any())
					{
						throw new ArgumentException("Value cannot be an empty list");
					}
					// The list is kept by reference rather than copied, so later changes the
					// caller makes to it show up through Value.
					this._iValue = intValue;
					this._isNull = false;
				}
				else if (value is List<Guid>)
				{
					List<Guid> guidValue = (List<Guid>) value;
					if (!guidValue.Any())
					{
						throw new ArgumentException("Value cannot be an empty list");
					}
					this._gValue = guidValue;
					this._isNull = false;
				}
				else if (value is IList<string>)
				{
					IList<string> stringValue = (IList<string>) value;
					if (!stringValue.Any())
					{
						throw new ArgumentException("Value cannot be an empty list");
					}
					this._sValue = stringValue.ToArray();
					this._isNull = false;
				}
				else
				{
					// For example, assigning an int[] directly throws here, because an int[] is
					// not a List<int>. The constructors avoid this by calling ToList first.
					throw new ArgumentException("Value is not a supported type");
				}
			}
		}

		private List<int> _iValue = null;
		private List<Guid> _gValue = null;
		private string[] _sValue = null;
		/// <summary>
		/// Starts true so a freshly built instance reports a null Value.
		/// </summary>
		private bool _isNull = true;

		public SingleChoiceConditionEnum Operator { get; set; }
	}

	/// <summary>
	/// Unlike SingleChoiceCondition, this Value setter does not check for null or empty input.
	/// Anything that is not a List&lt;int&gt; or List&lt;Guid&gt; is cast to string[].
	/// </summary>
	public class MultiChoiceCondition : FieldCondition
	{
		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op, List<int> value)
		{
			this.Field = field;
			// An empty list is accepted and stored, but the getter skips it because of its Any()
			// check.
			this.Value = value;
			this.Operator = op;
		}

		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op, int[] value)
		{
			this.Field = field;
			// Convert to List since Condition.Value is Object type
			this.Value = value.ToList();
			this.Operator = op;
		}

		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op, int[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op, List<Guid> value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}

		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op, List<Guid> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op, List<Guid> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op, Guid[] value)
		{
			this.Field = field;
			this.Value = value.ToList();
			this.Operator = op;
		}

		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op, Guid[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op, Guid[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList();
		}

		/// <summary>
		/// No value is assigned, so the getter returns the string field, which is still null.
		/// </summary>
		public MultiChoiceCondition(string field, MultiChoiceConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public MultiChoiceCondition(int artifactID, MultiChoiceConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public MultiChoiceCondition(Guid guid, MultiChoiceConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public MultiChoiceCondition()
		{
		}

		public MultiChoiceConditionEnum Operator { get; set; }

		/// <summary>
		/// The order is ints, then GUIDs, then strings. The string array is returned last even when
		/// it is null, so with nothing set the result is null.
		/// </summary>
		public object Value
		{
			get
			{
				if (this._iValue != null && this._iValue.Any())
				{
					return this._iValue;
				}

				if (this._gValue != null && this._gValue.Any())
				{
					return this._gValue;
				}

				return this._sValue;
			}

			set
			{
				// A null assignment matches neither list test and is cast to string[], which only
				// sets _sValue to null. Lists stored earlier stay in place, and a List<string>
				// throws InvalidCastException in the final branch.
				if (value is List<int>)
				{
					this._iValue = (List<int>) value;
				}
				else if (value is List<Guid>)
				{
					this._gValue = (List<Guid>) value;
				}
				else
				{
					// typed string[] value
					this._sValue = (string[]) value;
				}
			}
		}

		private List<int> _iValue = null;

		private List<Guid> _gValue = null;

		private string[] _sValue = null;
	}

	/// <summary>
	/// Holds a single string value with no checks on it. Which operators need a value is left to
	/// the caller.
	/// </summary>
	public class UserCondition : FieldCondition
	{
		public UserCondition(string field, UserConditionEnum op, string value)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = value;
		}

		public UserCondition(int artifactID, UserConditionEnum op, string value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public UserCondition(Guid guid, UserConditionEnum op, string value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public UserCondition(string field, UserConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public UserCondition(int artifactID, UserConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public UserCondition(Guid guid, UserConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public UserCondition()
		{
		}

		public UserConditionEnum Operator { get; set; }

		public string Value { get; set; }
	}

	/// <summary>
	/// No constructor takes a value, so Value can only be given through the property setter.
	/// </summary>
	public class FileCondition : FieldCondition
	{
		public FileCondition(string field, FileConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public FileCondition(int artifactID, FileConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public FileCondition(Guid guid, FileConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public FileCondition()
		{
		}

		public FileConditionEnum Operator { get; set; }

		public string Value { get; set; }
	}

	/// <summary>
	/// Value is a plain List&lt;int&gt; with no checks. An empty or null list is stored as given,
	/// and the caller's list is kept by reference.
	/// </summary>
	public class ObjectCondition : FieldCondition
	{
		public ObjectCondition(string field, ObjectConditionEnum op, List<int> value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}

		public ObjectCondition(int artifactID, ObjectConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public ObjectCondition(Guid guid, ObjectConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public ObjectCondition(string field, ObjectConditionEnum op, int[] value)
		{
			this.Field = field;
			this.Value = value.ToList();
			this.Operator = op;
		}

		public ObjectCondition(int artifactID, ObjectConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public ObjectCondition(Guid guid, ObjectConditionEnum op, int[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public ObjectCondition(string field, ObjectConditionEnum op, int value)
		{
			this.Field = field;
			// A single ID is wrapped in a one-element list, so 42 becomes [42]. This keeps Value a
			// List<int> for every constructor.
			this.Value = new List<int> { value };
			this.Operator = op;
		}

		public ObjectCondition(int artifactID, ObjectConditionEnum op, int value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = new List<int> { value };
		}

		public ObjectCondition(Guid guid, ObjectConditionEnum op, int value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = new List<int> { value };
		}
		public ObjectCondition(string field, ObjectConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public ObjectCondition(int artifactID, ObjectConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public ObjectCondition(Guid guid, ObjectConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}		

		public ObjectCondition()
		{
		}

		public ObjectConditionEnum Operator { get; set; }

		public List<int> Value { get; set; }
	}

	/// <summary>
	/// Takes the same list and array shapes as ObjectCondition, but has no constructor for a single
	/// int.
	/// </summary>
	public class ObjectsCondition : FieldCondition
	{
		public ObjectsCondition(string field, ObjectsConditionEnum op, List<int> value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}

		public ObjectsCondition(int artifactID, ObjectsConditionEnum op, List<int> value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public ObjectsCondition(Guid guid, ObjectsConditionEnum op, List<int> value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public ObjectsCondition(string field, ObjectsConditionEnum op, int[] value)
		{
			this.Field = field;
			this.Value = value.ToList();
			this.Operator = op;
		}

		public ObjectsCondition(int artifactID, ObjectsConditionEnum op, int[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public ObjectsCondition(Guid guid, ObjectsConditionEnum op, int[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value.ToList();
		}

		public ObjectsCondition(string field, ObjectsConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public ObjectsCondition(int artifactID, ObjectsConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public ObjectsCondition(Guid guid, ObjectsConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}
		

		public ObjectsCondition()
		{
		}

		public ObjectsConditionEnum Operator { get; set; }

		public List<int> Value { get; set; }
	}

	public class MultiLineStringCondition : FieldCondition
	{
		public MultiLineStringCondition(string field, TextConditionEnum op, List<string> stringList)
		{
			this.Field = field;
			this.Operator = op;
			this.Value = stringList;
		}

		public MultiLineStringCondition(int artifactID, TextConditionEnum op, List<string> stringList)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = stringList;
		}

		public MultiLineStringCondition(Guid guid, TextConditionEnum op, List<string> stringList)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = stringList;
		}

		/// <summary>
		/// The array overloads chain to the list constructors through ToList, so a null array
		/// throws ArgumentNullException before the chained constructor runs.
		/// </summary>
		public MultiLineStringCondition(string field, TextConditionEnum op, string[] stringList) : this(field, op, stringList.ToList())
		{
		}

		public MultiLineStringCondition(int artifactID, TextConditionEnum op, string[] stringList) : this(artifactID, op, stringList.ToList())
		{
		}

		public MultiLineStringCondition(Guid guid, TextConditionEnum op, string[] stringList) : this(guid, op, stringList.ToList())
		{
		}

		public MultiLineStringCondition(string field, TextConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public MultiLineStringCondition(int artifactID, TextConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public MultiLineStringCondition(Guid guid, TextConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public MultiLineStringCondition()
		{
		}

		public TextConditionEnum Operator { get; set; }

		public List<string> Value { get; set; }
	}

	/// <summary>
	/// Derives from Condition rather than FieldCondition, so it carries no field reference, only
	/// the condition it wraps.
	/// </summary>
	public class NotCondition : Condition
	{
		public NotCondition(Condition c1)
		{
			Condition1 = c1;
		}

		public NotCondition()
		{
		}

		/// <summary>
		/// Left null by the parameterless constructor until it is assigned.
		/// </summary>
		public Condition Condition1 { get; set; }
	}

	public class Sort
	{
		/// <summary>
		/// Defines a sort information
		/// Example: new Sort { FieldIdentifier = new FieldRef { Name = "Control Number" }, Order = 0, Direction = SortEnum.Ascending }
		/// </summary>
		public Sort()
		{
			// Creating an empty FieldRef here keeps FieldIdentifier non-null, so code that reads
			// it never sees null unless null is assigned later.
			this.FieldIdentifier = new Relativity.Services.Field.FieldRef();
		}

		public Relativity.Services.Field.FieldRef FieldIdentifier { get; set; }

		public int Order { get; set; }

		public SortEnum Direction { get; set; }
	}

	/// <summary>
	/// Provides a way to include a view in a query
	/// </summary>
	public class ViewCondition : Condition
	{
		/// <summary>
		/// Provides a way to include a view in a query
		/// </summary>
		/// <param name="viewId">The view artifact id</param>
		public ViewCondition(int viewId)
		{
			this.ViewID = viewId;
		}

		/// <summary>
		/// Provides a way to include a view in a query
		/// </summary>
		public ViewCondition()
		{
		}

		/// <summary>
		/// Gets or sets the view artifact id
		/// </summary>
		public int ViewID { get; set; }
	}
}
