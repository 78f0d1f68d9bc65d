/*
 * Turns a value into a UserRef: an existing UserRef is returned as is, while an ExpandoObject
 * supplies an optional ArtifactID and Name.
 */
using System.Dynamic;
using Relativity.Kepler.Serialization;
using Relativity.Services.Exceptions;
using Relativity.Services.User;

namespace Relativity.Services.Serialization
{
	public class UserRefHelper : IUserRefHelper
	{
		public UserRef DeserializeUserRef(object value)
		{
			UserRef userRef = value as UserRef;
			if (userRef == null)
			{
				System.Int32 artifactId = 0;
				System.String name = string.Empty;
				if (value is ExpandoObject)
				{
					dynamic model = value;
					if (TransformHelpers.ExpandoContainsKey(model, "ArtifactID"))
					{
						artifactId = TransformHelpers.ObjectAsLongToInt(model.ArtifactID, "ArtifactID");
					}
					if (TransformHelpers.ExpandoContainsKey(model, "Name"))
					{
						name = model.Name.ToString();
					}
				}

				// Any other input, or an expando with an ID below 1 and no name, throws; an ID of
				// 0 with a non-empty name still passes.
				if (artifactId < 1 && string.IsNullOrEmpty(name))
				{
					throw new ServiceSerializationException("Could not deserialize UserRef");
				}

				userRef = new UserRef { ArtifactID = artifactId, Name = name };
			}

			return userRef;
		}
	}
}
