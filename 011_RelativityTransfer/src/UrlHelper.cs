using System;

namespace Relativity.Transfer
{
    /// <summary>
    /// Methods to help with <see cref="Uri"/> objects.
    /// </summary>
    internal static class UrlHelper
    {
        /// <summary>
        /// Combine a URL with a given value. The value is appended to the URL.
        /// </summary>
        /// <param name="url">The URL that serves as the starting point for the operation.</param>
        /// <param name="value">The part that complements the URL or which is combined with the URL to form the absolute uri.</param>
        /// <returns>The combined URL.</returns>
        public static Uri Combine(Uri url, string value)
        {
            if (url == null)
            {
                throw new ArgumentNullException(nameof(url));
            }

            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(nameof(value));
            }

            string fullUri = $"{url.ToString().TrimEnd('/')}/";
            // Value must be relative; an absolute value throws when the Uri is built.
            return new Uri(new Uri(fullUri), new Uri(value, UriKind.Relative));
        }
    }
}
