namespace Shared.Database
{
    /// <summary>
    /// Base of the master-data rows, which come from the master JSON.
    /// </summary>
    public class MasterVO : BaseDTO
    {
    }
}
