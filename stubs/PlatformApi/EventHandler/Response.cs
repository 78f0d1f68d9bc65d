// Stands in for the platform's event-handler result (kCura.EventHandler.Response).
namespace kCura.EventHandler
{
    public class Response
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
