/*
 * Builds and holds a fixed list of five maps, tracks which one is current, and spawns or removes
 * map scene objects. The constructor fills the list through InitMaps, which sets the current index
 * to 1. That index is 1-based, so GetCurMap and CreateMap read maps[curMapIndex - 1], while
 * GetMapByIndex takes a 0-based position. CreateMap needs prefabs attached first through
 * setMapsRref.
 */
using UnityEngine;
using System.Collections;
using System;
using PreviewLabs;

public class MapManagerR : object {

    private GameResR gameRes;
    private int curMapIndex1 = 3;
    public int curMapIndex { get { return curMapIndex1;} set {curMapIndex1 = value;}}
    public ArrayList maps = new ArrayList();
    public MapR curUnlockMap;

    /// <summary>
    /// Ten entries read by getZombieModeMap, which reuses them in a cycle of ten levels.
    /// </summary>
    public int[] mapMaping = new int[]{9, 10, 7, 8, 5,
                                       6, 11, 12, 13, 14};

	public MapManagerR(){
        InitMaps();
	}
	
    public void SetCurMapIndex(int cmi) {
        curMapIndex = cmi;
    }

    public int GetCurMapIndex() {
        return curMapIndex;
    }

    public MapR GetCurMap() {
        return (MapR)maps[curMapIndex - 1];
    }

    public MapR GetMapByIndex(int index) {
        return (MapR)maps[index];
    }

    /// <summary>
    /// Sprite names are set before setActive or initMap because both build their saved key from
    /// them. The fifth map skips setActive, so it stays locked unless unlocked earlier.
    /// </summary>
    public void InitMaps() {
        MapR icemap = new MapR();
        icemap.setName("Ice Brick");
        icemap.setIndex(0);
        icemap.setPrice(20000);
        icemap.setSpriteName("map1");
        icemap.playerPosCount = 5;
        icemap.setActive(true);
        icemap.initMap();
        maps.Add(icemap);

        MapR desertmap = new MapR();
        desertmap.setName("Desert");
        desertmap.setIndex(1);
        desertmap.setPrice(20000);
        desertmap.setSpriteName("map2");
        desertmap.playerPosCount = 5;
        desertmap.setActive(true);
        desertmap.initMap();
        maps.Add(desertmap);

        MapR citymap = new MapR();
        citymap.setName("City");
        citymap.setIndex(2);
        citymap.setPrice(20000);
        citymap.setSpriteName("map3");
        citymap.playerPosCount = 5;
        citymap.setActive(true);
        citymap.posPlayerAtUp[0]=true;
        citymap.initMap();
        maps.Add(citymap);

        MapR kabulmap = new MapR();
        kabulmap.setName("Kabul");
        kabulmap.setIndex(3);
        kabulmap.setPrice(21000);
        kabulmap.setSpriteName("map4");
        kabulmap.playerPosCount = 5;
        kabulmap.setActive(true);
        kabulmap.posPlayerAtUp[1] = true;
        kabulmap.posPlayerAtUp[3] = true;
        kabulmap.initMap();
        maps.Add(kabulmap);

        MapR map5 = new MapR();
        map5.setName("map5");
        map5.setIndex(4);
        map5.setPrice(22000);
        map5.setSpriteName("map3t");
        map5.playerPosCount = 5;
        map5.initMap();
        maps.Add(map5);

        // Overrides the field's initial 3, so the first map is current after construction.
        curMapIndex = 1;
    }

    public void CreateMap() {
        GameObject go = UnityEngine.Object.Instantiate(((MapR)maps[curMapIndex - 1]).getPref()) as GameObject;
        StaticBatchingUtility.Combine(go);
    }

    public void ClearAllMaps() {
        // Only objects carrying the MAP tag are removed.
        GameObject[] mapOs = GameObject.FindGameObjectsWithTag("MAP");
        foreach (GameObject mapO in mapOs) {
            UnityEngine.Object.Destroy(mapO.gameObject);
        }
    }

    public void SetCurUnlockMap(MapR map) {
        curUnlockMap = map;
    }

    public void UnlockAllMaps() {
        for (int i = 0; i < maps.Count; i++) {
            ((MapR)maps[i]).setActive(true);
        }
    }

    /// <summary>
    /// Pairs prefabs with maps by position, so mapsO must not be longer than the map list.
    /// </summary>
    public void setMapsRref(GameObject[] mapsO) {
        for (int i = 0; i < mapsO.Length; i++) {
            ((MapR)maps[i]).setPref(mapsO[i]);
        }
    }

    public int getZombieModeMap(int level) {
        // Level 1 gives 0 and mapMaping[0] = 9, so it returns 10; level 11 returns the same. The
        // level must be at least 1, because a negative C# remainder would index before the array.
        int i = (level - 1) % 10;
        return mapMaping[i] + 1;
    }
}
