/// <summary>
/// Declares shared callback delegate shapes and the enums the game uses for weapons, animation
/// clips, character and game states, modes, purchasable items and ad settings, plus an
/// event-listener interface. Most of the enums take implicit sequential values, so each member's
/// integer depends on its declaration order, and inserting or reordering members changes those
/// integers.
/// </summary>
public delegate void Callback();
public delegate void CallbackNoRet<T>(T arg1);
/// <summary>
/// This Callback&lt;T&gt; returns the same type it takes, while CallbackNoRet&lt;T&gt; returns
/// nothing; C# treats the non-generic Callback and each generic arity as distinct types.
/// </summary>
public delegate T Callback<T>(T arg1);
public delegate void Callback<T,U>(T arg1, U arg2);
public delegate void Callback<T,U,V>(T arg1, U arg2, V arg3);

public enum GType
{
    GTAK47,GTM4,GTSNIPER,GTKNIFE
}

public enum GUNS
{
    /// <summary>
    /// Members 0 to 9 are contiguous, but M3 jumps to 17, so counting up from 0 never reaches M3,
    /// and 10 to 16 name no member.
    /// </summary>
    M16=0,AWP=1,AK47=2,SL8G=3,AS50=4,M400=5,WA2000=6,deagle=7,BOMB=8,NULL=9,M3=17
}

public enum RELOAD
{
/// <summary>
/// None is 0, the default of an unset field; DIE, IDLE, FIGHTING, HIDE, FINDINGPLAYER and
/// READYFIGHT also start with None.
/// </summary>
None,
Run_Reload_AK47,
Stand_Reload_AK47,
Crouch_Reload_AK47,
Run_Reload_ShotGun,
Stand_Reload_ShotGun,
Crouch_Reload_ShotGun
}

public enum ZType
{
    Zombie1,
    Zombie2,
    Boss
}

public enum ZMB
{
    Zombie,
    MediumBoss,
    Boss
}

public enum DIE
{
    None,
    Die_Crouch_AK47,
    Die_Crouch_ShotGun,
    Die_FrontDown,
    Die_BackDown,
    Die_LeftDown,
    Die_RightDown
}
public enum IDLE
{
    None,
    Walk_Free,
    Idle_Stand1,
    Idle_Stand2_ShotGun,
    RUN_ShotGun,
    Walk_Free2,
    Idle_Stand12,
    Walk_Free_AK47,
    /// <summary>
    /// The same member name has unrelated values in different enums: RUN_AK47 is 8 here, 5 in
    /// FIGHTING and 2 in HIDE.
    /// </summary>
    RUN_AK47
}
public enum FIGHTING
{
    None,
    Hide_Stand_Walk_AK47,
    Hide_Stand_Walk_ShotGun,
    Walk_ShootFront_AK47,
    Run_ShootFront_AK47,
    RUN_AK47,
    Stand_ShootFront_AK47,
    Crouch_ShootFront_AK47,
    Walk_ShootFront_ShotGun,
    Run_ShootFront_ShotGun,
    RUN_ShotGun,
    Stand_ShootFront_ShotGun,
    Crouch_ShootFront_ShotGun,
    Walk_ShootUp_Ak47,
    Run_ShootUp_AK47,
    /// <summary>
    /// RUN_AK472 (15) and RUN_ShotGun2 (20) are separate members, distinct from RUN_AK47 (5) and
    /// RUN_ShotGun (10).
    /// </summary>
    RUN_AK472,
    Stand_ShootUp_AK47,
    Crouch_ShootUp_Ak47,
    Walk_ShootUp_ShotGun,
    Run_ShootUp_ShotGun,
    RUN_ShotGun2,
    Stand_StootUp_ShotGun,
    Crouch_ShootUp_ShotGun
}

public enum HIDE
{
    None,
    Hide_Stand_Walk_AK47,
    RUN_AK47,
    Hide_Stand_Walk_ShotGun,
    RUN_ShotGun
}
/// <summary>
/// Lists the same members in the same order as HIDE, so an integer cast between the two keeps the
/// member name.
/// </summary>
public enum FINDINGPLAYER
{
    None,
    Hide_Stand_Walk_AK47,
    RUN_AK47,
    Hide_Stand_Walk_ShotGun,
    RUN_ShotGun
}

public enum READYFIGHT
{
    None,
    Idle_Crouch_AK47,
    Idle_Stand_AK47,
    Hide_Stand_Idle_AK47,
    Idle_Crouch_ShotGun,
    Idle_Stand_ShotGun,
    Hide_Stand_Idle_ShotGun
}


public enum GunType
{
    AK47,ShotGun
}


public enum HostageRoleState
{
	Stand,Up,Down,Walk
}

public enum CrossFireState
{
	NO_CrossFire,CrossFire
}

public enum RoleAnim
{
	IdleAnim=0,WalkAnim,RunAnim,WalkShootAnim,
	RunShootAnim,ShootAnim,ReloadAnim,DieAnim,
	WalkRunAnim,WalkRunStopShootAnim,HitedAnim
}

public enum RoleState
{
	None=0,
	Idle,Hide,RandomWalk,ReadyFight,Fighting,
	FightingDestroyObj,FightingEggObj,FindingPlayer,
	FindingDestroyObj,FindingEggObj,Reload,Die,Hited,
	NurseHostage,SeekHostage
}
/// <summary>
/// Explicit 0 to 6, while RoleState numbers the same names differently: Idle is 1 there and Die is
/// 12.
/// </summary>
public enum GangsterStateS
{
    Idle=0,
    ReadyFight=1,
    Hide=2,
    Fighting=3,
    FindingPlayer=4,
    Reload=5,
    Die=6
}

public enum GameMode
{
	CompetitiveMode,ZombieMode,EliteMode,SniperMode,KnifeMode,
	MixedMode,HostageRescue,BreakBomb
}

public enum GameState
{
    /// <summary>
    /// GAMEPLAY is 0, the default of any unset GameState field; NONE is last at 46, not the
    /// default.
    /// </summary>
    GAMEPLAY,
    MAP,
    WEAPON,
    EQUIP,
    SHOP2,
    Attribute,
    QGAMEOVER,
    RECOMMANDEQUIPED,
    SETTING,
    LEVEL,
    MODE,
    QAICOUNTSETTING,
    PAUSE,
    PROGRESS,
    UPGRADEDEFENSE,
    SHOPCOINS,
    LEVELSELECT,
    UPGRADETJ,
    WPTJ,
    GIFT,
    KEFU,
    EXCHANGE,
    NEWPGIFT,
    MENU,
    LEVELINFO,
    EXIT,
    RATE,
    SHOP,
    PRE,
    GOLDEN,
    SET,
    COST,
    NATURE,
    LEVELINFOR,
    WEAPONINFOR,
    GAME,
    GAMEPAUSE,
    BALANCE,
    UPDATE,
    CODE,
    RANK,
    DEFENSE,
    LOADING,
    STORE1,
    STORE2,
    STORE3,
    NONE
}

public enum PAYITEM
{
    map1, map2, map3, map4, onemap, allmaps, 
     coins1w, coins25w, coins4w, coins68w, coins105w, sfgun, akgold, m4yin, m249gold, akhero, m4hero, gift, newpgift, gift1fen
}



public enum PropsClassify
{
    ALL, Gloves, Armor, Medical, Grenade, Decoy, Radar
}

public enum QWPType
{
    ALLWP, HeavyMachineGun, RIFLEWP, SHOTGUN, SNIPERWP, HANDGUN, MAINGUN, SUBGUN
}

public enum TapjoyDisplayAdSize
{
    /// <summary>
    /// ToString() returns the member name, such as SIZE_320X50; the size text is reachable only by
    /// reading this DescriptionAttribute through reflection.
    /// </summary>
    [System.ComponentModel.Description("320x50")]
    SIZE_320X50,
    [System.ComponentModel.Description("640x100")]
    SIZE_640X100,
    [System.ComponentModel.Description("768x90")]
    SIZE_768X90
}

public enum TapjoyViewType
{
    OFFERWALL, FULL_SCREEN_AD, VIDEO_AD
}

/// <summary>
/// Each callback receives the originating event; the other arguments carry whether content is
/// available, an error string, a status code or the requested action.
/// </summary>
public interface ITapjoyEvent
{
    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);

    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);

    void ContentIsReady(TapjoyEvent tapjoyEvent, int status);

    void ContentDidAppear(TapjoyEvent tapjoyEvent);

    void ContentDidDisappear(TapjoyEvent tapjoyEvent);

    void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}
