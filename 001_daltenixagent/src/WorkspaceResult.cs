/*
 * Pairs a workspace's name with its artifact ID.
 */
using System;

namespace daltenix_agent
{
	public class WorkspaceResult
	{
		public String Name { get; set; }
		public int ArtifactID { get; set; }
	}
}
