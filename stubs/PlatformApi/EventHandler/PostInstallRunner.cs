// Stands in for the platform's install step that runs an application's post-install handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using kCura.EventHandler.CustomAttributes;

namespace kCura.EventHandler
{
    public static class PostInstallRunner
    {
        /// <summary>
        /// Runs every post-install handler found in the assemblies with the given helper, in name order.
        /// A handler marked RunOnce(true) runs only on the application's first install into the workspace.
        /// Returns each handler's response by type name.
        /// </summary>
        public static List<KeyValuePair<string, Response>> Run(IEnumerable<Assembly> assemblies, Helper helper, bool firstInstall)
        {
            var results = new List<KeyValuePair<string, Response>>();
            var types = assemblies.SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(typeof(PostInstallEventHandler)) && !t.IsAbstract)
                .OrderBy(t => t.FullName);
            foreach (Type type in types)
            {
                var runOnce = type.GetCustomAttribute<RunOnceAttribute>();
                if (runOnce != null && runOnce.Value && !firstInstall)
                    continue;
                var handler = (PostInstallEventHandler)Activator.CreateInstance(type);
                handler.Helper = helper;
                results.Add(new KeyValuePair<string, Response>(type.FullName, handler.Execute()));
            }
            return results;
        }
    }
}
