// Namespaces the files import but take no type from.
namespace Relativity.Services.Exceptions.V1.Validation
{
}

namespace Relativity.Services.Exceptions.V1.ConstraintViolation
{
}

namespace Relativity.Services.FieldHasDependents
{
}

namespace Relativity.Services.FileType
{
}

namespace Relativity.Services.ObjectType
{
}

namespace Relativity.Services.DataContracts.DTOs.UnitOfMeasure
{
}
