/*
 * Declares PlayerBaseDTO, a BaseDTO subclass with no members of its own.
 */
namespace Shared.Database
{
    public class PlayerBaseDTO : BaseDTO
    {
    }
}
