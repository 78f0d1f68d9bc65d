namespace Relativity.Transfer
{
	using System;
	using System.IO;

	/// <summary>
	/// A uniquely named directory under the temp path, deleted with its contents on dispose.
	/// </summary>
	public sealed class TempDirectory : IDisposable
	{
		public string Directory { get; private set; }

		public void Create()
		{
			this.Directory = Path.Combine(Path.GetTempPath(), "rtc-" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(this.Directory);
		}

		public void Dispose()
		{
			if (!string.IsNullOrEmpty(this.Directory) && System.IO.Directory.Exists(this.Directory))
			{
				System.IO.Directory.Delete(this.Directory, true);
			}
		}
	}
}
