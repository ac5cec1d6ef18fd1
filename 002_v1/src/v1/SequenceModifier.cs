/*
 * Names the two operators, addition and multiplication, that a sequence modifier may use.
 */
namespace v1
{
    public class SequenceModifier
    {
        public SequenceModifier()
        {
        }

        public enum Operator
        {
            Plus,
            Multiply
        }
    }
}
