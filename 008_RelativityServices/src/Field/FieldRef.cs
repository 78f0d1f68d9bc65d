using System;
using System.Collections.Generic;
using System.ServiceModel;
using Relativity.Services;

namespace Relativity.Services.Field
{
	/// <summary>
	/// Reference to a field by artifact id, GUIDs or name. Every constructor except the GUID one
	/// starts Guids as an empty list.
	/// </summary>
	public class FieldRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="FieldRef" /> class.
			/// </summary>
		public FieldRef()
		{
			// Starts Guids empty so callers can add to it or enumerate it without a null check.
			this.Guids = new List<Guid>();
		}
			/// <summary>
			/// Initializes a new instance of the <see cref="FieldRef" /> class with a specific artifact id
			/// </summary>
			/// <param name="artifactID">Desired artifact id</param>
		public FieldRef(int artifactID)
		{
			// Only ArtifactID is set here; ViewFieldID and Name stay at 0 and null.
			this.ArtifactID = artifactID;
			this.Guids = new List<Guid>();
		}
			/// <summary>
			/// Initializes a new instance of the <see cref="FieldRef" /> class with a set of specific guids.
			/// </summary>
			/// <param name="guids">Desired artifact GUIDs</param>
		public FieldRef(List<Guid> guids)
		{
			// Keeps the caller's list as given, so later changes to that list show up here, and a
			// null argument leaves Guids null.
			this.Guids = guids;
		}
			/// <summary>
			/// Initializes a new instance of the <see cref="FieldRef" /> class with a specific name.
			/// </summary>
			/// <param name="name">Desired name for artifact</param>
		public FieldRef(string name)
		{
			// Only Name is set here, so ArtifactID stays 0.
			this.Name = name;
			this.Guids = new List<Guid>();
		}
			/// <summary>
			/// Gets or sets the object ID.
			/// </summary>
		public int ArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the view field id.
			/// You will need to pass the ViewFieldID when you are creating a new view that 
			/// uses a subset of the Virtual Fields for the Multi Object and Single Object 
			/// Association fields.
			/// You will need to call the Object manager read method to return the 
			/// UpdatedView.ViewFields object which will have the ViewFieldID value the fields 
			/// you will need to pass to the CreateRequest.View.Fields value.		
			/// </summary>
		public int ViewFieldID { get; set; }
			/// <summary>
			/// Gets or sets the Guids for the object.
			/// </summary>
		public List<Guid> Guids { get; set; }
			/// <summary>
			/// Gets or sets the Name for the object.
			/// </summary>
		public string Name { get; set; }
	}
}
