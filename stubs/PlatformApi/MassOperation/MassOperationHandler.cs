// Stands in for the platform's mass-operation handler base class.
using System;
using System.Collections.Generic;
using kCura.EventHandler;

namespace kCura.MassOperationHandlers
{
    public abstract class MassOperationHandler
    {
        /// <summary>Set by the platform before the first call.</summary>
        public Helper Helper { get; set; }

        /// <summary>The artifact ids of the batch DoBatch works on; the platform sets it per batch.</summary>
        public List<int> BatchIDs { get; set; }

        /// <summary>Items done so far in the whole operation.</summary>
        public int Count { get; private set; }

        public event Action<string> StatusChanged;

        /// <summary>Raised with the running count after each increment.</summary>
        public event Action<int> CountChanged;

        public abstract Response ValidateSelection();
        public abstract Response ValidateLayout();
        public abstract Response PreMassOperation();
        public abstract Response DoBatch();
        public abstract Response PostMassOperation();

        public void ChangeStatus(string status)
        {
            StatusChanged?.Invoke(status);
        }

        /// <summary>Adds the given number of finished items to the running count.</summary>
        public void IncrementCount(int count)
        {
            Count += count;
            CountChanged?.Invoke(Count);
        }
    }
}
