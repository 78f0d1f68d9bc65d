namespace Relativity.Services
{
	using System;
	using System.ServiceModel;
	
	/// <summary>
	/// Represents the id and Guids of a artifact type for modification purposes when creating or updating artifacts
	/// </summary>
	internal enum ArtifactType
	{
		/// <summary>
		/// Agent
		/// </summary>
		Agent = 20,

		/// <summary>
		/// Agent Type
		/// </summary>
		AgentType = 35,

		/// <summary>
		/// Batch
		/// </summary>
		Batch = 27,

		/// <summary>
		/// Instance Batching BatchSet
		/// </summary>
		BatchSet = 24,

		/// <summary>
		/// Case
		/// </summary>
		Case = 8,

		/// <summary>
		/// Client
		/// </summary>
		Client = 5,

		/// <summary>
		/// Code
		/// </summary>
		Code = 7,

		/// <summary>
		/// Document
		/// </summary>
		Document = 10,

		/// <summary>
		/// Error
		/// </summary>
		Error = 18,

		/// <summary>
		/// Field
		/// </summary>
		Field = 14,

		/// <summary>
		/// Folder
		/// </summary>
		Folder = 9,

		/// <summary>
		/// Group
		/// </summary>
		Group = 3,

		/// <summary>
		/// Layout
		/// </summary>
		Layout = 16,

		/// <summary>
		/// Matter
		/// </summary>
		Matter = 6,

		/// <summary>
		/// Markup Set
		/// </summary>
		MarkupSet = 22,

		/// <summary>
		/// Object Type
		/// </summary>
		ObjectType = 25,

		/// <summary>
		/// Relativity Script
		/// </summary>
		RelativityScript = 28,

		/// <summary>
		/// Resource Pool
		/// </summary>
		ResourcePool = 31,

		/// <summary>
		/// Resource Server
		/// </summary>
		ResourceServer = 32,

		/// <summary>
		/// Search Index
		/// </summary>
		SearchIndex = 29,

		/// <summary>
		/// Search
		/// </summary>
		Search = 15,

		/// <summary>
		/// Tab
		/// </summary>
		Tab = 23,

		/// <summary>
		/// User
		/// </summary>
		User = 2,

		/// <summary>
		/// View
		/// </summary>
		View = 4,

		/// <summary>
		/// Search Container
		/// </summary>
		SearchContainer = 26,

		/// <summary>
		/// Production Instance
		/// </summary>
		Production = 17,

		/// <summary>
		/// InstanceSetting Instance
		/// </summary>
		InstanceSetting = 42,

		/// <summary>
		/// Credential Artifact
		/// </summary>
		Credential = 43
	}
}
