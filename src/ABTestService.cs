/*
 * Exposes A/B-tested feature flags that only this class can set. It also checks whether an A/B
 * test row with a given keyword is active now.
 */
using System;
using System.Linq;
using Shared.Database.Game;

public class ABTestService
{
    #region public write property
    public bool IsDisplayCharaName { get; private set; }
    public bool IsShowCoinEffectAfterFlag { get; private set; }
    public bool IsShowAdTimer { get; private set; }
    public bool IsAutoNextStage { get; private set; }
    public bool IsShowAppOpenAd { get; private set; }
    #endregion
    private bool IsDuringABTest(string key)
    {
        // A row counts only when now lies strictly between its startTime and endTime, and any one
        // matching row is enough.
        return GameService.Database.AbTest.Values.ToList().Exists(e => e.Keyword == key && e.endTime > DateTimeOffset.Now && e.startTime < DateTimeOffset.Now);
    }
}
