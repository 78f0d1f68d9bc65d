/*
 * Turns a tree of query condition objects into one query string by walking it recursively.
 * Composite and not-conditions wrap their children's text in parentheses, view conditions become a
 * view-membership test, and field conditions are sent by their runtime type to a builder for that
 * type. Each builder combines the field's identifier from ParseFieldIdentifier, an operator symbol
 * from ParseOperator (or a fixed keyword) and a formatted value. Null or missing parts raise
 * ValidationException. Text values are quoted with inner single quotes escaped. There is no shared
 * state, so calls can be made in any order.
 */
using Relativity.Services.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services
{
    /// <summary>
    /// A utility class for converting query conditions into a properly formatted string Query.
    /// </summary>
    public static class ConditionExtensions
    {
        /// <summary>
        /// Converts the full Condition structure to a string query.
        /// </summary>
        /// <param name="condition">The SearchCondition to be converted into a string.</param>
        /// <returns>The passed in condition as a string.</returns>
        public static string ToQueryString(this Condition condition)
        {
            // The whole result comes from one recursive pass; no step runs before or after it.
            return RecurseConditionTree(condition);
        }

        #region Recursive Tree Methods

        /// <summary>
        /// Handles one node by its runtime type, and for composites recurses into both children
        /// first. A node of a type not matched here yields an empty string rather than an error.
        /// </summary>
        private static string RecurseConditionTree(Condition cond)
        {
            string s = string.Empty;

            // Field conditions are tested first, so any field subtype goes to BuildFieldCondition
            // before the structural cases are considered.
            if (cond is FieldCondition)
            {
                s = BuildFieldCondition(cond);
            }
            else if (cond is CompositeCondition)
            {
                // Both children are required because the output always has the form "(left OP
                // right)".
                if (((CompositeCondition)cond).Condition1 == null || ((CompositeCondition)cond).Condition2 == null)
                {
                    throw new ValidationException("Missing Condition1 or Condition2 in CompositeCondition.");
                }

                var cond1Str = RecurseConditionTree(((CompositeCondition)cond).Condition1);
                var cond2Str = RecurseConditionTree(((CompositeCondition)cond).Condition2);

                // The operator's enum name is upper-cased, so And with children A and B gives "(A
                // AND B)". The parentheses keep precedence explicit when composites nest.
                s = $"({cond1Str} {((CompositeCondition)cond).Operator.ToString().ToUpper()} {cond2Str})";
            }
            else if (cond is NotCondition)
            {
                if (((NotCondition)cond).Condition1 == null)
                {
                    throw new ValidationException("Missing Condition1 in NotCondition.");
                }

                var cond1Str = RecurseConditionTree(((NotCondition)cond).Condition1);

                s = $"NOT ({cond1Str})";
            }
            else if (cond is ViewCondition)
            {
                // A ViewID of 0, the default for int, counts as unset and is rejected.
                if (((ViewCondition)cond).ViewID == default(int))
                {
                    throw new ValidationException("Missing ViewID in ViewCondition.");
                }

                // A view ID of 123 gives "'ArtifactID' IN VIEW 123".
                s = string.Format("'ArtifactID' IN VIEW {0}", ((ViewCondition)cond).ViewID);
            }

            return s;
        }

        #endregion

        #region Convert Field Conditions

        /// <summary>
        /// Sends a field condition to its type-specific builder. The first matching type check
        /// wins, and an unmatched field type gives an empty string.
        /// </summary>
        private static string BuildFieldCondition(Condition fc)
        {
            string s = string.Empty;

            if (fc is DecimalCondition)
            {
                s = BuildDecimalCondition((DecimalCondition)fc);
            }
            else if (fc is WholeNumberCondition)
            {
                s = BuildWholeNumberCondition((WholeNumberCondition)fc);
            }
            else if (fc is MonthOfCondition)
            {
                s = BuildMonthOfCondition((MonthOfCondition)fc);
            }
            else if (fc is BooleanCondition)
            {
                s = BuildBooleanCondition((BooleanCondition)fc);
            }
            else if (fc is TextCondition)
            {
                s = BuildTextCondition((TextCondition)fc);
            }
            else if (fc is DateTimeCondition)
            {
                s = BuildDateTimeCondition((DateTimeCondition)fc);
            }
            else if (fc is ObjectCondition)
            {
                s = BuildObjectCondition((ObjectCondition)fc);
            }
            else if (fc is ObjectsCondition)
            {
                s = BuildObjectsCondition((ObjectsCondition)fc);
            }
            else if (fc is SingleChoiceCondition)
            {
                s = BuildSingleChoiceCondition((SingleChoiceCondition)fc);
            }
            else if (fc is MultiChoiceCondition)
            {
                s = BuildMultiChoiceCondition((MultiChoiceCondition)fc);
            }
            else if (fc is UserCondition)
            {
                s = BuildUserCondition((UserCondition)fc);
            }

            return s;
        }

        /// <summary>
        /// Builds a decimal comparison. IsSet needs no value, AnyOfThese emits the whole list, and
        /// every other operator uses only the first element of Value.
        /// </summary>
        private static string BuildDecimalCondition(DecimalCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = ParseOperator(fc.Operator.ToString());

            // Runs before the IsSet branch, so a null Value is allowed only when the operator maps
            // to "IsSet".
            IsFieldValueNull(op, fc.Value, fieldIdentifier);

            if (fc.Operator == NumericConditionEnum.IsSet)
            {
                s = $"'{fieldIdentifier}' {op}";
            }
            else
            {
                string values;

                if (fc.Operator == NumericConditionEnum.AnyOfThese)
                {
                    // Values 1.5 and 2 give "[1.5,2]", so the result reads "'F' IN [1.5,2]".
                    values = $"[{string.Join(",", fc.Value)}]";
                }
                else
                {
                    // Elements after the first are ignored here. An empty list leaves the value
                    // text empty, which produces "'F' == " with a trailing space.
                    values = fc.Value.Any() ? fc.Value[0].ToString() : string.Empty;
                }

                s = $"'{fieldIdentifier}' {op} {values}";
            }

            return s;
        }

        /// <summary>
        /// Same shape as BuildDecimalCondition, applied to the whole-number condition and its
        /// values.
        /// </summary>
        private static string BuildWholeNumberCondition(WholeNumberCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = ParseOperator(fc.Operator.ToString());

            IsFieldValueNull(op, fc.Value, fieldIdentifier);

            if (fc.Operator == NumericConditionEnum.IsSet)
            {
                s = $"'{fieldIdentifier}' {op}";
            }
            else
            {
                string values;

                if (fc.Operator == NumericConditionEnum.AnyOfThese)
                {
                    // Values 1, 2 and 3 give "[1,2,3]".
                    values = $"[{string.Join(",", fc.Value)}]";
                }
                else
                {
                    values = fc.Value.Any() ? fc.Value[0].ToString() : string.Empty;
                }

                s = $"'{fieldIdentifier}' {op} {values}";
            }

            return s;
        }

        /// <summary>
        /// The boolean value is written through its default string conversion and is not quoted.
        /// </summary>
        private static string BuildBooleanCondition(BooleanCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = ParseOperator(fc.Operator.ToString());

            if (fc.Operator == BooleanConditionEnum.IsSet)
            {
                s = $"'{fieldIdentifier}' {op}";
            }
            else
            {
                s = $"'{fieldIdentifier}' {op} {fc.Value}";
            }

            return s;
        }

        /// <summary>
        /// Only IsNo is supported. It emits the field and the mapped operator with no value, and
        /// every other operator throws NotImplementedException.
        /// </summary>
        private static string BuildMonthOfCondition(MonthOfCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = ParseOperator(fc.Operator.ToString());

            if (fc.Operator == MonthOfConditionEnum.IsNo)
            {
                s = $"'{fieldIdentifier}' {op}";
            }
            else
            {
                throw new NotImplementedException();
            }

            return s;
        }

        /// <summary>
        /// Text values are single-quoted and escaped. AnyOfThese treats Value as a comma-separated
        /// list.
        /// </summary>
        private static string BuildTextCondition(TextCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = ParseOperator(fc.Operator.ToString());

            IsFieldValueNull(op, fc.Value, fieldIdentifier);

            if (fc.Operator == TextConditionEnum.IsSet)
            {
                s = $"'{fieldIdentifier}' {op}";
            }
            else
            {
                string values;

                if (fc.Operator == TextConditionEnum.AnyOfThese)
                {
                    // Splitting does not trim, so "a, b" becomes ['a',' b'] with the space kept
                    // inside the second item.
                    var listValues = fc.Value.Split(',');
                    // Each item is escaped and quoted on its own, so "x,it's" becomes
                    // ['x','it\'s'].
                    values = $"['{string.Join("','", listValues.Select(v => EscapeQueryValue(v)))}']";
                }
                else
                {
                    values = $"'{EscapeQueryValue(fc.Value)}'";
                }

                s = $"'{fieldIdentifier}' {op} {values}";
            }

            return s;
        }

        /// <summary>
        /// Dates are written unquoted in a fixed format. Between is rewritten as two inclusive
        /// bounds joined with AND.
        /// </summary>
        private static string BuildDateTimeCondition(DateTimeCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            var op = ParseOperator(fc.Operator.ToString());

            IsFieldValueNull(op, fc.Value, fieldIdentifier);

            if (fc.Operator == DateTimeConditionEnum.IsSet)
            {
                s = $"'{fieldIdentifier}' {op}";
            }
            else if (fc.Operator == DateTimeConditionEnum.Between)
            {
                // Between needs exactly two dates: the first is the lower bound and the second is
                // the upper bound.
                if (fc.Value.Count() != 2)
                {
                    throw new ValidationException(string.Format("For Field '{0}' the Value must be a list or array of two DateTime objects to use 'Between'.", fieldIdentifier));
                }

                // Reuses the composite path, so Between gives "('F' >= lower AND 'F' <= upper)",
                // with each bound formatted by the single-value branch below.
                s = RecurseConditionTree(
                    new CompositeCondition
                    {
                        Condition1 = new DateTimeCondition(fieldIdentifier, DateTimeConditionEnum.GreaterThanEqualTo, fc.Value[0]),
                        Condition2 = new DateTimeCondition(fieldIdentifier, DateTimeConditionEnum.LessThanEqualTo, fc.Value[1]),
                        Operator = CompositeConditionEnum.And
                    });
            }
            else
            {
                if (fc.Value.Count() != 1)
                {
                    throw new ValidationException(string.Format("For Field '{0}' the Value must be a single DateTime object to use '{1}'.", fieldIdentifier, fc.Operator.ToString()));
                }

                // T and Z are written literally, and fractions of a second are cut to two digits.
                // The DateTime is formatted as given, with no conversion to UTC here.
                string val = fc.Value[0].ToString("yyyy-MM-ddTHH:mm:ss.ffZ");

                s = $"'{fieldIdentifier}' {op} {val}";
            }

            return s;
        }

        /// <summary>
        /// Builds a single-object condition with the OBJECT keyword. AnyOfThese emits the list of
        /// values, and other operators emit the value only when the list holds exactly one.
        /// </summary>
        private static string BuildObjectCondition(ObjectCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = ParseOperator(fc.Operator.ToString());

            if (fc.Operator == ObjectConditionEnum.IsSet)
            {
                s = $"'{fieldIdentifier}' {op}";
            }
            else
            {
                if (fc.Value == null)
                {
                    throw new ValidationException(string.Format("A Value must be set for the Condition for Field '{0}'", fc.Identifier));
                }

                if (fc.Operator == ObjectConditionEnum.AnyOfThese)
                {
                    // Values 5 and 7 give "[5,7]", so the result reads "'F' IN OBJECT [5,7]".
                    s = $"[{string.Join(",", fc.Value)}]";
                }
                else if (fc.Value.Count == 1)
                {
                    s = $"{fc.Value[0]}";
                }

                // Wraps whatever value text was built above. That text is empty when neither
                // branch matched.
                s = $"'{fieldIdentifier}' {op} OBJECT {s}";
            }

            return s;
        }

        /// <summary>
        /// Builds a multi-object condition with the MULTIOBJECT keyword. The operator text from
        /// ParseOperator is replaced in every case that emits output.
        /// </summary>
        private static string BuildObjectsCondition(ObjectsCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);

            var op = ParseOperator(fc.Operator.ToString());

            // Every operator except IsSet needs a non-null list; this check runs before the
            // switch.
            if (fc.Operator != ObjectsConditionEnum.IsSet && fc.Value == null)
            {
                throw new Services.Exceptions.ValidationException(string.Format("A Value must be set for the Condition for Field '{0}'", fc.Identifier));
            }

            switch (fc.Operator)
            {
                // AnyOfThese and EqualTo produce identical output: an INTERSECTS test against the
                // listed IDs.
                case ObjectsConditionEnum.AnyOfThese:
                    op = "INTERSECTS";

                    s = $"[{string.Join(",", fc.Value)}]";

                    s = $"'{fieldIdentifier}' {op} MULTIOBJECT {s}";

                    break;
                case ObjectsConditionEnum.EqualTo:
                    op = "INTERSECTS";

                    s = $"[{string.Join(",", fc.Value)}]";

                    s = $"'{fieldIdentifier}' {op} MULTIOBJECT {s}";
                    break;
                case ObjectsConditionEnum.IsSet:
                    op = "IsSet";

                    s = $"'{fieldIdentifier}' {op}";

                    break;
                // IsNotSet is rejected with a ValidationException instead of producing text.
                case ObjectsConditionEnum.IsNotSet:
                    throw new Services.Exceptions.ValidationException("EqualTo is not supported for an ObjectsCondition");
            }

            return s;
        }

        /// <summary>
        /// Only EqualTo and IsSet produce output; any other operator returns an empty string.
        /// </summary>
        private static string BuildSingleChoiceCondition(SingleChoiceCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = string.Empty;

            if (fc.Operator == SingleChoiceConditionEnum.EqualTo)
            {
                // An equality test on a single choice is written as membership in the given choice
                // list, for example "'F' IN CHOICE [3]".
                op = "IN";

                string value = ParseChoiceValue(fc.Value);

                s = $"'{fieldIdentifier}' {op} CHOICE {value}";
            }
            else if (fc.Operator == SingleChoiceConditionEnum.IsSet)
            {
                op = "IsSet";

                s = $"'{fieldIdentifier}' {op}";
            }

            return s;
        }

        /// <summary>
        /// AllOfThese maps to CONTAINS and AnyOfThese maps to INTERSECTS, both over a MULTICHOICE
        /// list. Other operators yield an empty string.
        /// </summary>
        private static string BuildMultiChoiceCondition(MultiChoiceCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = string.Empty;
            string value = string.Empty;

            switch (fc.Operator)
            {
                case MultiChoiceConditionEnum.AllOfThese:
                    op = "CONTAINS";

                    value = ParseChoiceValue(fc.Value);
                    s = $"'{fieldIdentifier}' {op} MULTICHOICE {value}";

                    break;
                case MultiChoiceConditionEnum.AnyOfThese:
                    op = "INTERSECTS";

                    value = ParseChoiceValue(fc.Value);
                    s = $"'{fieldIdentifier}' {op} MULTICHOICE {value}";

                    break;
                case MultiChoiceConditionEnum.IsSet:
                    op = "IsSet";

                    s = $"'{fieldIdentifier}' {op}";

                    break;
            }

            return s;
        }

        /// <summary>
        /// Builds a user condition with the USER keyword. Contains and StartsWith add % wildcards
        /// around the escaped value before the LIKE test.
        /// </summary>
        private static string BuildUserCondition(UserCondition fc)
        {
            string s = string.Empty;

            string fieldIdentifier = ParseFieldIdentifier(fc);
            string op = string.Empty;
            string value = string.Empty;

            switch (fc.Operator)
            {
                case UserConditionEnum.Contains:
                    // A value of "ann" gives "'F' LIKE USER '%ann%'".
                    value = $"'%{EscapeQueryValue(fc.Value)}%'";
                    op = "LIKE";

                    break;
                case UserConditionEnum.StartsWith:
                    // A value of "ann" gives '%' only at the end: 'ann%'.
                    value = $"'{EscapeQueryValue(fc.Value)}%'";
                    op = "LIKE";

                    break;
                case UserConditionEnum.Like:
                    value = $"'{EscapeQueryValue(fc.Value)}'";
                    op = "LIKE";

                    break;
                case UserConditionEnum.EqualTo:
                    // Unlike the other cases, EqualTo uses the == operator rather than LIKE.
                    value = $"'{EscapeQueryValue(fc.Value)}'";
                    op = "==";

                    break;
                case UserConditionEnum.IsSet:
                    op = "IsSet";

                    break;
            }

            // IsSet carries no value or USER keyword. Any operator not matched in the switch still
            // reaches the else branch, with empty operator and value text.
            if (fc.Operator == UserConditionEnum.IsSet)
            {
                s = $"'{fieldIdentifier}' {op}";
            }
            else
            {
                s = $"'{fieldIdentifier}' {op} USER {value}";
            }

            return s;
        }

        /// <summary>
        /// Picks the field reference in a fixed order of preference: the name, then the numeric
        /// ArtifactID, then the Guid. If none is present the result is an empty string, which is
        /// then quoted as ''.
        /// </summary>
        private static string ParseFieldIdentifier(FieldCondition condition)
        {
            var sParsedFieldValue = string.Empty;

            if (!string.IsNullOrWhiteSpace(condition.Field))
            {
                sParsedFieldValue = condition.Field;
            }
            else if (condition.ArtifactID.HasValue)
            {
                sParsedFieldValue = condition.ArtifactID.Value.ToString();
            }
            else if (condition.Guid != null)
            {
                sParsedFieldValue = condition.Guid.ToString();
            }

            return sParsedFieldValue;
        }

        /// <summary>
        /// Maps an operator enum name to its query symbol by string, so the same table serves every
        /// condition enum. A name with no case here maps to an empty string.
        /// </summary>
        private static string ParseOperator(string op)
        {
            var sOp = string.Empty;

            switch (op)
            {
                case "EqualTo":
                    sOp = "==";
                    break;
                case "GreaterThan":
                    sOp = ">";
                    break;
                case "GreaterThanEqualTo":
                    sOp = ">=";
                    break;
                // In and AnyOfThese both become the IN keyword.
                case "In":
                case "AnyOfThese":
                    sOp = "IN";
                    break;
                case "IsSet":
                    sOp = "IsSet";
                    break;
                case "LessThan":
                    sOp = "<";
                    break;
                case "LessThanEqualTo":
                    sOp = "<=";
                    break;
                case "Like":
                    sOp = "LIKE";
                    break;
                case "StartsWith":
                    sOp = "STARTSWITH";
                    break;
                case "EndsWith":
                    sOp = "ENDSWITH";
                    break;
            }

            return sOp;
        }

        /// <summary>
        /// Formats choice values by their runtime type. Integer IDs and Guids are left unquoted,
        /// and any other value is treated as a list of choice names and quoted.
        /// </summary>
        private static string ParseChoiceValue(object value)
        {
            string s = string.Empty;

            if (value is List<int>)
            {
                // IDs 1 and 2 give "[1,2]".
                s = $"[{string.Join(",", (List<int>)value)}]";
            }
            else if (value is List<Guid>)
            {
                s = $"[{string.Join(",", (List<Guid>)value)}]";
            }
            else
            {
                string arrayPlaceholder = "['{0}']";
                string arrayDelimiter = "','";

                // A non-null value of any other type must be an IList<string>, otherwise the cast
                // throws InvalidCastException. A null value becomes a list holding a single empty
                // name.
                var choiceNames = value != null ? ((IList<string>)value).ToList() : new List<string>() { "" };

                // Names "Hot" and "Cold" give "['Hot','Cold']".
                s = $"{string.Format(arrayPlaceholder, string.Join(arrayDelimiter, choiceNames))}";
            }

            return s;
        }

        /// <summary>
        /// Backslash-escapes single quotes so a value cannot end its own quoted literal: "it's"
        /// becomes "it\'s". A null value becomes an empty string through Convert.ToString.
        /// </summary>
        private static string EscapeQueryValue(object value)
        {
            return Convert.ToString(value).Replace("'", "\\'");
        }

        /// <summary>
        /// Compares the already-mapped operator text, so it must receive the output of
        /// ParseOperator rather than the enum name.
        /// </summary>
        private static void IsFieldValueNull(string op, object value, string fieldIdentifier)
        {
            if (op != "IsSet" && value == null)
            {
                throw new Services.Exceptions.ValidationException(string.Format("A Value must be set for the Condition for Field '{0}'", fieldIdentifier));
            }
        }

        #endregion
    }
}
