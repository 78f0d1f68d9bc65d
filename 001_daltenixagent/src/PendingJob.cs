/*
 * Plain record of one queued job: the workspace, the summary artifact it targets, and which of two
 * kinds of work to run.
 */
using System.Data.SqlClient;
using Relativity.API;

namespace daltenix_agent
{
        public class PendingJob
	{
                               public enum JobTypes
                                {
                                        RecalculateMissingDevices=1,
                                        /// <summary>
                                        /// Numbering starts at 1, so this member is 2 and no member
                                        /// has the value 0.
                                        /// </summary>
                                        RunPostLoadAnalysis
                                }

                               public int Workspace;
                               public int SummaryArtifactID;
                               public JobTypes JobType;
	}
}
