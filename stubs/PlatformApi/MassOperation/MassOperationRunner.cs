// Stands in for the platform's mass-operation job: the order in which it calls a handler.
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.EventHandler;

namespace kCura.MassOperationHandlers
{
    public static class MassOperationRunner
    {
        /// <summary>
        /// With a helper for the workspace, calls ValidateSelection, ValidateLayout, PreMassOperation, DoBatch once per batch of ids and
        /// PostMassOperation, stopping at the first response without Success, which it returns.
        /// </summary>
        public static Response Run(MassOperationHandler handler, int workspaceId, IList<int> ids, int batchSize, Action<string, Response> stepDone)
        {
            handler.Helper = new Helper(workspaceId);
            var steps = new List<KeyValuePair<string, Func<Response>>>
            {
                new KeyValuePair<string, Func<Response>>("ValidateSelection", handler.ValidateSelection),
                new KeyValuePair<string, Func<Response>>("ValidateLayout", handler.ValidateLayout),
                new KeyValuePair<string, Func<Response>>("PreMassOperation", handler.PreMassOperation)
            };
            for (int i = 0; i < ids.Count; i += batchSize)
            {
                List<int> batch = ids.Skip(i).Take(batchSize).ToList();
                steps.Add(new KeyValuePair<string, Func<Response>>("DoBatch", () => { handler.BatchIDs = batch; return handler.DoBatch(); }));
            }
            steps.Add(new KeyValuePair<string, Func<Response>>("PostMassOperation", handler.PostMassOperation));

            Response response = null;
            foreach (var step in steps)
            {
                response = step.Value();
                stepDone?.Invoke(step.Key, response);
                if (!response.Success)
                    break;
            }
            return response;
        }
    }
}
