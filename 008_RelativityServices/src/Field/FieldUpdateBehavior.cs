namespace Relativity.Services.Field
{
	/// <summary>
	/// UpdateBehavior determines how to update the field.
	/// If given "Replace", it will change all existing associations to only contain the given objects.
	/// If given "Merge", it will change all associations to contain the given objects and the existing ones.
	/// Given "Merge", an update can still effectively remove associations by setting the update value to the present value minus the one to remove.
	/// </summary>
    public enum FieldUpdateBehavior
    {
			/// <summary>
			/// No member equals 0, so the default value of this enum is not a named behavior. Merge
			/// can still drop an association if the value sent omits it.
			/// </summary>
			Replace = 1,							
			Merge = 2
    }
}
