/*
 * Identifies an application by artifact ID, by a list of GUIDs or by name.
 */
using System;
using System.Collections.Generic;

namespace Relativity.Services.RelativityApplication
{
	public class RelativityApplicationRef
	{
		public RelativityApplicationRef()
		{
			Guids = new List<Guid>();
		}

		public RelativityApplicationRef(int artifactID)
		{
			ArtifactID = artifactID;
            Guids = new List<Guid>();
        }

		/// <summary>
		/// Keeps the caller's list itself, so a null argument leaves Guids null and later changes
		/// to that list show here; the other constructors start with an empty list.
		/// </summary>
		public RelativityApplicationRef(List<Guid> guids)
		{
			Guids = guids;
		}

		public RelativityApplicationRef(string name)
		{
			Name = name;
			Guids = new List<Guid>();
		}

		public int ArtifactID
		{
			get;
			set;
		}

		public List<Guid> Guids
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}
	}
}
