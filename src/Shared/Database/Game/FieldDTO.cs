/*
 * Holds one Field master row and gives lowercase read-only views of its id, name and trap list.
 */
using System.Collections.Generic;
using System.Linq;
namespace Shared.Database.Game
{
    public class FieldDTO : MasterVO
    {
        public int Id;
        public string Name;

        /// <summary>Comma-separated stage content ids whose field gets its traps.</summary>
        public string ExistingTrap;

        public int fieldId => Id;
        public string name => Name;
        /// <summary>
        /// Reparses on every read: a null or empty string gives an empty list, and "3,7" gives [3,
        /// 7].
        /// </summary>
        public List<int> existingTrap => string.IsNullOrEmpty(ExistingTrap) ? new List<int>() : ExistingTrap.Split(',').Select(int.Parse).ToList();
    }
}
