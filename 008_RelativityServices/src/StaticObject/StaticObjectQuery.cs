namespace Relativity.Services.StaticObject
{
    /// <summary>
    /// A data container representing a query about items on the queue.
    /// </summary>
    public class StaticObjectQuery
    {
        /// <summary>
        /// A SQL "where clause" suffixed statement.
        /// </summary>
        public string Condition { get; set; }
    }
}
