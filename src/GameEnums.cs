/// <summary>
/// Game-wide enumerations for ads, stores, characters, gimmicks, items, UI and settings. Except in
/// DeviceLevel and Direction, members take implicit values from 0 in declaration order. An unset
/// field therefore holds the first member, and inserting or reordering members shifts the integers
/// behind every member after the change.
/// </summary>
public enum AdZone
{
    BannerFooter,
    RectPause,
    RectGameOver,
}

public enum AdsType
{
    None,
    Reward,
    Interstitial,
    Banner,
    Rectangle,
}

public enum AfterGimmickType
{
    Gondora,
    SkiJump,
    Trolley,
    SlopeJump,
    Trampoline,
}

public enum AppStoreType
{
    unspecified,
    googleplay,
    amazon,
    other,
}

public enum AttStatus
{
    AUTHORIZED,
    DENIED,
    OTHER,
    NOT_DETERMINED,
}

public enum AxisOptions
{
    Both,
    Horizontal,
    Vertical,
}

public enum CharacterMovementType
{
    CharacterController,
    NavMeshMoving,
    NavMeshDestination,
    ByCharacterController,
    ByNavMeshAgent,
}

/// <summary>
/// An unset field holds Ready (value 0), not None, which sits at 26.
/// </summary>
public enum CharacterStateType
{
    Ready,
    Normal,
    FallDown,
    Bridge,
    SkateWater,
    Gondora,
    Goal,
    Stair,
    SkateMagma,
    SkiJump,
    GoalNormal,
    CircusMagma,
    Slope,
    Trolley,
    ShortCut,
    NeedleTrap,
    Void,
    Drill,
    Elevator,
    Mowing,
    CarSlope,
    Ship,
    Motorcycle,
    BridgeOnly,
    SlopeJump,
    Trampoline,
    None,
    FieldGimmickLift,
    ReturnStartPosition,
    Fever,
    TS,
    Invincible,
    MuscleStone,
    Magnet,
    ToyRobot,
    TV,
    Default,
    Awaken,
    Weak,
    Gimmick,
    MoveSpecialIdle,
    Walk,
    Skate,
}

public enum ColorEnum
{
    White,
    Green,
}

/// <summary>
/// Values start at 1, so default(DeviceLevel), which is 0, matches no named level; Low &lt; Middle
/// &lt; High compares numerically.
/// </summary>
public enum DeviceLevel
{
    Low = 1,
    Middle = 2,
    High = 3,
}

/// <summary>
/// None is -1, while the default value 0 is Up. Up, Right, Down and Left run clockwise from 0 to 3,
/// so ((int)d + 1) % 4 gives the next clockwise direction: Left (3) becomes Up (0).
/// </summary>
public enum Direction
{
    None = -1,
    Up = 0,
    Right = 1,
    Down = 2,
    Left = 3,
}

public enum GimmickSizeType
{
    S,
    M,
    L,
}

/// <summary>
/// Members share names with CharacterStateType but not values (Bridge is 0 here and 3 there), so
/// casting between the two enums does not map a name to its namesake.
/// </summary>
public enum GimmickType
{
    Bridge,
    SkateWater,
    Stair,
    SkateMagma,
    CircusMagma,
    Slope,
    Drill,
    Elevator,
    Mowing,
    CarSlope,
    Ship,
    Motorcycle,
    BridgeOnly,
    MowingMachinery,
}

public enum GoalGimmickType
{
    Normal,
}

/// <summary>
/// Playing (1) and PLAYING (6) are separate values, and a check against one does not match the
/// other.
/// </summary>
public enum InGameState
{
    Ready,
    Playing,
    Win,
    Lose,
    GoalGimmick,
    START,
    PLAYING,
    Clear,
    GameOver,
    Fever,
}

public enum InterType
{
    None,
    StartGame,
    InGameTimer,
    InGameLeave,
    InGameFlag,
    Clear,
    Lose,
    HomeTimer,
    HomeLeave,
}

public enum ItemType
{
    SpeedUp,
    ShortCut,
    SnowBallPiece,
    NeedleTrap,
    CallOpponent,
    Shoes,
    /// <summary>
    /// Max is 6, one past Shoes, equal to the number of members declared before it.
    /// </summary>
    Max,
}

public enum JoystickType
{
    Fixed,
    Floating,
    Dynamic,
}

public enum NPCStatus
{
    Search,
    Chase,
    Escape,
}

public enum ObjectType
{
    Stage,
    Bg,
    Player,
    Npc,
}

public enum Popup
{
    Common,
    NormalSkinPopup,
    SpecialSkinPopup,
    SelectBoxPopup,
    ItemPopup,
    ConfirmationOfTermsPopup,
    ConfigPopup,
    GDPRConfigPopup,
}

public enum PurchaseType
{
    Note,
    Music,
}

public enum ResultType
{
    TimeOut,
    GameOver,
    Clear,
    Retry,
}

public enum RewardType
{
    None,
    Skip,
    GachaSkin,
    PopupItem,
    GachaItem,
    TreasureKey,
    ClearRoulette,
    PopupSkin,
    BoostStart,
    UnlockSkin,
    LoseCoin,
    SkipLevel,
    SpeedUp,
    ShortCut,
    AD,
    Win,
}

public enum SceneName
{
    None,
    Boot,
    Home,
}

/// <summary>
/// SkinData's nested SkinType lists the same members in the same order, so an int cast maps each
/// member to its namesake.
/// </summary>
public enum SkinType
{
    None,
    Normal,
    Item,
    Special,
}

public enum StageType
{
    Lock,
    Active,
    Clear,
}

public enum VibrateType
{
    None,
    Heavy,
    Medium,
    Selection,
}

public enum WeatherType
{
    Random,
    Morning,
    Evening,
    Night,
    Rain,
}

public enum GameMode
{
    Normal,
    Beginner,
    Lobby,
}

/// <summary>The player's sound setting, as the settings toggle it.</summary>
public enum Sound
{
    Sound,
}

/// <summary>The player's vibration setting, as the settings toggle it.</summary>
public enum Vibe
{
    Vibe,
}

public enum FadeType
{
    NoFade,
}

public enum CharacterAnimationType
{
    Idle,
    Run,
}
