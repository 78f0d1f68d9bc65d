/*
 * Distinguishes local from external protocols, with explicit values 0 and 1.
 */
namespace Relativity.Services.Security.Models
{
    public enum ProtocolType
    {
		Local = 0,

		External = 1
    }
}
