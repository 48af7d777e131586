using System;
using UnityEngine;

namespace AppUtils
{
    /// <summary>
    /// One access log entry: who and when.
    /// </summary>
    public class AccessLogDTO
    {
        public string UserId;
        public DateTimeOffset LoggedAt;

        public static AccessLogDTO Init()
        {
            return new AccessLogDTO { UserId = Social.localUser.id, LoggedAt = GameService.Now };
        }
    }
}
