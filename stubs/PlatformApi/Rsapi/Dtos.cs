// Stands in for the platform's RSAPI data objects (kCura.Relativity.Client.DTOs).
using System;
using System.Collections.Generic;

namespace kCura.Relativity.Client.DTOs
{
    public class Artifact
    {
        public Artifact() { }
        public Artifact(int artifactId) { ArtifactID = artifactId; }
        public int ArtifactID { get; set; }
        public List<Guid> Guids { get; set; } = new List<Guid>();
        public List<FieldValue> Fields { get; set; } = new List<FieldValue>();
    }

    public class RDO : Artifact
    {
        public RDO() { }
        /// <summary>An object known by its guid.</summary>
        public RDO(Guid guid) { Guids.Add(guid); }
        /// <summary>An object of the given type known by its artifact id (e.g. a single object field value).</summary>
        public RDO(Guid artifactTypeGuid, int artifactId) : base(artifactId) { ArtifactTypeGuids.Add(artifactTypeGuid); }
        public string TextIdentifier { get; set; }
        public List<Guid> ArtifactTypeGuids { get; set; } = new List<Guid>();
        public string ArtifactTypeName { get; set; }
    }

    public class Workspace : Artifact { public string Name { get; set; } }

    public class RelativityApplication : Artifact { }

    public class Field : Artifact
    {
        public Field() { }
        public Field(Guid guid) { Guids.Add(guid); }
        public int? ChoiceTypeID { get; set; }
    }

    public class Choice : Artifact
    {
        public Choice() { }
        public string Name { get; set; }
        public int? ChoiceTypeID { get; set; }
        public int? Order { get; set; }
        public int? HighlightStyleID { get; set; }
    }

    public class ObjectType : Artifact
    {
        public int? DescriptorArtifactTypeID { get; set; }
    }

    /// <summary>A field named by name or guid, with its value when read or written.</summary>
    public class FieldValue
    {
        public FieldValue(string name) { Name = name; }
        public FieldValue(Guid guid) { Guids.Add(guid); }
        public FieldValue(string name, object value) { Name = name; Value = value; }
        public FieldValue(Guid guid, object value) { Guids.Add(guid); Value = value; }
        public string Name { get; set; }
        public List<Guid> Guids { get; set; } = new List<Guid>();
        public object Value { get; set; }
        public Choice ValueAsSingleChoice => (Choice)Value;
        public Artifact ValueAsSingleObject => (Artifact)Value;

        internal class AllFieldsList : List<FieldValue> { }

        /// <summary>As a query's Fields: every field.</summary>
        public static List<FieldValue> AllFields => new AllFieldsList();
    }

    /// <summary>
    /// Only EqualTo is defined in this stub; the real RSAPI TextConditionEnum also has operators
    /// such as Like and IsSet.
    /// </summary>
    public enum TextConditionEnum { EqualTo }

    /// <summary>
    /// Only EqualTo and IsSet are defined here; the real RSAPI NumericConditionEnum also has
    /// comparisons such as GreaterThan and LessThan.
    /// </summary>
    public enum NumericConditionEnum { EqualTo, IsSet }

    public abstract class Condition
    {
        protected Condition(string field) { Field = field; }
        public string Field { get; }
    }

    public class TextCondition : Condition
    {
        public TextCondition(string field, TextConditionEnum op, string value) : base(field) { Operator = op; Value = value; }
        public TextConditionEnum Operator { get; }
        public string Value { get; }
    }

    public class WholeNumberCondition : Condition
    {
        public WholeNumberCondition(string field, NumericConditionEnum op) : base(field) { Operator = op; }
        public WholeNumberCondition(string field, NumericConditionEnum op, int value) : this(field, op) { Value = value; }
        public NumericConditionEnum Operator { get; }
        public int? Value { get; }
    }

    public class Query<T> where T : Artifact
    {
        public Guid ArtifactTypeGuid { get; set; }
        public List<FieldValue> Fields { get; set; } = new List<FieldValue>();
        public Condition Condition { get; set; }
    }

    public class Result<T> where T : Artifact
    {
        public T Artifact { get; set; }
        public string Message { get; set; } = "";
    }

    public class ResultSet<T> where T : Artifact
    {
        public bool Success { get; set; }
        public string Message { get; set; } = "";
        public List<Result<T>> Results { get; set; } = new List<Result<T>>();
    }

    public class WriteResultSet<T> : ResultSet<T> where T : Artifact { }

    /// <summary>
    /// Unlike the real RSAPI QueryResultSet, this one has no QueryToken for fetching further pages
    /// of a result.
    /// </summary>
    public class QueryResultSet<T> : ResultSet<T> where T : Artifact
    {
        public int TotalCount { get; set; }
    }
}
