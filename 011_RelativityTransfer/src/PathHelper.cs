using System;
using System.IO;

namespace Relativity.Transfer
{
  /// <summary>
  ///  Helper class for the paths.
  /// </summary>
  public static class PathHelper
  {
    /// <summary>
    /// Max length of a full path supported by the system.
    /// </summary>
    public const int MaxSupportedPathLength = 248;

    /// <summary>
    /// Total truncated length of a string displayed in the client.
    /// </summary>
    public const int MaxDisplayedPathLength = 200;

    /// <summary>
    /// Represents a UNC path signature.
    /// </summary>
    public static readonly string UncSignature = string.Empty.PadLeft(2, Path.DirectorySeparatorChar);

    /// <summary>
    /// Represents a Unix path signature.
    /// </summary>
    public static readonly string UnixSignature = '/'.ToString();

    /// <summary>
    /// The 12 characters are kept in reserve so a name can still be appended to a path of the
    /// supported length; 248 + 12 = 260, the Windows MAX_PATH limit.
    /// </summary>
    private const int WindowsAppendFileNameLength = 12; // server\share\filename.123 (null terminated)
    private const int WindowsMaxPathLength = 260;
    private const char WindowsPathSeparator = '\\';
    private const char UnixPathSeparator = '/';

    /// <summary>
    ///  Combines two UNC paths.
    /// </summary>
    /// <param name="path1"> Base path. </param>
    /// <param name="path2"> Path to combine with <paramref name="path1"/> </param>
    /// <returns> Result of concatenation of two UNC paths. </returns>
    /// <example>
    ///   The example below shows how to combine a UNC path to a remote folder with a relative folder path.
    ///   <code language="cs">
    /// <![CDATA[
    ///   string path = "\\\\files.example\\share\\";
    ///   string addPath = "\\temp\\DocumentRoot";
    ///   // Produces: "\\\\files.example\\share\\temp\\DocumentRoot"
    ///   string result = PathHelper.CombineUnc(path, addPath);
    ///  ]]></code>
    /// </example>
    public static string CombineUnc(string path1, string path2)
    {
      // Both parts are required, so an empty string is rejected the same way as null.
      if (string.IsNullOrEmpty(path1))
      {
        throw new ArgumentNullException(nameof(path1));
      }

      if (string.IsNullOrEmpty(path2))
      {
        throw new ArgumentNullException(nameof(path2));
      }

      // Either part may come in as a file URI; it is converted to a local path before any slash
      // trimming.
      PathHelper.NormalizePath(ref path1);
      PathHelper.NormalizePath(ref path2);

      // Separators are trimmed on both sides of the join, because Path.Combine would return path2
      // unchanged if it started with a separator and so drop path1.
      path1 = PathHelper.TrimTrailingSlash(path1);
      path2 = PathHelper.TrimLeadingSlash(path2);

      return Path.Combine(path1, path2);
    }

    /// <summary>
    ///  Combines a UNIX path with an item.
    /// </summary>
    /// <param name="path"> Base path. </param>
    /// <param name="item"> Item to combine with <paramref name="path"/> </param>
    /// <returns> Result of concatenation of path and item. </returns>
    /// <example>
    ///   The example below shows how to combine a unix path with a file.
    ///   <code language="cs">
    /// <![CDATA[
    ///   string path = "/sleepy/happy/grumpy/";
    ///   string addPath = "snow_white.txt";
    ///   // Produces: "/sleepy/happy/grumpy/snow_white.txt"
    ///   string result = PathHelper.CombineUnix(path, addPath);
    ///  ]]></code>
    /// </example>
    public static string CombineUnix(string path, string item)
    {
      // Only the base path is checked; an empty item gives a result ending in a single slash, such
      // as "/a/".
      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentNullException(nameof(path));
      }

      // NormalizeUnixPath always returns a leading slash and no trailing one, so exactly one slash
      // separates the two parts: "a/b/" and "c.txt" give "/a/b/c.txt".
      return $"{NormalizeUnixPath(path)}/{item}";
    }

    /// <summary>
    ///  Determines whether path represents the UNC path signature.
    /// </summary>
    /// <param name="path"> UNC path. </param>
    /// <returns> <value>true</value> in case the specified path is UNC path, otherwise <value>false</value>. </returns>
    /// <example>
    ///   Here is an example of testing if the path is UNC.
    ///   <code language="cs">
    /// <![CDATA[
    ///   //prints "True"
    ///   string path = "\\\\server\\share\\path\\";
    ///   bool output = PathHelper.IsUncPath(path);
    ///   Console.WriteLine(output);
    ///   //prints "False"
    ///   path = "https://media.example/video.mov";
    ///   output = PathHelper.IsUncPath(path);
    ///   Console.WriteLine(output);
    ///  ]]></code>
    /// </example>
    public static bool IsUncPath(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return false;
      }

      PathHelper.NormalizePath(ref path);

      // After normalization the path can no longer be empty here; the check only guards the
      // StartsWith call.
      return !string.IsNullOrEmpty(path) && path.StartsWith(PathHelper.UncSignature, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    ///  Determines whether path represents the Unix path signature.
    /// </summary>
    /// <param name="path"> Unix path. </param>
    /// <returns> <value>true</value> in case the specified path is Unix path, otherwise <value>false</value>. </returns>
    /// <example>
    ///   Example below shows how to define format of the path before setting it for some case.
    ///   <code language="cs">
    /// <![CDATA[
    ///    string path = "d:\\patch_0.1.3.555\\Sources\\Relativity.Transfer.Client";
    ///    string resultPath = null;
    ///    if(!PathHelper.IsUnixPath(path))
    ///    {
    ///        if (Environment.OSVersion.Platform == PlatformID.Win32S || Environment.OSVersion.Platform == PlatformID.Win32Windows || Environment.OSVersion.Platform == PlatformID.Win32NT || Environment.OSVersion.Platform == PlatformID.WinCE)
    ///        {
    ///            resultPath = path;
    ///        }
    ///        else
    ///        {
    ///            resultPath = $"{UnixSignature}{path.Substring(2)}";
    ///            resultPath = resultPath.Replace('\\', '/');
    ///        }
    ///     }
    ///     else
    ///     {
    ///        resultPath = path;
    ///     }
    ///  ]]></code>
    /// </example>
    public static bool IsUnixPath(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return false;
      }

      // Only a leading forward slash counts, so a Windows path written with forward slashes, such
      // as "C:/x", is not treated as a Unix path.
      return !string.IsNullOrEmpty(path) && path.StartsWith(PathHelper.UnixSignature, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    ///  Converts the provided URI to a local path, if it represents a valid URI.
    /// </summary>
    /// <param name="path"> A file or folder path that needs to be checked if URI before use. </param>
    /// <example>
    ///   The example below shows how to convert to the local path if it's necessary in all cases.
    ///   <code language="cs">
    /// <![CDATA[
    ///   // The path will be unchanged.
    ///   string path = "\\\\the.path.to.my.file.mkv";
    ///   PathHelper.NormalizePath(ref path);
    ///   // path = "\\\\the.path.to.my.file.mkv";
    ///   // The path will be converted to the local path.
    ///   path = "file:///C:/the/path/to/my.file.mkv";
    ///   PathHelper.NormalizePath(ref path);
    ///   // path = "C:\\the\\path\\to\\my.file.mkv";
    ///  ]]></code>
    /// </example>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The parameter is validated already.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#", Justification = "Using a reference is preferred for this type of method.")]
    public static void NormalizePath(ref string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return;
      }

      if (!path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
      {
        return;
      }

      // A malformed URI leaves the path unchanged instead of throwing, so callers always get a
      // usable string back.
      try
      {
        Uri uri = new Uri(path, UriKind.RelativeOrAbsolute);
        path = uri.LocalPath;
      }
      catch (ArgumentException)
      {
      }
      catch (UriFormatException)
      {
      }
    }

    /// <summary>
    ///  A helper function to generate a target file path based upon source file path, target folder path, and target file name.
    /// </summary>
    /// <param name="sourcePath"> The source file path. </param>
    /// <param name="targetPath"> The target folder path. </param>
    /// <param name="targetFileName"> The target file name to use instead of the source file path. </param>
    /// <returns> The generated target file path. </returns>
    /// <example>
    ///   The example below shows how to generate target file path for sources and targets of different formats.
    ///   <code language="cs">
    /// <![CDATA[
    ///   string targetFilePathUnix = PathHelper.GetTargetFilePath(@"\\the.path.to\my.file.mkv", "/dev/target/path/to/", @"awesome.file.mkv");
    ///   string targetFilePathUnixAfterSourcePath = PathHelper.GetTargetFilePath(@"\\the.path.to\my.file.mkv", "/dev/target/path/to/", null);
    ///   string targetFilePathWin = PathHelper.GetTargetFilePath(@"\\mnt/source/path/to/my.file.mkv", @"C:\dev\target\path\to\", @"awesome.file.mkv");
    ///   string targetFilePathWinAfterSourcePath = PathHelper.GetTargetFilePath(@"\\mnt/source/path/to/my.file.mkv", @"C:\dev\target\path\to\", null);
    ///   string targetFilePathWinAfterFolderPath = PathHelper.GetTargetFilePath(@"//my.file.mkv", @"C:\dev\target\path\to\", null);
    ///   string targetFilePathWinLocalFileProtocol = PathHelper.GetTargetFilePath(@"file://mnt/source/path/to/my.file.mkv", @"C:\dev\target\path\to\", null);
    /// 
    ///   // Result values:
    /// 
    ///   //   targetFilePathUnix = "/dev/target/path/to/awesome.file.mkv"
    ///   //   targetFilePathUnixAfterSourcePath = "/dev/target/path/to/my.file.mkv"
    ///   //   targetFilePathWin = @"C:\dev\target\path\to\awesome.file.mkv"
    ///   //   targetFilePathWinAfterSourcePath = @"C:\dev\target\path\to\my.file.mkv"
    ///   //   targetFilePathWinAfterFolderPath = @"C:\dev\target\path\to\my.file.mkv"
    ///   //   targetFilePathWinLocalFileProtocol = @"C:\dev\target\path\to\my.file.mkv"
    ///  ]]></code>
    /// </example>
    public static string GetTargetFilePath(string sourcePath, string targetPath, string targetFileName)
    {
      // Without a target name the source file name is used, so a source ending in a separator
      // gives an empty name and the result is just the target folder.
      string fileNameToUse = !string.IsNullOrEmpty(targetFileName) ? targetFileName : Path.GetFileName(sourcePath);
      // The target decides the joining style: a leading "/" gives Unix-style joining, anything
      // else goes through Path.Combine.
      return PathHelper.IsUnixPath(targetPath) ? PathHelper.CombineUnix(targetPath, fileNameToUse) : Path.Combine(targetPath, fileNameToUse);
    }

    /// <summary>
    ///  Converts the path to Unix where path is any char.
    /// </summary>
    /// <param name="path"> Path. </param>
    /// <returns> Converted path to Unix path. </returns>
    /// <example>
    ///   The examples below demonstrate how to convert windows path to unix path.
    ///   <code language="cs">
    /// <![CDATA[
    ///   string pathToConvert = "C:\\Windows\\system32";
    ///   string convertedPath = PathHelper.ToUnixPath(pathToConvert);//C:/Windows/system32
    ///   pathToConvert = "C:/Windows/system32";
    ///   convertedPath = PathHelper.ToUnixPath(pathToConvert);//C:/Windows/system32
    ///   pathToConvert = "C:Windows  system32";
    ///   convertedPath = PathHelper.ToUnixPath(pathToConvert);//C:Windows  system32
    /// ]]></code>
    /// </example>
    public static string ToUnixPath(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentNullException(nameof(path));
      }

      // Only separators are swapped; drive letters and spaces are kept, so "C:\a" becomes "C:/a".
      return path.Replace(WindowsPathSeparator, UnixPathSeparator);
    }

    /// <summary>
    ///  Converts the path to Windows where path is any char.
    /// </summary>
    /// <param name="path"> Path. </param>
    /// <returns> Converted path to Windows path. </returns>
    /// <example>
    ///   The examples below demonstrate how to convert unix path to windows path.
    ///   <code language="cs">
    /// <![CDATA[
    ///   string pathToConvert = "C:/home/root";
    ///   string convertedPath = PathHelper.ToWindowsPath(pathToConvert);//C:\home\root
    ///   pathToConvert = "C:\\home\\root";
    ///   convertedPath = PathHelper.ToWindowsPath(pathToConvert);//C:\home\root
    ///   pathToConvert = "C:home root";
    ///   convertedPath = PathHelper.ToWindowsPath(pathToConvert);//C:home root
    ///  ]]></code>
    /// </example>
    public static string ToWindowsPath(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentNullException(nameof(path));
      }

      return path.Replace(UnixPathSeparator, WindowsPathSeparator);
    }

    /// <summary>
    ///  Trims the left-most directory separator.
    /// </summary>
    /// <param name="path"> Directory in format "/AA/" or "//BB/". </param>
    /// <returns> Directory after removing the separator. </returns>
    public static string TrimLeadingSlash(string path)
    {
      // Every leading separator is removed, not just the first, so "//BB/" becomes "BB/".
      if (!string.IsNullOrEmpty(path))
      {
        return path.TrimStart(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
      }

      return string.Empty;
    }

    /// <summary>
    ///  Trims the right-most directory separator.
    /// </summary>
    /// <param name="path"> Directory in format "/AA/" or "/BB//". </param>
    /// <returns> Directory after removing the separator. </returns>
    public static string TrimTrailingSlash(string path)
    {
      // Every trailing separator is removed, so "/BB//" becomes "/BB"; a path made of separators
      // only, such as "/", becomes empty.
      if (!string.IsNullOrEmpty(path))
      {
        return path.TrimEnd(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
      }

      return string.Empty;
    }

    /// <summary>
    ///  Returns the relative path of the provided file with the file name removed. If provided path is empty, it will return a forward slash as the default relative path. If no relative path is found in the file provided, it will return a forward slash as the default relative path.
    /// </summary>
    /// <param name="file"> The file for which to return the relative path. </param>
    /// <returns> The directory portion of the file path. </returns>
    /// <example>
    ///   Find the relative path
    ///   <code language="cs">
    /// <![CDATA[
    ///   string path = PathHelper.GetRelativePathDirectory("/relative-path/to/the/folder/file.txt");
    ///   // path = "/relative-path/to/the/folder";
    ///   path = PathHelper.GetRelativePathDirectory("relative-path/to/the/folder/");
    ///   // path = "relative-path/to/the/folder"
    ///   path = PathHelper.GetRelativePathDirectory("/relative-path/to/the/folder/");
    ///   // path = "/relative-path/to/the/folder"
    ///   path = PathHelper.GetRelativePathDirectory("/relative-path/to/the/folder/file");
    ///   // path = "/relative-path/to/the/folder"
    ///   path = PathHelper.GetRelativePathDirectory("/relative-path/to/the/folder");
    ///   // path = "/relative-path/to/the"
    ///   path = PathHelper.GetRelativePathDirectory("file.txt");
    ///   // path = "/"
    ///   path = PathHelper.GetRelativePathDirectory("relative-path/");
    ///   // path = "relative-path"
    ///   path = PathHelper.GetRelativePathDirectory("/");
    ///   // path = "/"
    ///   path = PathHelper.GetRelativePathDirectory("folder");
    ///   // path = "/"
    ///   path = PathHelper.GetRelativePathDirectory("");
    ///   // path = "/"
    ///  ]]></code>
    /// </example>
    public static string GetRelativePathDirectory(string file)
    {
      if (string.IsNullOrEmpty(file))
      {
        return PathHelper.UnixSignature;
      }

      // The search goes backwards for the last forward slash only; backslashes are not treated as
      // separators.
      int i = file.Length;
      while (--i >= 0)
      {
        if (file[i] == PathHelper.UnixPathSeparator)
        {
          break;
        }
      }

      // i is -1 when no slash was found and 0 when the only slash is the first character; both
      // cases mean there is no directory part, so "/" is returned.
      if (i < 1)
      {
        return PathHelper.UnixSignature;
      }
      else
      {
        // The slash itself is left out: "a/b/c.txt" gives "a/b", and "a/b/" gives "a/b".
        return file.Substring(0, i);
      }
    }

    /// <summary>
    ///  Normalizes Unix paths by making sure any Windows directory separators are converted to Unix specific. There must be a leading forward slash and a trailing forward slash removed from the path to be considered valid.
    /// </summary>
    /// <param name="path"> A string that will be defaulted to forward slash if string is empty. </param>
    /// <returns> Normalized path </returns>
    /// <example>
    ///   Normalize Path example for path '/test/path' 
    ///   <code language="cs">
    /// <![CDATA[
    ///   string path = PathHelper.NormalizeUnixPath("relative-path");
    ///   // path = "/relative-path";
    ///   path = PathHelper.NormalizeUnixPath("relative-path/");
    ///   // path = "/relative-path";
    ///   path = PathHelper.NormalizeUnixPath("/relative-path/");
    ///   // path = "/relative-path";
    ///   path = PathHelper.NormalizeUnixPath("relative-path/to/the/folder");
    ///   // path = "/relative-path/to/the/folder";
    ///   path = PathHelper.NormalizeUnixPath("relative-path/to/the/folder/");
    ///   // path = "/relative-path/to/the/folder";
    ///   path = PathHelper.NormalizeUnixPath("/relative-path/to/the/folder/");
    ///   // path = "/relative-path/to/the/folder";
    ///   path = PathHelper.NormalizeUnixPath("/");
    ///   // path = "/" 
    ///   path = PathHelper.NormalizeUnixPath("");
    ///   // path = "/"
    ///   path = PathHelper.NormalizeUnixPath(null);
    ///   // path = "/"
    ///  ]]></code>
    /// </example>
    public static string NormalizeUnixPath(string path)
    {
      if (!string.IsNullOrEmpty(path))
      {
        // Backslashes are converted first, so the trimming below also removes leading and trailing
        // backslashes.
        path = ToUnixPath(path);
        path = path.TrimStart(UnixPathSeparator);
        path = path.TrimEnd(UnixPathSeparator);
      }

      // Null, empty and all-slash inputs all end up as "/" here, because the trimming leaves an
      // empty string before the slash is added.
      return $"{UnixPathSeparator}{path}";
    }

    /// <summary>
    /// Checks the path and outputs a long-path compatible path if needed.
    /// </summary>
    /// <param name="path">Input path to check.</param>
    /// <returns>A path that will be compatible with long-path handling by Windows.</returns>
    internal static string CheckAddLongPathPrefix(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return path;
      }

      // don't mangle already mangled paths.
      if (path.StartsWith(@"\\?\", StringComparison.OrdinalIgnoreCase))
      {
        return path;
      }

      // Paths up to 248 characters are returned without the prefix, so the leading "\\?\" is only
      // added once the supported length is passed.
      if (path.Length <= MaxSupportedPathLength)
      {
        return path;
      }

      return ForceAddLongPathPrefix(path);
    }

    /// <summary>
    /// Checks and adds long-path prefix regardless of the path length.
    /// This is needed to support Server-2012 and /certain edge-cases.
    /// </summary>
    /// <param name="path">input path to check.</param>
    /// <returns>A long-path compatible path.</returns>
    internal static string ForceAddLongPathPrefix(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return path;
      }

      if (path.StartsWith(@"\\?\", StringComparison.OrdinalIgnoreCase))
      {
        return path;
      }

      // A UNC path "\\server\share" takes the form "\\?\UNC\server\share"; the two leading
      // backslashes are replaced, not kept.
      if (path.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
      {
        // This check must follow the "\\?\" check above, because that prefix also starts with two
        // backslashes.
        return @"\\?\UNC\" + path.Substring(2);
      }

      return @"\\?\" + path;
    }

    /// <summary>
    /// Undoes ForceAddLongPathPrefix: "\\?\UNC\server\share" gives "\\server\share", and "\\?\C:\x"
    /// gives "C:\x".
    /// </summary>
    internal static string ForceRemoveLongPathPrefix(this string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return path;
      }

      if (!path.StartsWith(@"\\?\", StringComparison.OrdinalIgnoreCase))
      {
        return path;
      }

      // The UNC form must be tested before the plain prefix; otherwise "\\?\UNC\s" would turn into
      // "UNC\s".
      if (path.StartsWith(@"\\?\UNC\", StringComparison.OrdinalIgnoreCase))
      {
        return @"\\" + path.Substring(@"\\?\UNC\".Length);
      }

      // This is the length of the "\\?\" prefix.
      const int windowsLongPathPrefix = 4;
      return path.Substring(windowsLongPathPrefix);
    }
  }
}
