// Stands in for the platform's install step that runs an application's post-install handlers.
using System;
using System.Collections.Generic;
using System.Reflection;
using kCura.EventHandler.CustomAttributes;

namespace kCura.EventHandler
{
    public static class PostInstallRunner
    {
        /// <summary>
        /// Runs the post-install handlers in order, each with a helper for the workspace. A handler
        /// marked RunOnce(true) runs only on the application's first install into the workspace.
        /// Returns the response of each handler that ran.
        /// </summary>
        public static List<KeyValuePair<Type, Response>> Run(IEnumerable<Type> handlers, int workspaceId, bool firstInstall)
        {
            var results = new List<KeyValuePair<Type, Response>>();
            foreach (Type type in handlers)
            {
                var runOnce = type.GetCustomAttribute<RunOnceAttribute>();
                if (runOnce != null && runOnce.Value && !firstInstall)
                    continue;
                var handler = (PostInstallEventHandler)Activator.CreateInstance(type);
                handler.Helper = new Helper(workspaceId);
                results.Add(new KeyValuePair<Type, Response>(type, handler.Execute()));
            }
            return results;
        }
    }
}
