// Namespaces the files import but take no type from.
namespace Relativity.Services.ObjectType
{
}
