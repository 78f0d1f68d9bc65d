// Stands in for the platform's hosts: workspace creation, application install and the agent host.
using System;
using System.Linq;
using kCura.Agent;
using PlatformApi;

namespace PlatformHost
{
    public static class Program
    {
        const string Usage =
            "usage: PlatformHost workspace <id> [name]   create a workspace (and the instance database)\n" +
            "       PlatformHost install <id>            install the application of schema/ into the workspace\n" +
            "       PlatformHost agent                   run the application's agent once, printing what it raises\n" +
            "       PlatformHost delete-workspace <id>   drop a workspace";

        public static int Main(string[] args)
        {
            try
            {
                switch (args.FirstOrDefault())
                {
                    case "workspace" when args.Length >= 2:
                        Installer.CreateWorkspace(int.Parse(args[1]), args.Length > 2 ? args[2] : "Workspace " + args[1]);
                        Console.WriteLine("Created workspace " + args[1]);
                        return 0;
                    case "install" when args.Length == 2:
                        return Install(int.Parse(args[1]));
                    case "agent":
                        return RunAgents();
                    case "delete-workspace" when args.Length == 2:
                        Installer.DeleteWorkspace(int.Parse(args[1]));
                        Console.WriteLine("Deleted workspace " + args[1]);
                        return 0;
                    default:
                        Console.Error.WriteLine(Usage);
                        return 2;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Failed: " + e.Message);
                return 1;
            }
        }

        static int Install(int workspaceId)
        {
            AppSchema schema = AppSchema.LoadDefault();
            bool first = Installer.InstallApplication(workspaceId, schema);
            Console.WriteLine((first ? "Installed " : "Updated ") + schema.ApplicationName + " in workspace " + workspaceId);
            return 0;
        }

        /// <summary>Creates each agent class the application names, gives it a helper and calls Execute once.</summary>
        static int RunAgents()
        {
            bool failed = false;
            foreach (string[] line in AppSchema.LoadDefault().Handlers.Where(h => h[0] == "agent"))
            {
                var agent = (AgentBase)Activator.CreateInstance(Type.GetType(line[3], true));
                agent.Helper = new AgentHelper();
                agent.MessageRaised += (level, message) => Console.WriteLine("[" + agent.Name + "] message (level " + level + "): " + message);
                agent.ErrorRaised += (message, detail) =>
                {
                    failed = true;
                    Console.WriteLine("[" + agent.Name + "] error: " + message + "\n  detail: " + detail);
                };
                agent.Execute();
            }
            return failed ? 1 : 0;
        }
    }
}
