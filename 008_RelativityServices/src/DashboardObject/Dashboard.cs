using System;

namespace Relativity.Services.DashboardObject
{
	using System.ServiceModel;
	using Relativity.Services;
	using Relativity.Services.ObjectType;
	using Relativity.Services.RelativityApplication;

	/// <summary>
	///     Used as a response for retrieval of an object or objects.  Contains basic information about the object as well as all of the properties for that object.
	/// </summary>
	public class Dashboard : DashboardRef
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="Dashboard" /> class.
		/// </summary>
		public Dashboard() : base()
		{
		}

		/// <summary>
		///     Gets or sets the DashboardData.
		/// </summary>
		public string DashboardData { get; set; }

		/// <summary>
		///     Gets or sets the order of the dashboard within result sets.
		/// Objects with null value for order will appear at the bottom of the list in default browser order.
		/// </summary>
		public Nullable<int> Order { get; set; }

		/// <summary>
		///     Gets or sets the associated object type that this dashboard is attached to.
		/// </summary>
		public int AssociatedObjectType { get; set; }

		/// <summary>
		///    Gets or sets the collection of relativity applications sitting on this dasbhoard
		/// </summary>
		public int[] RelativityApplications { get; set; }
	}
}
