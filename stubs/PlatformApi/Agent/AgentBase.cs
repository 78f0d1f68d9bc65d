// Stands in for the platform's agent base class (kCura.Agent): the helper and the messages an agent raises.
using System;
using Relativity.API;

namespace kCura.Agent
{
    public abstract class AgentBase
    {
        /// <summary>Set by the agent host before Execute runs.</summary>
        public IAgentHelper Helper { get; set; }

        public abstract string Name { get; }

        public abstract void Execute();

        /// <summary>Raised with (level, message) for each RaiseMessage.</summary>
        public event Action<int, string> MessageRaised;

        /// <summary>Raised with (message, detail) for each RaiseError.</summary>
        public event Action<string, string> ErrorRaised;

        public void RaiseMessage(string message, int level) => MessageRaised?.Invoke(level, message);

        public void RaiseError(string message, string detailMessage) => ErrorRaised?.Invoke(message, detailMessage);
    }
}

namespace kCura.Agent.CustomAttributes
{
    /// <summary>The name the agent host lists the agent type under.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NameAttribute : Attribute
    {
        public NameAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}
