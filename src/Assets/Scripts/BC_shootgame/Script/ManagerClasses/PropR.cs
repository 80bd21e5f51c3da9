/*
 * A prop whose count and damage live in PreviewLabs.PlayerPrefs under a fixed prefix plus its
 * name, so name must be set before any setter or initProp. With binit true, a setter only seeds a
 * missing key; otherwise it writes both the field and the pref and flushes.
 */
using UnityEngine;

public class PropR : Object {
	private const string PropCount = "Prop.count";
	private const string PropDamage = "Prop.damage";

	public string name;
	public int price;
	public int power;
	public int count;
	public int damage;

	public int getPower() {
		return power;
	}

	public int getCount() {
		return count;
	}

	public void setCount(int count, bool binit) {
		if(binit) {
			if(!PreviewLabs.PlayerPrefs.HasKey(PropCount+name)) {
				this.count = count;
				PreviewLabs.PlayerPrefs.SetInt(PropCount+name, count);
				PreviewLabs.PlayerPrefs.Flush();
			}
		} else {
			this.count = count;
			PreviewLabs.PlayerPrefs.SetInt(PropCount+name, count);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	public int getDamage() {
		return damage;
	}

	public void setDamage(int damage, bool binit) {
		if(binit) {
			if(!PreviewLabs.PlayerPrefs.HasKey(PropDamage+name)) {
				this.damage = damage;
				PreviewLabs.PlayerPrefs.SetInt(PropDamage+name, damage);
				PreviewLabs.PlayerPrefs.Flush();
			}
		} else {
			this.damage = damage;
			PreviewLabs.PlayerPrefs.SetInt(PropDamage+name, damage);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	public void initProp() {
		count = PreviewLabs.PlayerPrefs.GetInt(PropCount+name, 0);
		// A missing key reads as 0; Medical's damage, never seeded, loads as 0.
		damage = PreviewLabs.PlayerPrefs.GetInt(PropDamage+name, 0);
	}
}
