/*
 * Writes a security event message with property values and checks whether an email counts as
 * sensitive.
 */
namespace Relativity.API
{
    public interface IMonitorSecurityEvents
    {
        void WriteEvent(string message, params object[] propertyValues);

        bool IsSensitiveEmail(string email);
    }
}
