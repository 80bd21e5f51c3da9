/*
 * Builds the weapon list from a Weapons XML resource and answers questions about weapon categories
 * and the player's main, sub and current guns. Construction parses the XML, which seeds saved
 * values on first run. It then loads each weapon's persisted state and unlocks four starting guns.
 * Weapons are addressed by their position in the list, and the static arrays name positions in
 * that list. Selections are read and written through PlayerRManager.player, so no selection state
 * lives here.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

		
public class WeaponManagerR {
    	/// <summary>
    	/// Holds WeaponR objects in XML document order; every index-based lookup below relies on
    	/// that order.
    	/// </summary>
    	private ArrayList weapons;
		public static int[] wpAll =new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19};
		public static int[] wpSniperIndex =new int[]{1, 3, 4, 5, 6};
		
		public static int[] wpHandgunIndex =new int[]{9, 10};
	
		public static int[] wpShotgunIndex =new int[]{17, 18};

		public static int[] wpKnifeIndex =new int[]{	55,45};
	
		public static int[] wpRifleIndex =new int[]{0, 1, 6, 7, 8, 13, 14, 15};
		public static int[] wpHeavyMachineGunIndex =new int[]{2, 3, 4, 5, 16};
		
		/// <summary>
		/// Membership here decides whether EquipeGun fills the main slot or the sub slot.
		/// </summary>
		public static int[] mainGunIndex =new int[]{1, 3, 4, 5, 6};
	
		public static int[] subGunIndex = new int[] {0, 2, 7};
		
		private bool bInit;
																	
		public WeaponManagerR() {
			Debug.Log("+++weapon");
			weapons = new ArrayList();
			// Parsing must come first: it seeds the saved clips and active flags before initWeapon
			// reads them back.
			ParseWeaponsXml();
			for(int i=0;i<weapons.Count;i++) {
				((WeaponR)weapons[i]).initWeapon();
				Debug.Log(""+((WeaponR)weapons[i]).shootingInterval);
			}
			Debug.Log("Weapon Count:"+weapons.Count);
			// These four are written as unlocked on every construction, overwriting any saved flag
			// for them.
			GetWeapon((int)GUNS.M16).setActive(true,false);
			GetWeapon((int)GUNS.AWP).setActive(true,false);
			GetWeapon((int)GUNS.deagle).setActive(true,false);
			GetWeapon((int)GUNS.AK47).setActive(true,false);
			InitWpRMB();
		}
		public void InitWpRMB() {
		}
	public string  getPayItemName(GUNS gun) {
			return null;
		}
		public WeaponR GetWeapon(int wpIndex) {
			return (WeaponR)weapons[wpIndex];
		}
		public WeaponR GetCurSelectWeapon() {
			return (WeaponR)weapons[PlayerRManager.player.curSelectedGun];
		}
		public void SetGunActive(GUNS gun) {
			((WeaponR)weapons[(int)gun]).setActive(true,false);
		}
		public int getCurSelectedGun() {
			return PlayerRManager.player.curSelectedGun;
		}
		public int getCurSelectedMainGun() {
			return PlayerRManager.player.curSelectedMainGun;
		}
		public int getCurSelectedSubGun() {
			return PlayerRManager.player.curSelectedSubGun;
		}

		public bool isJuji(int gunIndex) {
			bool b = false;
			for(int i=0;i<wpSniperIndex.Length;i++) {
				if(gunIndex == wpSniperIndex[i]) {
					b = true;
				}
			}
			return b;
		}
		public bool isKnife(int gunIndex) {
			bool b = false;
			for(int i=0;i<wpKnifeIndex.Length;i++) {
				if(gunIndex == wpKnifeIndex[i]) {
					b = true;
				}
			}
			return b;
		}
		public bool isJujiCurSelectGun() {
			bool b = false;
			for(int i=0;i<wpSniperIndex.Length;i++) {
				if(PlayerRManager.player.curSelectedGun == wpSniperIndex[i]) {
					b = true;
				}
			}
			return b;
		}
		public void EquipSniperWp() {
			// Keeps the sub gun if it is already a sniper. Otherwise the first unlocked weapon in
			// wpSniperIndex order becomes the sub gun, and nothing changes if none is unlocked.
			if(isJuji(PlayerRManager.player.curSelectedSubGun)) {
				return;
			}
			for(int i=0;i<wpSniperIndex.Length;i++) {
				WeaponR wr = (WeaponR)weapons[wpSniperIndex[i]];
				if(wr.active) {
					PlayerRManager.player.setCurSelectedSubGun(wpSniperIndex[i]);
					break;
				}
			}
		}
		public void EquipKnifeWp() {
			// Follows the same rule as EquipSniperWp, using wpKnifeIndex.
			if(isKnife(PlayerRManager.player.curSelectedSubGun)) {
				return;
			}
			for(int i=0;i<wpKnifeIndex.Length;i++) {
				WeaponR wr = (WeaponR)weapons[wpKnifeIndex[i]];
				if(wr.active) {
					PlayerRManager.player.setCurSelectedSubGun(wpKnifeIndex[i]);
					break;
				}
			}
		}
		public bool CheckCurGunEquiped(int gunIndex) {
			// Reads the selections through the shared GameR.weaponManager instance rather than
			// this object.
			if(GameR.weaponManager.getCurSelectedMainGun()==gunIndex || GameR.weaponManager.getCurSelectedSubGun()==gunIndex) {
				return true;
			}
			return false;
		}
		public void EquipeGun(int indexGun) {
			// Index 3 is in mainGunIndex, so it becomes the main gun; index 9 is not, so it
			// becomes the sub gun. Either way it also becomes the current gun.
			if(CheckBMainGun(indexGun)) {
				PlayerRManager.player.setCurSelectedMainGun(indexGun);
			} else {
				PlayerRManager.player.setCurSelectedSubGun(indexGun);
			}
			PlayerRManager.player.setCurSelectedGun(indexGun);
		}
		public void EquipeCurSelectedGun() {
			// If the current gun is neither the main gun nor the sub gun, the selection falls back
			// to the main gun.
			if(PlayerRManager.player.curSelectedGun != PlayerRManager.player.curSelectedSubGun && PlayerRManager.player.curSelectedGun!=PlayerRManager.player.curSelectedMainGun) {
				PlayerRManager.player.setCurSelectedGun(PlayerRManager.player.curSelectedMainGun);
			}
		}
		public bool isMainGunCurSelectGun() {
			bool b = false;
			foreach(int j in mainGunIndex) {
				if(PlayerRManager.player.curSelectedGun == j) {
					b = true;
				}
			}
			return b;			
		}
		public bool isSniper(int wpIndex) {
			bool b = false;
			for(int i=0;i<wpSniperIndex.Length;i++) {
				if(wpIndex == wpSniperIndex[i]) {
					b = true;
				}
			}
			return b;
		}
		public bool CheckBMainGun(int gunindex) {
			bool b = false;
			foreach(int j in mainGunIndex) {
				if(j==gunindex) {
					b= true;
				}
			}
			return b;
		}
		void ParseWeaponsXml() {
			TextAsset asset = (TextAsset)Resources.Load("Weapons",typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(asset.text);
			XmlNode weapons = doc.SelectSingleNode("weapons");
			XmlNodeList list = weapons.ChildNodes;
			foreach(XmlNode node in list) {
				WeaponR wr = new WeaponR();
				XmlElement ele = (XmlElement)node;
				XmlNodeList list2 = ele.ChildNodes;
				foreach(XmlNode node2 in list2) {
					// Children are matched by tag name, and unknown tags are skipped. spriteName
					// must come before clips and active, because their saved keys are built from
					// it at that moment.
					if(	"name".Equals(node2.Name)) {
						wr.setName(node2.InnerText);
					} else if( "spriteName".Equals(node2.Name)) {
						wr.setSpriteName(node2.InnerText);
					} else if( "initAttackPower".Equals(node2.Name)) {
						wr.setInitAttackPower(float.Parse(node2.InnerText));
					} else if( "bulletsPerClip".Equals(node2.Name)) {
						wr.setBulletsPerClip(int.Parse(node2.InnerText));
					} else if( "clipPrice".Equals(node2.Name)) {
						wr.setClipPrice(int.Parse(node2.InnerText));
					} else if( "price".Equals(node2.Name)) {
						wr.setPrice(int.Parse(node2.InnerText));
					} else if( "clips".Equals(node2.Name)) {
						wr.setClips(int.Parse(node2.InnerText),true);
					} else if( "active".Equals(node2.Name)) {
						// Writes false only when no saved flag exists, so earlier unlocks survive;
						// the element's text is only logged.
						wr.setActive(false,true);
						Debug.Log(node2.InnerText);
					} else if( "FRATES".Equals(node2.Name)) {
						wr.setFRATES(float.Parse(node2.InnerText));
					} else if( "RELOAD".Equals(node2.Name)) {
						wr.setRELOAD(float.Parse(node2.InnerText));
					}
				}
				// The id attribute minus one is used only for the sniper flag. It agrees with the
				// list position only if ids run 1, 2, 3 in document order.
				int i = int.Parse(ele.GetAttribute("id"))-1;
				wr.bSniper = isSniper(i);
				this.weapons.Add(wr);
			}
		}
		public void SetWeaponsPref( GameObject[] wpo) {
			// wpo must not be longer than the weapon list, or GetWeapon throws; entry i becomes
			// the prefab of weapon i.
			for(int i=0;i<wpo.Length; i++) {
				WeaponR wr = GetWeapon(i);
				wr.setPref(wpo[i]);
			}
		}
	}
