/*
 * Builds one size snapshot for each drive that DriveInfo.GetDrives reports. A drive whose sizes
 * cannot be read is still listed, with zero sizes and a message naming the failure.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Relativity.Transfer
{
    /// <summary>
    /// Provides logic to query the drives from the environment.
    /// </summary>
    internal class DriveStatisticsRepository
    {
        /// <summary>
        /// Gets all the drives from machine.
        /// </summary>
        /// <returns>All the drives found on the machine.</returns>
        public static IEnumerable<DriveStatistics> GetAllDrives()
        {
            List<DriveStatistics> driveInfoList = new List<DriveStatistics>();

            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                long totalSize = 0;
                long totalFreeSpace = 0;
                // "N/A" stays as the message when both sizes are read without error, so the error
                // message is never null.
                string message = "N/A";

                try
                {
                    // Only the three exception types below are caught; any other type still runs
                    // the finally block and then leaves GetAllDrives.
                    totalSize = drive.TotalSize;
                    totalFreeSpace = drive.TotalFreeSpace;
                }
                catch (UnauthorizedAccessException)
                {
                    message = "Access to the drive information is denied";
                }
                catch (DriveNotFoundException)
                {
                    message = "The drive is not mapped or does not exist.";
                }
                catch (IOException)
                {
                    message = "An I/O error occurred (for example, a disk error or a drive was not ready)";
                }
                finally
                {
                    // Adding in finally lists the drive after a successful read and after each
                    // caught error alike.
                    driveInfoList.Add(new DriveStatistics(drive.DriveType, drive.Name, totalSize, totalFreeSpace, message));
                }
            }

            return driveInfoList;
        }
    }
}
