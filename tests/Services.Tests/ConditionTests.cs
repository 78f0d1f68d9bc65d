/*
 * Tests that condition objects produce the expected query text from ToQueryString, covering nested
 * composites, each operator of each condition type, the grouping rule of
 * CompositeCondition.Combine, and validation failures. The two theories take their cases from the
 * static Operators and Invalid methods, and each case pairs a condition with its expected text or
 * exception message. The only shared state is the fixed Guid G.
 */
using System;
using System.Collections.Generic;
using Relativity.Services;
using Relativity.Services.Exceptions;
using Xunit;

namespace Services.Tests
{
	public class ConditionTests
	{
		/// <summary>
		/// G serves as both the field identifier and the choice value in one SingleChoiceCondition
		/// case, and that case's expected text is built by interpolating G, so it expects the
		/// Guid's default string form in both places.
		/// </summary>
		private static readonly Guid G = new Guid("11111111-2222-3333-4444-555555555555");

		[Fact]
		public void CombinedConditionRendersAsQueryText()
		{
			// The first composite becomes the left operand of the second, so the expected text
			// nests one parenthesised group inside another: ((Name AND Age) OR B).
			Condition c = new CompositeCondition(new TextCondition("Name", TextConditionEnum.EqualTo, "x"), CompositeConditionEnum.And, new WholeNumberCondition("Age", NumericConditionEnum.GreaterThan, 3));
			c = new CompositeCondition(c, CompositeConditionEnum.Or, new BooleanCondition("B", BooleanConditionEnum.EqualTo, true));
			Assert.Equal("(('Name' == 'x' AND 'Age' > 3) OR 'B' == True)", c.ToQueryString());
		}

		/// <summary>
		/// Each row pairs a condition with its exact expected text. The rows fix several rules: a
		/// comma-separated text value for In becomes a quoted list; AnyOfThese renders as IN;
		/// Between expands to &gt;= and &lt;= joined by AND; dates get two fractional digits and a
		/// Z suffix; ObjectsCondition EqualTo and AnyOfThese both render INTERSECTS; UserCondition
		/// Contains wraps the value in % on both sides; Negate wraps the condition in NOT (...);
		/// and an integer field identifier such as 9 is quoted like a name.
		/// </summary>
		public static IEnumerable<object[]> Operators() => new[]
		{
			new object[] { new TextCondition("T", TextConditionEnum.Like, "a%"), "'T' LIKE 'a%'" },
			new object[] { new TextCondition("T", TextConditionEnum.StartsWith, "a"), "'T' STARTSWITH 'a'" },
			new object[] { new TextCondition("T", TextConditionEnum.EndsWith, "a"), "'T' ENDSWITH 'a'" },
			new object[] { new TextCondition("T", TextConditionEnum.In, "a,b"), "'T' IN ['a','b']" },
			new object[] { new TextCondition("T", TextConditionEnum.IsSet), "'T' IsSet" },
			new object[] { new WholeNumberCondition("N", NumericConditionEnum.EqualTo, 5), "'N' == 5" },
			new object[] { new WholeNumberCondition("N", NumericConditionEnum.LessThan, 5), "'N' < 5" },
			new object[] { new WholeNumberCondition("N", NumericConditionEnum.GreaterThanEqualTo, 5), "'N' >= 5" },
			new object[] { new WholeNumberCondition("N", NumericConditionEnum.LessThanEqualTo, 5), "'N' <= 5" },
			new object[] { new WholeNumberCondition("N", NumericConditionEnum.In, new[] { 1, 2 }), "'N' IN [1,2]" },
			new object[] { new DecimalCondition("D", NumericConditionEnum.AnyOfThese, new[] { 1.5m, 2m }), "'D' IN [1.5,2]" },
			new object[] { new DecimalCondition("D", NumericConditionEnum.IsSet), "'D' IsSet" },
			new object[] { new BooleanCondition("B", BooleanConditionEnum.IsSet), "'B' IsSet" },
			new object[] { new DateTimeCondition("At", DateTimeConditionEnum.LessThan, new DateTime(2024, 5, 6, 7, 8, 9)), "'At' < 2024-05-06T07:08:09.00Z" },
			new object[] { new DateTimeCondition("At", DateTimeConditionEnum.Between, new[] { new DateTime(2024, 1, 1), new DateTime(2024, 2, 1) }), "('At' >= 2024-01-01T00:00:00.00Z AND 'At' <= 2024-02-01T00:00:00.00Z)" },
			new object[] { new ObjectCondition("O", ObjectConditionEnum.EqualTo, 7), "'O' == OBJECT 7" },
			new object[] { new ObjectCondition("O", ObjectConditionEnum.AnyOfThese, new[] { 7, 8 }), "'O' IN OBJECT [7,8]" },
			new object[] { new ObjectsCondition("M", ObjectsConditionEnum.EqualTo, new[] { 7, 8 }), "'M' INTERSECTS MULTIOBJECT [7,8]" },
			new object[] { new ObjectsCondition("M", ObjectsConditionEnum.AnyOfThese, new[] { 7 }), "'M' INTERSECTS MULTIOBJECT [7]" },
			new object[] { new ObjectsCondition("M", ObjectsConditionEnum.IsSet), "'M' IsSet" },
			new object[] { new SingleChoiceCondition("S", SingleChoiceConditionEnum.AnyOfThese, new[] { 3, 4 }), "'S' IN CHOICE [3,4]" },
			new object[] { new SingleChoiceCondition(G, SingleChoiceConditionEnum.AnyOfThese, new[] { G }), $"'{G}' IN CHOICE [{G}]" },
			new object[] { new SingleChoiceCondition(9, SingleChoiceConditionEnum.IsSet), "'9' IsSet" },
			new object[] { new MultiChoiceCondition("C", MultiChoiceConditionEnum.AllOfThese, new[] { 3 }), "'C' CONTAINS MULTICHOICE [3]" },
			new object[] { new MultiChoiceCondition("C", MultiChoiceConditionEnum.AnyOfThese, new[] { 3 }), "'C' INTERSECTS MULTICHOICE [3]" },
			new object[] { new UserCondition("U", UserConditionEnum.Contains, "ann"), "'U' LIKE USER '%ann%'" },
			new object[] { new UserCondition("U", UserConditionEnum.StartsWith, "ann"), "'U' LIKE USER 'ann%'" },
			new object[] { new UserCondition("U", UserConditionEnum.EqualTo, "ann"), "'U' == USER 'ann'" },
			new object[] { new UserCondition("U", UserConditionEnum.IsSet), "'U' IsSet" },
			new object[] { new BooleanCondition("B", BooleanConditionEnum.EqualTo, false).Negate(), "NOT ('B' == False)" },
			new object[] { new ViewCondition(1003), "'ArtifactID' IN VIEW 1003" },
		};

		[Theory]
		[MemberData(nameof(Operators))]
		public void EachOperatorHasItsQueryText(Condition condition, string expected)
		{
			// The test compares the whole string exactly, so any change in spacing, quoting or
			// case breaks it.
			Assert.Equal(expected, condition.ToQueryString());
		}

		[Fact]
		public void CombineGroupsFromTheLeftUnlessTheRightHasPrecedence()
		{
			// The right factory builds (B OR C), with HasPrecedence set from its argument, so both
			// assertions combine A with the same shape.
			Func<bool, Condition> right = precedence => new CompositeCondition(new BooleanCondition("B", BooleanConditionEnum.IsSet), CompositeConditionEnum.Or, new BooleanCondition("C", BooleanConditionEnum.IsSet)) { HasPrecedence = precedence };
			var a = new BooleanCondition("A", BooleanConditionEnum.IsSet);
			// Without precedence, Combine regroups from the left: A AND (B OR C) renders as ((A
			// AND B) OR C).
			Assert.Equal("(('A' IsSet AND 'B' IsSet) OR 'C' IsSet)", CompositeCondition.Combine(a, CompositeConditionEnum.And, right(false)).ToQueryString());
			// With HasPrecedence true, the right composite stays a single group beneath the AND.
			Assert.Equal("('A' IsSet AND ('B' IsSet OR 'C' IsSet))", CompositeCondition.Combine(a, CompositeConditionEnum.And, right(true)).ToQueryString());
		}

		/// <summary>
		/// Each row is an incomplete or contradictory condition and the exact ValidationException
		/// message it should raise. A null message means only the exception type is checked, as in
		/// IsNotSet given a value.
		/// </summary>
		public static IEnumerable<object[]> Invalid() => new[]
		{
			new object[] { new TextCondition("T", TextConditionEnum.EqualTo), "A Value must be set for the Condition for Field 'T'" },
			new object[] { new DateTimeCondition("At", DateTimeConditionEnum.Between, new DateTime(2024, 1, 1)), "For Field 'At' the Value must be a list or array of two DateTime objects to use 'Between'." },
			new object[] { new CompositeCondition { Condition1 = new ViewCondition(1) }, "Missing Condition1 or Condition2 in CompositeCondition." },
			new object[] { new NotCondition(), "Missing Condition1 in NotCondition." },
			new object[] { new ViewCondition(), "Missing ViewID in ViewCondition." },
			new object[] { new ObjectsCondition("M", ObjectsConditionEnum.IsNotSet, new[] { 1 }), null },
		};

		[Theory]
		[MemberData(nameof(Invalid))]
		public void IncompleteConditionsRaiseValidationException(Condition condition, string message)
		{
			var ex = Assert.Throws<ValidationException>(() => condition.ToQueryString());
			// When message is null this compares ex.Message with itself, so any
			// ValidationException passes.
			Assert.Equal(message ?? ex.Message, ex.Message);
		}
	}
}
