/*
 * Search scope values 0 to 2; EntireCase is zero, so it is the default.
 */
using System.ServiceModel;

namespace Relativity.Services.Search
{
    public enum ScopeType
    {
        EntireCase = 0,

        Folders = 1,

        Subfolders = 2
    }
}
