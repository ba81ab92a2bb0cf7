/*
 * Three empty LineBase subclasses that add no members, so they differ from LineBase only by type.
 */
namespace Formula.Functions
{
    class VOLSTICK : LineBase
    {

    }

    class STICK : LineBase
    {

    }

    class COLORSTICK : LineBase
    {

    }
}
