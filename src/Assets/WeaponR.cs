/*
 * Holds one weapon's stats together with the player's saved progress for it. The stats come from
 * the XML parse. Bullets, clips, the active flag and the level are persisted in
 * PreviewLabs.PlayerPrefs under keys made of a prefix plus spriteName. Each persisting setter
 * either seeds a value only when no key exists (binit true) or overwrites and flushes it.
 * initWeapon later reads all of these values back into the fields.
 */
using UnityEngine;

public class WeaponR : Object {
	public const string WeaponBullet = "W.bullet";
	public const string WeaponAttackPower = "W.attackPower";
	public const string WeaponActive = "W.active";
	public const string WeaponClips = "W.clips";
	public const string WeaponLV = "W.LV";
	public float FRATES = 0,RELOAD=0;
 	public int LV=0;
	public string name;
	public string spriteName;
	public bool bSniper;
	public float initAttackPower;
	public int bulletsPerClip;
	public int clipPrice;
		public int priceTmp;
		public int price {
			// The backing field holds the price minus 6789, and the getter adds it back: setting
			// 1000 stores -5789 and reads 1000.
			get {return priceTmp+6789;}
			set {priceTmp = value - 6789;}
		}
	public int rmb;
	public float shootingInterval;
	public int bullets;
	float baseAttackPower;
	public float attackPower {
		// Each level adds a fifth of the base power; for example, base 10 at LV 2 gives 10 + 0.4 ×
		// 10 = 14.
		get {return baseAttackPower + (LV/5f) * baseAttackPower;}
		set {baseAttackPower = value;}
	}
	public bool active;
	public int clips;
	public GameObject pref;
	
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
	
	public int getBullets() {
		return bullets;
	}
	
	public void setBullets(int bullets, bool binit) {
		if(binit) {
			// In seeding mode, the field and the saved value change only on first run, so stored
			// progress is kept; the other setters follow the same pattern.
			if(!PreviewLabs.PlayerPrefs.HasKey(WeaponBullet+spriteName)) {
				this.bullets = bullets;
				PreviewLabs.PlayerPrefs.SetInt(WeaponBullet+spriteName, bullets);
				PreviewLabs.PlayerPrefs.Flush();
			}
		}else {
			this.bullets = bullets;
			PreviewLabs.PlayerPrefs.SetInt(WeaponBullet+spriteName, bullets);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}
	
	public int getBulletsPerClip() {
		return bulletsPerClip;
	}
	
	public void setBulletsPerClip(int bulletsPerClip) {
		this.bulletsPerClip = bulletsPerClip;
	}
	
	public float getInitAttackPower() {
		return initAttackPower;
	}
	
	public void setInitAttackPower(float initAttackPower) {
		this.initAttackPower = initAttackPower;
	}
	
	public int getClipPrice() {
		return clipPrice;
	}
	
	public void setClipPrice(int clipPrice) {
		this.clipPrice = clipPrice;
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
	
	public void setActive(bool active, bool binit) {
		if(binit) {
			if(!PreviewLabs.PlayerPrefs.HasKey(WeaponActive+spriteName)) {
				this.active = active;
				PreviewLabs.PlayerPrefs.SetBool(WeaponActive+spriteName,active);
				PreviewLabs.PlayerPrefs.Flush();
			}
		} else {
			Debug.Log(WeaponActive+spriteName+active);
			this.active = active;
			PreviewLabs.PlayerPrefs.SetBool(WeaponActive+spriteName,active);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}
	
	public int getClips() {
		return clips;
	}
	
	public void setClips(int clips, bool binit) {
		if(binit) {
			if(!PreviewLabs.PlayerPrefs.HasKey(WeaponClips+spriteName)) {
				this.clips = clips;
				PreviewLabs.PlayerPrefs.SetInt(WeaponClips+spriteName,clips);
				PreviewLabs.PlayerPrefs.Flush();
			}
		}else {
			this.clips = clips;
			PreviewLabs.PlayerPrefs.SetInt(WeaponClips+spriteName,clips);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}
	public float getFRATES() {
		return FRATES;
	}

	public void setFRATES(float fRATES) {
		FRATES = fRATES;
	}
	public float getRELOAD() {
		return RELOAD;
	}
	
	public void setRELOAD(float rELOAD) {
		RELOAD = rELOAD;
	}

	public int getLV() {
		return LV;
	}

	public void setLV(int lV,bool binit) {
		if(binit) {
			if(!PreviewLabs.PlayerPrefs.HasKey(WeaponLV+spriteName)) {
				LV = lV;
				PreviewLabs.PlayerPrefs.SetInt(WeaponLV+spriteName,lV);
				PreviewLabs.PlayerPrefs.Flush();
			}
		} else {
			LV = lV;
			PreviewLabs.PlayerPrefs.SetInt(WeaponLV+spriteName,lV);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}
	public GameObject getPref() {
		return pref;
	}

	public void setPref(GameObject go) {
		pref = go;
	}
	public void SetShootingInterval(float si) {
		shootingInterval = si;
	}

	public void SetRmb(int rb) {
		rmb = rb;
	}
	
	/// <summary>
	/// Returns a fifth of the price, truncated; for example, a price of 1000 costs 200.
	/// </summary>
	public int UpgradeToLvNeedCoins() {
		return (int)(price * 0.2f);
	}
	
	public void initWeapon() {
		bullets = PreviewLabs.PlayerPrefs.GetInt(WeaponBullet+spriteName,0);
		// A missing or non-positive saved power falls back to initAttackPower from the XML.
		baseAttackPower = PreviewLabs.PlayerPrefs.GetFloat(WeaponAttackPower+spriteName,0);
		if(baseAttackPower<=0) {
			baseAttackPower = initAttackPower;
		}
		// When keys are absent, the defaults are locked, 0 bullets, 0 clips and level 0.
		active = PreviewLabs.PlayerPrefs.GetBool(WeaponActive+spriteName,false);
		clips = PreviewLabs.PlayerPrefs.GetInt(WeaponClips+spriteName,0);
		LV = PreviewLabs.PlayerPrefs.GetInt(WeaponLV+spriteName,0);
	}
}
