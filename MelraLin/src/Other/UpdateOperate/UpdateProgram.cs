/*
 * Declares an empty class with no fields or methods.
 */
namespace MelraLin.Other.UpdateOperate
{
    class UpdateProgram
    {
    }
}
