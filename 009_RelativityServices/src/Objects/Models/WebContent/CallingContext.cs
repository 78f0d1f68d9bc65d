/*
 * Describes where a call came from: its layout, its referrer string and its page mode.
 */
namespace Relativity.Services.Objects.Models.WebContent
{
    public class CallingContext
    {
        public Models.WebContent.LayoutMetadata Layout { get; set; }

        public string Referrer { get; set; }

        public PageMode PageMode { get; set; }
    }
}
