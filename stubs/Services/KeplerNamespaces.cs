// Stands in for the platform's services framework: namespaces the services files import but take no type from.
namespace Relativity.Kepler.Services.Audit
{
}

namespace Relativity.Kepler.Transport
{
}

namespace Relativity.Kepler.Exceptions
{
}
