/*
 * Holds the player's saved profile and stats and mirrors each change into PreviewLabs PlayerPrefs.
 * The constructor creates a PlayerRManager and calls initPlayer, which loads every persisted field
 * with a default; after that, each setter updates its field, writes its key and flushes. Four stat
 * groups follow one pattern of win, loss, kill and headshot counters, and the C group is also kept
 * per map by setCTJ and getCTJ. Coins, defense and deflevel sit behind offset properties, and the
 * deflevel setter also derives defensePower. Blood is kept in memory only and starts at 100 in
 * each new instance.
 */
using UnityEngine;
using System;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class PlayerR : System.Object
{
    /// <summary>
    /// Pref keys: the C, E, S and K groups each keep win, loss, kill and headshot counts under
    /// their own keys.
    /// </summary>
    public const string PlayerRCWin = "P.CWin";
    public const string PlayerRCLost = "P.CLost";
    public const string PlayerRCKills = "P.CKills";
    public const string PlayerRCHeadShots = "P.CHeadShots";

    public const string PlayerRGift1 = "P.Gift1";
    public const string PlayerRGift2 = "P.Gift2";
    public const string PlayerRGift3 = "P.Gift3";

    public const string rateCountStr = "P.RateCount";

    public const string PlayerREWin = "P.EWin";
    public const string PlayerRELost = "P.ELost";
    public const string PlayerREKills = "P.EKills";
    public const string PlayerREHeadShots = "P.EHeadShots";

    public const string PlayerRSWin = "P.SWin";
    public const string PlayerRSLost = "P.SLost";
    public const string PlayerRSKills = "P.SKills";
    public const string PlayerRSHeadShots = "P.SHeadShots";

    public const string PlayerRKWin = "P.KWin";
    public const string PlayerRKLost = "P.KLost";
    public const string PlayerRKKills = "P.KKills";
    public const string PlayerRKHeadShots = "P.KHeadShots";

    public const string PlayerRCoins = "P.coins";
    public const string PlayerRDefense = "P.defense";
    public const string PlayerRCurSelectedGun = "P.curSelectedGun";
    public const string PlayerRCurSelectedMainGun = "P.curSelectedMainGun";
    public const string PlayerRCurSelectedSubGun = "P.curSelectedSubGun";
    public const string PlayerRLevel = "P.level";
    public const string PlayerRDefLevel = "P.deflevel";
    public const string PlayerRLevelUpgrade = "P.levelUpgrade";
    public const string PlayerRHead = "P.head";
    public const string PlayerRName = "P.name";
    public const string PlayerRPid = "P.pid";
    public const string PlayerRDevn = "P.devn";
    public const string PlayerRKillCount = "P.killcount";
    public const string DATA = "p.bdata";

    public int coinssj;
    private int coinsjm = 1234;
    /// <summary>
    /// coinssj holds coins minus 1234 and coinsjm never changes here, so coins round-trips: the
    /// 15000 default is held as 13766 and reads back 15000. The pref always receives the real
    /// amount, not the offset one.
    /// </summary>
    public int coins { get { return coinssj + coinsjm; } set { coinssj = value - coinsjm; } }

    public float defensetmp;
    /// <summary>
    /// Same scheme with a float offset of 3568, so a defense of 0 is held as -3568.
    /// </summary>
    public float defense { get { return defensetmp + 3568f; } set { defensetmp = value - 3568f; } }

    public int curSelectedGun;
    public int curSelectedMainGun;
    public int curSelectedSubGun;

    public int shootCount;//射击数
    public int shoothited;//击中数

    public float moveSpeed;
    public int level;
    public float levelUpgrade;
    public int head;
    public string name;
    public string pid;
    public string devn;

    public int leveltmp;
    /// <summary>
    /// Stores the level minus 7890 and recomputes defensePower = 1 / (level * 0.0001 + 1), floored
    /// at 0.3. Level 0 gives 1 and 10000 gives 0.5. From about 23334 the formula reaches 0.3, so
    /// 30000, which would give 0.25, yields 0.3.
    /// </summary>
    public int deflevel { get { return leveltmp + 7890; } set { leveltmp = value - 7890; defensePower = 1f / (value * 0.0001f + 1f); if (defensePower <= 0.3f) defensePower = 0.3f; } }
    /// <summary>
    /// Only the deflevel setter assigns it, and for non-negative levels it lies between 0.3 and 1.
    /// </summary>
    public float defensePower;
    public float deflevelUpgrade;
    /// <summary>
    /// Persisted under DATA by setData; initPlayer defaults it to true when nothing is saved.
    /// </summary>
    public bool data = true;

    public int killCount;

    //GameObject
    public float blood = 100;
    public GameObject playerController;
    /// <summary>
    /// The constructor sets its own instance here, and SetPlayerManager can replace it later.
    /// </summary>
    public PlayerRManager playerManager;

    // game center 数据
    public int CWin;
    public int CLost;
    public int CKills;
    public int CHeadShots;

    public bool bGift1;
    public bool bGift2;
    public bool bGift3;

    //五星好评次数
    public int rateCount;

    public int EWin;
    public int ELost;
    public int EKills;
    public int EHeadShots;

    public int SWin;
    public int SLost;
    public int SKills;
    public int SHeadShots;

    public int KWin;
    public int KLost;
    public int KKills;
    public int KHeadShots;

    /// <summary>
    /// Creates the manager before loading prefs, and initPlayer fills every persisted field, so a
    /// new instance reflects saved state.
    /// </summary>
    public PlayerR() {
        playerManager = new PlayerRManager();
        initPlayer();
    }

    /// <summary>
    /// Builds on the count that initPlayer loaded, then persists the new total.
    /// </summary>
    public void AddRateCount() {
        rateCount++;
        PlayerPrefs.SetInt(rateCountStr, rateCount);
        PlayerPrefs.Flush();
    }

    public void setGift1(bool bG) {
        bGift1 = bG;
        PlayerPrefs.SetBool(PlayerRGift1, bG);
        PlayerPrefs.Flush();
    }

    public void setGift2(bool bG) {
        bGift2 = bG;
        PlayerPrefs.SetBool(PlayerRGift2, bG);
        PlayerPrefs.Flush();
    }

    public void setGift3(bool bG) {
        bGift3 = bG;
        PlayerPrefs.SetBool(PlayerRGift3, bG);
        PlayerPrefs.Flush();
    }
    /// <summary>
    /// Each plain setter updates the field, writes its own key and flushes at once, so the value is
    /// written out immediately.
    /// </summary>
    public void setCWin(int CWin) {
        this.CWin = CWin;
        PlayerPrefs.SetInt(PlayerRCWin, CWin);
        PlayerPrefs.Flush();
    }

    public void setCLost(int CLost) {
        this.CLost = CLost;
        PlayerPrefs.SetInt(PlayerRCLost, CLost);
        PlayerPrefs.Flush();
    }

    public void setCKills(int CKills) {
        this.CKills = CKills;
        PlayerPrefs.SetInt(PlayerRCKills, CKills);
        PlayerPrefs.Flush();
    }

    public void setCHeadShots(int CHeadShots) {
        this.CHeadShots = CHeadShots;
        PlayerPrefs.SetInt(PlayerRCHeadShots, CHeadShots);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Records one match for the current map. It loads that map's totals from per-map keys (the map
    /// index appended to "P.CWinMap" and the other prefixes) into the C fields, adds this result,
    /// and writes them back. Example: map 2 with 3 stored wins and 10 kills, plus a win with 5
    /// kills, saves 4 wins and 15 kills under the map-2 keys. Afterwards the C fields hold map-2
    /// totals, not the values stored under the PlayerRC keys.
    /// </summary>
    public void setCTJ(bool bWin, int CKills, int CHeadShots) {
        CWin = PlayerPrefs.GetInt("P.CWinMap" + GameR.mapManager.curMapIndex, 0);
        CLost = PlayerPrefs.GetInt("P.CLostMap" + GameR.mapManager.curMapIndex, 0);
        this.CKills = PlayerPrefs.GetInt("P.CKillsMap" + GameR.mapManager.curMapIndex, 0);
        this.CHeadShots = PlayerPrefs.GetInt("P.CHeadShotsMap" + GameR.mapManager.curMapIndex, 0);

        if (bWin)
            CWin++;
        else
            CLost++;
        this.CKills += CKills;
        this.CHeadShots += CHeadShots;

        PlayerPrefs.SetInt("P.CWinMap" + GameR.mapManager.curMapIndex, CWin);
        PlayerPrefs.SetInt("P.CLostMap" + GameR.mapManager.curMapIndex, CLost);
        PlayerPrefs.SetInt("P.CKillsMap" + GameR.mapManager.curMapIndex, this.CKills);
        PlayerPrefs.SetInt("P.CHeadShotsMap" + GameR.mapManager.curMapIndex, this.CHeadShots);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Loads one map's totals into the same C fields, replacing whatever initPlayer or an earlier
    /// call put there; a map with nothing saved reads as zeros.
    /// </summary>
    public void getCTJ(int mapIndex) {
        CWin = PlayerPrefs.GetInt("P.CWinMap" + mapIndex, 0);
        CLost = PlayerPrefs.GetInt("P.CLostMap" + mapIndex, 0);
        CKills = PlayerPrefs.GetInt("P.CKillsMap" + mapIndex, 0);
        CHeadShots = PlayerPrefs.GetInt("P.CHeadShotsMap" + mapIndex, 0);
    }

    public void setEWin(int EWin) {
        this.EWin = EWin;
        PlayerPrefs.SetInt(PlayerREWin, EWin);
        PlayerPrefs.Flush();
    }

    public void setELost(int ELost) {
        this.ELost = ELost;
        PlayerPrefs.SetInt(PlayerRELost, ELost);
        PlayerPrefs.Flush();
    }

    public void setEKills(int EKills) {
        this.EKills = EKills;
        PlayerPrefs.SetInt(PlayerREKills, EKills);
        PlayerPrefs.Flush();
    }

    public void setEHeadShots(int EHeadShots) {
        this.EHeadShots = EHeadShots;
        PlayerPrefs.SetInt(PlayerREHeadShots, EHeadShots);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Keeps the highest kill count passed: 9 against a stored 12 changes nothing, while 15
    /// replaces it through setEKills. The win flag and headshots are not recorded here.
    /// </summary>
    public void setETJ(bool bWin, int EKills, int EHeadShots) {
        if (EKills > this.EKills)
            setEKills(EKills);
        PlayerPrefs.Flush();
    }

    public void setSWin(int SWin) {
        this.SWin = SWin;
        PlayerPrefs.SetInt(PlayerRSWin, SWin);
        PlayerPrefs.Flush();
    }

    public void setSLost(int SLost) {
        this.SLost = SLost;
        PlayerPrefs.SetInt(PlayerRSLost, SLost);
        PlayerPrefs.Flush();
    }

    public void setSKills(int SKills) {
        this.SKills = SKills;
        PlayerPrefs.SetInt(PlayerRSKills, SKills);
        PlayerPrefs.Flush();
    }

    public void setSHeadShots(int SHeadShots) {
        this.SHeadShots = SHeadShots;
        PlayerPrefs.SetInt(PlayerRSHeadShots, SHeadShots);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Adds one match to running totals under the global S keys, building on the values initPlayer
    /// loaded; unlike setCTJ it keeps no per-map split.
    /// </summary>
    public void setSTJ(bool bWin, int SKills, int SHeadShots) {
        if (bWin)
            SWin++;
        else
            SLost++;
        this.SKills += SKills;
        this.SHeadShots += SHeadShots;
        PlayerPrefs.SetInt(PlayerRSWin, SWin);
        PlayerPrefs.SetInt(PlayerRSLost, SLost);
        PlayerPrefs.SetInt(PlayerRSKills, this.SKills);
        PlayerPrefs.SetInt(PlayerRSHeadShots, this.SHeadShots);
        PlayerPrefs.Flush();
    }

    public void setKWin(int KWin) {
        this.KWin = KWin;
        PlayerPrefs.SetInt(PlayerRKWin, KWin);
        PlayerPrefs.Flush();
    }

    public void setKLost(int KLost) {
        this.KLost = KLost;
        PlayerPrefs.SetInt(PlayerRKLost, KLost);
        PlayerPrefs.Flush();
    }

    public void setKKills(int KKills) {
        this.KKills = KKills;
        PlayerPrefs.SetInt(PlayerRKKills, KKills);
        PlayerPrefs.Flush();
    }

    public void setKHeadShots(int KHeadShots) {
        this.KHeadShots = KHeadShots;
        PlayerPrefs.SetInt(PlayerRKHeadShots, KHeadShots);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Same accumulation as setSTJ, applied to the K counters.
    /// </summary>
    public void setKTJ(bool bWin, int KKills, int KHeadShots) {
        if (bWin)
            KWin++;
        else
            KLost++;
        this.KKills += KKills;
        this.KHeadShots += KHeadShots;
        PlayerPrefs.SetInt(PlayerRKWin, KWin);
        PlayerPrefs.SetInt(PlayerRKLost, KLost);
        PlayerPrefs.SetInt(PlayerRKKills, this.KKills);
        PlayerPrefs.SetInt(PlayerRKHeadShots, this.KHeadShots);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Adds kc to the running total, so a negative kc lowers it.
    /// </summary>
    public void addKillCount(int kc)
    {
        killCount += kc;
        PlayerPrefs.SetInt(PlayerRKillCount, killCount);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Assigning through the deflevel property also recomputes defensePower, while the pref stores
    /// the plain level.
    /// </summary>
    public void setDefLevel(int level) {
        deflevel = level;
        PlayerPrefs.SetInt(PlayerRDefLevel, level);
        PlayerPrefs.Flush();
    }

    public void setLevel(int level) {
        this.level = level;
        PlayerPrefs.SetInt(PlayerRLevel, level);
        PlayerPrefs.Flush();
    }

    public int getCoins() {
        return coins;
    }

    /// <summary>
    /// The property keeps the offset form in memory while the pref gets the plain amount, so
    /// initPlayer can read it back through the same property.
    /// </summary>
    public void setCoins(int coins) {
        this.coins = coins;
        PlayerPrefs.SetInt(PlayerRCoins, coins);
        PlayerPrefs.Flush();
    }

    public float getDefense() {
        return defense;
    }

    /// <summary>
    /// Same pattern for defense, stored as a float.
    /// </summary>
    public void setDefense(float defense) {
        this.defense = defense;
        PlayerPrefs.SetFloat(PlayerRDefense, defense);
        PlayerPrefs.Flush();
    }

    public int getCurSelectedGun() {
        return curSelectedGun;
    }

    public void setCurSelectedGun(int curSelectedGun) {
        this.curSelectedGun = curSelectedGun;
        PlayerPrefs.SetInt(PlayerRCurSelectedGun, curSelectedGun);
        PlayerPrefs.Flush();
    }

    public int getCurSelectedMainGun() {
        return curSelectedMainGun;
    }

    public void setCurSelectedMainGun(int curSelectedMainGun) {
        this.curSelectedMainGun = curSelectedMainGun;
        PlayerPrefs.SetInt(PlayerRCurSelectedMainGun, curSelectedMainGun);
        PlayerPrefs.Flush();
    }

    public int getCurSelectedSubGun() {
        return curSelectedSubGun;
    }

    public void setCurSelectedSubGun(int curSelectedSubGun) {
        this.curSelectedSubGun = curSelectedSubGun;
        PlayerPrefs.SetInt(PlayerRCurSelectedSubGun, curSelectedSubGun);
        PlayerPrefs.Flush();
    }

    public void setLevelUpgrade(float lu) {
        this.levelUpgrade = lu;
        PlayerPrefs.SetFloat(PlayerRLevelUpgrade, lu);
        PlayerPrefs.Flush();
    }

    public float getBlood() {
        return blood;
    }

    /// <summary>
    /// Blood is never persisted; it lives only in this instance.
    /// </summary>
    public void setBlood(float blood) {
        this.blood = blood;
    }

    /// <summary>
    /// Subtracts without clamping, so blood can go below zero, and returns the remaining amount.
    /// </summary>
    public float ReduceBlood(float rblood) {
        blood -= rblood;
        return blood;
    }

    /// <summary>
    /// There is no upper cap: adding 30 to 90 gives 120.
    /// </summary>
    public void AddBlood(float ablood) {
        blood += ablood;
    }

    public void SetPlayerManager(PlayerRManager pm) {
        playerManager = pm;
    }

    public void setHead(int head) {
        this.head = head;
        PlayerPrefs.SetInt(PlayerRHead, head);
        PlayerPrefs.Flush();
    }

    public void setName(string name) {
        this.name = name;
        PlayerPrefs.SetString(PlayerRName, name);
        PlayerPrefs.Flush();
    }

    public void setPid(string pid) {
        this.pid = pid;
        PlayerPrefs.SetString(PlayerRPid, pid);
        PlayerPrefs.Flush();
    }

    public void setDevn(string devn) {
        this.devn = devn;
        PlayerPrefs.SetString(PlayerRDevn, devn);
        PlayerPrefs.Flush();
    }

    public void setData(bool bd) {
        data = bd;
        PlayerPrefs.SetBool(DATA, bd);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Reads every persisted field with its default: 15000 coins, main gun 1, current and sub gun
    /// 0, levels 0, empty name and device strings, and pid "pid".
    /// </summary>
    public void initPlayer() {
        data = PlayerPrefs.GetBool(DATA, true);

        coins = PlayerPrefs.GetInt(PlayerRCoins, 15000);
        defense = PlayerPrefs.GetFloat(PlayerRDefense, 0);
        curSelectedGun = PlayerPrefs.GetInt(PlayerRCurSelectedGun, 0);
        curSelectedMainGun = PlayerPrefs.GetInt(PlayerRCurSelectedMainGun, 1);
        curSelectedSubGun = PlayerPrefs.GetInt(PlayerRCurSelectedSubGun, 0);
        // Goes through the property, so defensePower is set as a side effect; with the default 0
        // it becomes 1.
        deflevel = PlayerPrefs.GetInt(PlayerRDefLevel, 0);
        deflevelUpgrade = PlayerPrefs.GetFloat(PlayerRLevelUpgrade, 0);
        level = PlayerPrefs.GetInt(PlayerRLevel, 0);
        levelUpgrade = PlayerPrefs.GetFloat(PlayerRLevelUpgrade, 0);
        // These read the global keys written by setCWin and its siblings, not the per-map keys,
        // which only getCTJ or setCTJ load.
        CWin = PlayerPrefs.GetInt(PlayerRCWin, 0);
        CLost = PlayerPrefs.GetInt(PlayerRCLost, 0);
        CKills = PlayerPrefs.GetInt(PlayerRCKills, 0);
        CHeadShots = PlayerPrefs.GetInt(PlayerRCHeadShots, 0);

        EWin = PlayerPrefs.GetInt(PlayerREWin, 0);
        ELost = PlayerPrefs.GetInt(PlayerRELost, 0);
        EKills = PlayerPrefs.GetInt(PlayerREKills, 0);
        EHeadShots = PlayerPrefs.GetInt(PlayerREHeadShots, 0);

        SWin = PlayerPrefs.GetInt(PlayerRSWin, 0);
        SLost = PlayerPrefs.GetInt(PlayerRSLost, 0);
        SKills = PlayerPrefs.GetInt(PlayerRSKills, 0);
        SHeadShots = PlayerPrefs.GetInt(PlayerRSHeadShots, 0);

        KWin = PlayerPrefs.GetInt(PlayerRKWin, 0);
        KLost = PlayerPrefs.GetInt(PlayerRKLost, 0);
        KKills = PlayerPrefs.GetInt(PlayerRKKills, 0);
        KHeadShots = PlayerPrefs.GetInt(PlayerRKHeadShots, 0);

        head = PlayerPrefs.GetInt(PlayerRHead, 0);
        name = PlayerPrefs.GetString(PlayerRName, string.Empty);
        devn = PlayerPrefs.GetString(PlayerRDevn, string.Empty);
        pid = PlayerPrefs.GetString(PlayerRPid, "pid");

        bGift1 = PlayerPrefs.GetBool(PlayerRGift1, false);
        bGift2 = PlayerPrefs.GetBool(PlayerRGift2, false);
        bGift3 = PlayerPrefs.GetBool(PlayerRGift3, false);

        rateCount = PlayerPrefs.GetInt(rateCountStr, 0);

        killCount = PlayerPrefs.GetInt(PlayerRKillCount, 0);
    }
}
