/*
 * A field reference whose Name hides the base member and always returns "Security"; code that
 * holds it typed as FieldRef reads the base Name instead.
 */
namespace Relativity.Services.Field
{
    public class SecurityFieldRef : FieldRef
    {
        public const string SECURITY_FIELD_NAME = "Security";
        public new string Name
        {
            get
            {
                return SECURITY_FIELD_NAME;
            }
        }
    }
}
