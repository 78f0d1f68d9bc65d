/*
 * Sorts groups into disabled and enabled lists, with a last-modified time.
 */
using Relativity.Services.Group;
using System;
using System.Collections.Generic;

namespace Relativity.Services.Permission
{
	public class GroupSelector
	{
		/// <summary>
		/// Both lists start empty, and LastModified starts at DateTime.MinValue rather than the
		/// current time.
		/// </summary>
		public GroupSelector()
		{
			DisabledGroups = new List<GroupRef>();
			EnabledGroups = new List<GroupRef>();
			LastModified = DateTime.MinValue;
		}

		public List<GroupRef> DisabledGroups { get; set; }
		public List<GroupRef> EnabledGroups { get; set; }
		public DateTime LastModified { get; set; }
	}
}
