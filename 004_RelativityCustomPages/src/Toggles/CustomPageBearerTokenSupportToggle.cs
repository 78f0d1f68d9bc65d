/*
 * Bearer-token support switch, on by default; ConnectionHelper reads it.
 */
namespace Relativity.CustomPages.Toggles
{
    using Relativity.Toggles;

    [DefaultValue(true)]
    internal class CustomPageBearerTokenSupportToggle : IToggle
    {
    }
}
