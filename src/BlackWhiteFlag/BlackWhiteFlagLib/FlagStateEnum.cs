/*
 * Two flag positions, Down being the default zero value.
 */
namespace BlackWhiteFlag
{
    public enum FlagStateEnum
    {
        Down,
        Up,
    }
}
