// Stands in for the platform's event-handler attributes (kCura.EventHandler.CustomAttributes).
using System;

namespace kCura.EventHandler.CustomAttributes
{
    /// <summary>A handler marked RunOnce(true) runs on the first install into a workspace only.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RunOnceAttribute : Attribute
    {
        public RunOnceAttribute(bool value) { Value = value; }
        public bool Value { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string value) { Value = value; }
        public string Value { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RunTargetAttribute : Attribute
    {
        public RunTargetAttribute(Helper.RunTargets value) { Value = value; }
        public Helper.RunTargets Value { get; }
    }
}
