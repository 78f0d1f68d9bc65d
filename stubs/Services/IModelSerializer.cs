// Stands in for the platform's services framework: the contract of a custom wire (de)serializer for a model type.
namespace Relativity.Kepler.Serialization
{
	public interface IModelSerializer<T>
	{
		object TransformForSerialize(T model);

		T TransformForDeserialize(object data);
	}
}
