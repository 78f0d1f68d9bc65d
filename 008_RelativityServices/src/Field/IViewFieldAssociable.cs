/*
 * Pairs an artifact type id with a list of field references.
 */
using System.Collections.Generic;
using System.ServiceModel;
namespace Relativity.Services.Field
{
	public interface IViewFieldAssociable
	{
		int ArtifactTypeID { get; set; }
		System.Collections.Generic.List<FieldRef> Fields { get; set; }
	}
}
