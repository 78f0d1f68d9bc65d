// Stands in for the platform's hosts: workspace creation, application install and the agent host.
using System;
using System.Linq;
using kCura.Agent;
using kCura.EventHandler;
using kCura.MassOperationHandlers;
using PlatformApi;

namespace PlatformHost
{
    public static class Program
    {
        const string Usage =
            "usage: PlatformHost workspace <id> [name]   create a workspace (and the instance database)\n" +
            "       PlatformHost install <id>            install the application of schema/ into the workspace\n" +
            "       PlatformHost massop <id> <name> <artifact id>...  run a mass operation (e.g. \"Delete Evidence Item\") on objects\n" +
            "       PlatformHost agent                   run the application's agent once, printing what it raises\n" +
            "       PlatformHost delete-workspace <id>   drop a workspace\n" +
            "       PlatformHost user <email> <password> add a user who can sign in (or set the password)";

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
                    case "massop" when args.Length >= 4:
                        return RunMassOperation(int.Parse(args[1]), args[2], args.Skip(3).Select(int.Parse).ToList());
                    case "agent":
                        return RunAgents();
                    case "delete-workspace" when args.Length == 2:
                        Installer.DeleteWorkspace(int.Parse(args[1]));
                        Console.WriteLine("Deleted workspace " + args[1]);
                        return 0;
                    case "user" when args.Length == 3:
                        Users.Add(args[1], args[2]);
                        Console.WriteLine("User " + args[1] + " can sign in");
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
            var handlers = schema.Handlers.Where(h => h[0] == "posthandler").Select(h => Type.GetType(h[2], true));
            bool failed = false;
            foreach (var result in PostInstallRunner.Run(handlers, workspaceId, first))
            {
                failed |= !result.Value.Success;
                Console.WriteLine("[" + result.Key.Name + "] " + (result.Value.Success ? "" : "failed: ") + result.Value.Message);
            }
            return failed ? 1 : 0;
        }

        /// <summary>
        /// Runs the mass operation the application names (by name or guid) on the given artifact ids,
        /// printing each step's response, each status and the running count.
        /// </summary>
        static int RunMassOperation(int workspaceId, string name, System.Collections.Generic.List<int> ids)
        {
            string[] line = AppSchema.LoadDefault().Handlers.FirstOrDefault(h => h[0] == "massoperation"
                && (h[2].Equals(name, StringComparison.OrdinalIgnoreCase) || h[3].Equals(name, StringComparison.OrdinalIgnoreCase)))
                ?? throw new ArgumentException("No mass operation " + name);
            var handler = (MassOperationHandler)Activator.CreateInstance(Type.GetType(line[4], true), true);
            handler.StatusChanged += status => Console.WriteLine("  status: " + status);
            handler.CountChanged += count => Console.WriteLine("  count: " + count);
            Response response = MassOperationRunner.Run(handler, workspaceId, ids, 1000,
                (step, r) => Console.WriteLine(step + ": " + (r.Success ? "success" : "failed") + (string.IsNullOrEmpty(r.Message) ? "" : ": " + r.Message)));
            return response.Success ? 0 : 1;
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
