/*
 * Keeps per-mode progress in PreviewLabs PlayerPrefs: unlock flags for the two paid modes, a
 * zombie-mode level that unlocks maps, and per-map levels and stars for the bomb and hostage
 * modes. The constructor calls initMode, which loads the unlock flags and zombie level into
 * fields, while the per-map getters read prefs on every call. Per-map keys join a key constant
 * with the name GameR.mapManager gives for the map index, so the map manager must exist before
 * those methods run. CreateModeRoles reads curMode to choose which spawner to call.
 */
using UnityEngine;
using System;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class ModeManagerR : System.Object {

    /// <summary>
    /// Prefix for unlock flags with the enum name appended, so knife mode's flag is stored under
    /// "mode.activeKnifeMode".
    /// </summary>
    public const string ModeActive = "mode.active";

    public const string ZombieModeLevel = "ZombieModeLevel";
    public const string ZombieModeStars = "ZombieModeStars";

    public const string BombBreakModeLevel = "BombBreakModeLevel";
    public const string HostageRescueModeLevel = "HostageRescueModeLevel";
    public const string SniperModeLevel = "SniperModeLevel";
    public const string BombBreakModeStars = "BombBreakModeStars";
    public const string HostageRescueModeStars = "HostageRescueModeStars";
    /// <summary>
    /// Each string here is a stored key, and changing one leaves values already saved under the old
    /// key unread, so reads fall back to their defaults.
    /// </summary>
    public const string SniperModeStars = "SniperModeLevelStars";

    private bool sniperModeActive;
    private bool knifeModeActive;

    /// <summary>
    /// Stays SniperMode until setCurMode runs, and CreateModeRoles reads it to pick the spawner.
    /// </summary>
    public GameMode curMode = GameMode.SniperMode;
    private int zombieModeLeveltmp = 1;
    /// <summary>
    /// The backing field holds the level minus 8943 and the getter adds it back, so values
    /// round-trip: setting 5 stores -8938 and reads 5. The initial backing value 1 would read as
    /// 8944, but the constructor's initMode overwrites it.
    /// </summary>
    public int zombieModeLevel { get { return zombieModeLeveltmp + 8943; } set { zombieModeLeveltmp = value - 8943; } }

    public ModeManagerR() {
        initMode();
    }

    public void setCurMode(GameMode gm) {
        curMode = gm;
    }

    public GameMode getCurMode() {
        return curMode;
    }

    /// <summary>
    /// Fixed prices for the two unlockable modes; every other mode costs 0.
    /// </summary>
    public int getModePrice(GameMode gm) {
        switch (gm) {
            case GameMode.KnifeMode:
                return 20000;
            case GameMode.SniperMode:
                return 18000;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Reads the flags cached by initMode, not prefs; any mode other than knife or sniper reports
    /// false.
    /// </summary>
    public bool getModeActive(GameMode gm) {
        switch (gm) {
            case GameMode.KnifeMode:
                return knifeModeActive;
            case GameMode.SniperMode:
                return sniperModeActive;
            default:
                return false;
        }
    }

    /// <summary>
    /// Sets the cached flag and persists it under ModeActive plus the enum name, flushing at once.
    /// For a mode outside the switch only the pref is written, and getModeActive still returns
    /// false for it.
    /// </summary>
    public void setModeActive(GameMode gm) {
        switch (gm) {
            case GameMode.KnifeMode:
                knifeModeActive = true;
                break;
            case GameMode.SniperMode:
                sniperModeActive = true;
                break;
        }
        PlayerPrefs.SetBool(ModeActive + gm, true);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Stores the level in memory and prefs, then activates maps 1 to 4 at thresholds 10, 20, 30
    /// and 40. The checks are independent and only ever activate: level 25 activates maps 1 and 2
    /// and leaves 3 and 4 as they were. Map index 0 is never touched here.
    /// </summary>
    public void SetZombieModeLevel(int zml) {
        zombieModeLevel = zml;
        PlayerPrefs.SetInt(ZombieModeLevel, zml);
        PlayerPrefs.Flush();

        MapR map;
        if (zombieModeLevel >= 10) {
            map = GameR.mapManager.GetMapByIndex(1);
            if (!map.active)
                map.setActive(true);
        }
        if (zombieModeLevel >= 20) {
            map = GameR.mapManager.GetMapByIndex(2);
            if (!map.active)
                map.setActive(true);
        }
        if (zombieModeLevel >= 30) {
            map = GameR.mapManager.GetMapByIndex(3);
            if (!map.active)
                map.setActive(true);
        }
        if (zombieModeLevel >= 40) {
            map = GameR.mapManager.GetMapByIndex(4);
            if (!map.active)
                map.setActive(true);
        }
    }

    /// <summary>
    /// The key is the stars constant, then the map's name, then the level number, so each map and
    /// level pair gets its own slot. Only bomb and hostage modes are stored, and other modes write
    /// nothing.
    /// </summary>
    public void setStars(GameMode gameMode, int mapIndex, int level, int stars) {
        switch (gameMode) {
            case GameMode.BreakBomb:
                PlayerPrefs.SetInt(BombBreakModeStars + GameR.mapManager.GetMapByIndex(mapIndex).name + level, stars);
                PlayerPrefs.Flush();
                break;
            case GameMode.HostageRescue:
                PlayerPrefs.SetInt(HostageRescueModeStars + GameR.mapManager.GetMapByIndex(mapIndex).name + level, stars);
                PlayerPrefs.Flush();
                break;
        }
    }

    /// <summary>
    /// Uses the same key scheme as setStars; unsaved slots and unhandled modes give 0.
    /// </summary>
    public int getStars(GameMode gameMode, int mapIndex, int level) {
        switch (gameMode) {
            case GameMode.BreakBomb:
                return PlayerPrefs.GetInt(BombBreakModeStars + GameR.mapManager.GetMapByIndex(mapIndex).name + level, 0);
            case GameMode.HostageRescue:
                return PlayerPrefs.GetInt(HostageRescueModeStars + GameR.mapManager.GetMapByIndex(mapIndex).name + level, 0);
        }
        return 0;
    }

    /// <summary>
    /// Restores the unlock flags, locked by default, and the zombie level, 1 by default, through
    /// the offset property.
    /// </summary>
    public void initMode() {
        knifeModeActive = PlayerPrefs.GetBool(ModeActive + GameMode.KnifeMode, false);
        sniperModeActive = PlayerPrefs.GetBool(ModeActive + GameMode.SniperMode, false);
        zombieModeLevel = PlayerPrefs.GetInt(ZombieModeLevel, 1);
    }

    /// <summary>
    /// 爆破模式 各地图 级别 1-10
    /// </summary>
    /// <param name="mapindex">Mapindex.</param>
    public int getBombBreakModeLevel(int mapindex) {
        // A map with no saved level returns 1.
        return PlayerPrefs.GetInt(BombBreakModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, 1);
    }

    /// <summary>
    /// 狙击模式  各地图 级别 1-10
    /// </summary>
    /// <param name="mapindex">Mapindex.</param>
    public int getSniperModeLevel(int mapindex) {
        return PlayerPrefs.GetInt(SniperModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, 1);
    }

    /// <summary>
    /// 设置爆破模式 下 指定地图 的 关卡
    /// </summary>
    /// <param name="mapindex">Mapindex.</param>
    /// <param name="level">Level.</param>
    public void setBombBreakModeLevel(int mapindex, int level) {
        PlayerPrefs.SetInt(BombBreakModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, level);
    }

    /// <summary>
    /// 人质救援模式 各地图 级别 1-10
    /// </summary>
    /// <param name="mapindex">Mapindex.</param>
    public int getHostageRescueModeLevel(int mapindex) {
        return PlayerPrefs.GetInt(HostageRescueModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, 1);
    }

    /// <summary>
    /// 设置人质模式下 各地图 关卡
    /// </summary>
    /// <param name="mapindex">Mapindex.</param>
    /// <param name="level">Level.</param>
    public void setHostageRescueModeLevel(int mapindex, int level) {
        PlayerPrefs.SetInt(HostageRescueModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, level);
    }

    /// <summary>
    /// 设置狙击模式 指定地图的关卡
    /// </summary>
    /// <param name="mapindex">Mapindex.</param>
    /// <param name="level">Level.</param>
    public void setSniperModeLevel(int mapindex, int level) {
        PlayerPrefs.SetInt(SniperModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, level);
    }

    /// <summary>
    /// Dispatches on curMode to each mode's spawner singleton. Knife mode first switches the
    /// player's gun to the sub gun selected in the weapon manager, then spawns gangsters the same
    /// way competitive mode does. Modes not listed spawn nothing.
    /// </summary>
    public void CreateModeRoles() {
        switch (curMode) {
            case GameMode.ZombieMode:
                ZombieQModeManager.zombieQModeManager.CreateQZombies();
                break;
            case GameMode.CompetitiveMode:
                GangsterQModeManager.gangsterQModeManager.CreateQGangsters();
                break;
            case GameMode.KnifeMode:
                PlayerRManager.player.setCurSelectedGun(GameR.weaponManager.getCurSelectedSubGun());
                GangsterQModeManager.gangsterQModeManager.CreateQGangsters();
                break;
            case GameMode.EliteMode:
                EliteQModeManager.eliteQModeManager.CreateQGAndZ();
                break;
            case GameMode.HostageRescue:
                HostageRescueModeManager.hostageRescueModeManager.CreateQGangsters();
                break;
            case GameMode.BreakBomb:
                BreakBombModeManager.breakBombModeManager.CreateQGangsters();
                break;
            case GameMode.SniperMode:
                GangsterManagerS.gangsterManagerScript.makeGangsters();
                break;
        }
    }
}
