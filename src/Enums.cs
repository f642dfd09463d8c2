/// <summary>
/// Enumerations for the game's ad placements, bricks, camera, easing curves, ad events, player,
/// scenes, skins, sounds, tips and windows. All but EaseType and LoopStyle reserve zero for None.
/// Some values are used as positions elsewhere, so their numbers matter.
/// </summary>
public enum ADLocation
{
    None = 0,
    MainWindowBanner = 1,
    GameWindowBanner = 2,
    Revive = 3,
    FreeJewel = 4,
    ShopFreeJewel = 5,
    ResultWindow = 6,
    ExitGame = 7,
}

public enum BrickState
{
    None = 0,
    Pass = 1,
    NotPass = 2,
}

public enum BrickType
{
    None = 0,
    Left = 1,
    Right = 2,
}

public enum CameraState
{
    None = 0,
    Near = 1,
    AwayFrom = 2,
}

public enum EaseType
{
    easeInQuad = 0,
    easeOutQuad = 1,
    easeInOutQuad = 2,
    easeInCubic = 3,
    easeOutCubic = 4,
    easeInOutCubic = 5,
    easeInQuart = 6,
    easeOutQuart = 7,
    easeInOutQuart = 8,
    easeInQuint = 9,
    easeOutQuint = 10,
    easeInOutQuint = 11,
    easeInSine = 12,
    easeOutSine = 13,
    easeInOutSine = 14,
    easeInExpo = 15,
    easeOutExpo = 16,
    easeInOutExpo = 17,
    easeInCirc = 18,
    easeOutCirc = 19,
    easeInOutCirc = 20,
    linear = 21,
    spring = 22,
    easeInBounce = 23,
    easeOutBounce = 24,
    easeInOutBounce = 25,
    easeInBack = 26,
    easeOutBack = 27,
    easeInOutBack = 28,
    easeInElastic = 29,
    easeOutElastic = 30,
    easeInOutElastic = 31,
    punch = 32,
}

public enum EventCode
{
    /// <summary>
    /// These values key the ad callbacks that UIGameWindow, UIMainWindow and UISkinWindow register
    /// on enable and remove on disable.
    /// </summary>
    None = 0,
    Revive = 1,
    FreeJewel = 2,
    ShopFreeJewel = 3,
}

public enum LoopStyle
{
    Once = 0,
    Loop = 1,
    PingPong = 2,
}

public enum PlayerState
{
    /// <summary>
    /// UIGameWindow shows its revive panel while the player is in DieWait, and the main window's
    /// start button sets Idle.
    /// </summary>
    None = 0,
    Idle = 1,
    Jump = 2,
    Die = 3,
    Static = 4,
    DieWait = 5,
}

public enum SceneType
{
    None = 0,
    /// <summary>
    /// ThemeGroup gives its items the values 1 up to its count, and ThemeItem picks its icon at the
    /// value minus one, so CnTech takes the first sprite.
    /// </summary>
    CnTech = 1,
    SnowField = 2,
    StarrySky = 3,
    Timbstone = 4,
    CloundSky = 5,
    /// <summary>
    /// The scene a new save starts on.
    /// </summary>
    First = 1,
}

/// <summary>
/// Saved per skin in the skin status string.
/// </summary>
public enum SkinStatus
{
    None = 0,
    Have = 1,
}

public enum SkinType
{
    None = 0,
    Jewel = 1,
}

public enum SoundType
{
    None = 0,
    Die = 1,
    /// <summary>
    /// Perfect_1 to Perfect_12 map one to one onto SoundControl's twelve perfect clips.
    /// </summary>
    Perfect_1 = 2,
    Perfect_2 = 3,
    Perfect_3 = 4,
    Perfect_4 = 5,
    Perfect_5 = 6,
    Perfect_6 = 7,
    Perfect_7 = 8,
    Perfect_8 = 9,
    Perfect_9 = 10,
    Perfect_10 = 11,
    Perfect_11 = 12,
    Perfect_12 = 13,
    Button = 14,
    FlyOut = 15,
    Jump = 16,
    PassLine = 17,
    UnPerfectDown = 18,
    EatJewel = 19,
}

public enum UITipID
{
    /// <summary>
    /// UIManager finds tips in its dictionary by these IDs and shows ExitGame when the Android exit
    /// call returns zero.
    /// </summary>
    None = 0,
    JewelNotEnough = 1,
    BuySuccess = 2,
    ExitGame = 3,
    FreeJewel = 4,
}

public enum UIWindowID
{
    /// <summary>
    /// UIManager.ChangeWindow shows the window with the given ID and hides every other registered
    /// window.
    /// </summary>
    None = 0,
    MainWindow = 1,
    GameWindow = 2,
    ResultWindow = 3,
    SkinWindow = 4,
}
