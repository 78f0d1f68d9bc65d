/*
 * Checks transfer paths against the client's maximum supported path length. The single-path
 * Validate tests the source path first, then a target built from the target directory and file
 * name. A too-long path becomes an error result when the global SkipTooLongPaths setting is on,
 * and a logged PathTooLongException otherwise. The bulk Validate always throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	internal class PathLengthValidator : IPathValidator
	{
		private readonly ClientLimits clientLimits;

		private readonly IFileSystemService fileSystemService;

		private readonly ITransferLog logger;

		public PathLengthValidator(ClientLimits clientLimits, IFileSystemService fileSystemService, ITransferLog log)
		{
			this.fileSystemService = fileSystemService;
			this.clientLimits = clientLimits;
			this.logger = log;
		}

		/// <summary>
		/// The source is checked first, so when both paths are too long only SourcePathTooLong is
		/// reported.
		/// </summary>
		public PathValidationResult Validate(TransferPath transferPath)
		{
			if (transferPath == null)
			{
				throw new ArgumentNullException(nameof(transferPath));
			}

			if (!IsPathValid(transferPath.SourcePath))
			{
				return CreateErrorResult(transferPath, transferPath.SourcePath, PathValidationStatus.SourcePathTooLong);
			}

			string validatedTarget = ResolveTargetPath(transferPath);
			if (!IsPathValid(validatedTarget))
			{
				return CreateErrorResult(transferPath, validatedTarget, PathValidationStatus.TargetPathToLong);
			}

			return PathValidationResult.Ok(transferPath);
		}

		/// <summary>
		/// Copies the search paths into a new list, so appending the target leaves the caller's
		/// sequence unchanged. Null or empty entries, including a null target, are skipped.
		/// SkipTooLongPaths is not consulted here.
		/// </summary>
		public void Validate(IEnumerable<string> searchPaths, string targetPath)
		{
			IList<string> pathsToCheck = searchPaths.ToList();

			pathsToCheck.Add(targetPath);

			foreach (string path in pathsToCheck)
			{
				if (string.IsNullOrEmpty(path) == false && IsPathValid(path) == false)
				{
					string errorMessage = CreateErrorMessage(path);
					throw PathException(errorMessage);
				}
			}
		}

		private PathTooLongException PathException(string errorMessage)
		{
			this.logger.LogError(errorMessage);

			return new PathTooLongException(errorMessage);
		}

		private PathValidationResult CreateErrorResult(TransferPath transferPath, string validatedPath, PathValidationStatus errorStatus)
		{
			string errorMessage = CreateErrorMessage(validatedPath);

			if (GlobalSettings.Instance.SkipTooLongPaths)
			{
				this.logger.LogWarning(errorMessage);

				return PathValidationResult
					.Error(transferPath, errorStatus, errorMessage);
			}

			throw PathException(errorMessage);
		}

		private bool IsPathValid(string path)
		{
			// The limit is inclusive: with a maximum of 10, a 10-character path passes and an
			// 11-character one fails.
			return path.Length <= this.clientLimits.MaxSupportedPathLength;
		}

		private string CreateErrorMessage(string path)
		{
			// The displayed path is truncated, but the reported length is the full one.
			return string.Format(
				CoreStrings.TransferPathProvidedTooLongExceptionMessage,
				path.Truncate(PathHelper.MaxDisplayedPathLength),
				path.Length,
				this.clientLimits.MaxSupportedPathLength);
		}

		/// <summary>
		/// For example, with an empty TargetFileName and a source ending in doc.pdf, the target
		/// becomes TargetPath combined with doc.pdf. With no TargetPath, it becomes just doc.pdf.
		/// </summary>
		private string ResolveTargetPath(TransferPath transferPath)
		{
			string targetFilename;
			if (string.IsNullOrEmpty(transferPath.TargetFileName))
			{
				targetFilename = this.fileSystemService.GetFileName(transferPath.SourcePath);
			}
			else
			{
				targetFilename = transferPath.TargetFileName;
			}

			if (string.IsNullOrEmpty(transferPath.TargetPath))
			{
				return targetFilename;
			}

			return this.fileSystemService.Combine(transferPath.TargetPath, targetFilename);
		}
	}
}
