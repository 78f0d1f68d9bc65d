/*
 * Pairs a field reference with an untyped value, using public fields.
 */
namespace Relativity.Services.Field
{
    public class FieldValuePair
    {
        public FieldRef Field;
        public object Value;
    }
}
