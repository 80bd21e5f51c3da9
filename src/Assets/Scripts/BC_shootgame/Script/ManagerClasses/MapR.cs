/*
 * Holds one map's settings and saves its unlocked flag and per-level star ranks through
 * PreviewLabs PlayerPrefs. Each key joins a prefix constant with spriteName, so maps with the same
 * sprite name share saved data.
 */
using UnityEngine;
using System;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class MapR : UnityEngine.Object
{
    public const string MapLv = "M.lv";
    public const string MapActive = "M.active";
    public const string MapRank = "M.rank";

    public string name;
    public string spriteName;
    public int index;
    public int price;
    public int playerPosCount;//玩家点数  
    public bool active;
    public GameObject pref;
    /// <summary>
    /// One slot per player position; InitMaps sets some of them to true.
    /// </summary>
    public bool[] posPlayerAtUp = new bool[5];//一地图五个玩家

	public MapR(){}
    public string getName() {
        return name;
    }

    public void setName(string name) {
        this.name = name;
    }

    public string getSpriteName() {
        return spriteName;
    }

    public void setSpriteName(string spriteName) {
        this.spriteName = spriteName;
    }

    public int getIndex() {
        return index;
    }

    public void setIndex(int index) {
        this.index = index;
    }

    public int getPrice() {
        return price;
    }

    public void setPrice(int price) {
        this.price = price;
    }

    public bool isActive() {
        return active;
    }

    public void setActive(bool active) {
        this.active = active;
        // Flushes right after the write so the flag is stored at once.
        PlayerPrefs.SetBool(MapActive + this.spriteName, active);
        PlayerPrefs.Flush();
    }

    public GameObject getPref() {
        return pref;
    }

    public void setPref(GameObject go) {
        pref = go;
    }

    public void setMapRank(int level, int stars) {
        // Appends the level to the key: sprite "map1" at level 3 gives "M.rankmap13".
        PlayerPrefs.SetInt(MapRank + this.spriteName + level, stars);
        PlayerPrefs.Flush();
    }

    public int getMapRank(int level) {
        // Returns 0 when no rank was saved for that level.
        return PlayerPrefs.GetInt(MapRank + this.spriteName + level, 0);
    }

    public void initMap() {
        // Replaces the in-memory flag with the saved one, which is false if it was never set.
        active = PlayerPrefs.GetBool(MapActive + this.spriteName, false);
    }
}
