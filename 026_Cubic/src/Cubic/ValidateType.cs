/*
 * Pairs an integer value with a name.
 */
namespace Cubic
{
    public class ValidateType
    {
        public int Value { get; set; }      
        public string Name { get; set; }        
    }
}
