/*
 * Holds two flags: whether inherited security is overwritten and whether the user can edit
 * security.
 */
namespace Relativity.Services.Field
{
    public class SecurityFieldValue
    {
        public bool OverwriteInheritedSecurity { get; set; }
        public bool UserCanEditSecurity { get; set; }
    }
}
