/*
 * Binds the "GoalGimmick" table to GoalGimmickDTO; column setup and row conversion both go
 * straight to the MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class GoalGimmickDAO : MasterDAO<GoalGimmickDTO>
    {
        public override string TableName => "GoalGimmick";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override GoalGimmickDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
