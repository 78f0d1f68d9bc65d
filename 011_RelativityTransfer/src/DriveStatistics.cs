using System.IO;

namespace Relativity.Transfer
{
    /// <summary>
    /// Holds the statistics of a hard drive found on the machine.
    /// </summary>
    internal class DriveStatistics
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriveStatistics"/> class.
        /// </summary>
        /// <param name="driveType">Type of the drive.</param>
        /// <param name="driveName">Name of the drive.</param>
        /// <param name="totalSpace">Total size of drive.</param>
        /// <param name="totalFreeSpace">Total free space of the drive.</param>
        /// <param name="errorMessage">Optional error message that occurred during drive information collection.</param>
        public DriveStatistics(DriveType driveType, string driveName, long totalSpace, long totalFreeSpace, string errorMessage)
        {
            this.DriveType = driveType;
            this.Name = driveName;
            this.TotalSpace = totalSpace;
            this.TotalFreeSpace = totalFreeSpace;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets the type of the drive.
        /// </summary>
        public DriveType DriveType { get; }

        /// <summary>
        /// Gets the name of the drive.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// Gets the total space of the drive.
        /// </summary>
        public long TotalSpace { get; }

        /// <summary>
        /// Gets the total free space remaining on the drive.
        /// </summary>
        public long TotalFreeSpace { get; }

        /// <summary>
        /// Gets the percentage of the free space on the drive.
        /// </summary>
        /// <returns>The percent of free space on the drive.</returns>
        public double TotalFreePercent
        {
            // Uses double division, so 25 GB free of 100 GB gives 25.0. A TotalSpace of zero, as
            // stored for drives that failed to read, gives NaN or infinity rather than an
            // exception.
            get { return ((double)this.TotalFreeSpace / this.TotalSpace) * 100; }
        }
    }
}
