/*
 * Drives a weapon's legacy Animation and gates firing. bShoot goes false when a blocking clip
 * starts; once the clip ends, Update sets it true and sends setShoot(true) up the hierarchy. Bombs
 * use a timed pull-pin, throw and deploy chain.
 */
using UnityEngine;

public class WeaponAnimR : MonoBehaviour {
	private float preShootTime;
	private bool bShoot=true;
	// Use this for initialization
	void Awake() {
		animation.Stop();
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!bShoot && !animation.isPlaying) {
			bShoot = true;
			gameObject.SendMessageUpwards("setShoot",true);
		}
	}
	public void idle() {
		animation.CrossFade("idle");
	}
	public void reload() {
		// An M3 reload stays shootable while shell inserts fire at 0.1s and 0.6s. m3draw at 1.5s
		// clears bShoot, so the next idle frame re-sends setShoot.
		if(PlayerRManager.player.curSelectedGun == (int)GUNS.BOMB) {
			bShoot = false;
		} else if(PlayerRManager.player.curSelectedGun == (int)GUNS.M3) {
			bShoot = true;
			Invoke("m3Insert",0.1f);
			Invoke("m3Insert",0.6f);
			animation.Play("reload");
			Invoke("m3draw",1.5f);
		} else {
			bShoot = false;
		animation.Play("reload");
		}
	}
	public void draw() {
		if(PlayerRManager.player.curSelectedGun == (int)GUNS.BOMB) {
			DeployBomb();
		} else {
		WeaponR wr = GameR.weaponManager.GetCurSelectWeapon();
		// The shooting interval is 22% of the shoot1 clip; for example, a 1s clip gives 0.22s
		// between shots.
		wr.SetShootingInterval(animation["shoot1"].clip.length*0.22f);
		bShoot = false;
		animation.Play("draw");
		}
	}
	public void shoot1() {
		if(PlayerRManager.player.curSelectedGun == (int)GUNS.BOMB) {
			PullinBomb();
		} else {
		bShoot = false;
		animation.Stop();
		animation["shoot1"].speed = 1f;
		animation.Play("shoot1");
		}
	}
	public void shoot1Loop() {
	}
	public void shootFast() {
		if(animation.IsPlaying("shootfast"))
			return;
		animation["shootfast"].wrapMode = WrapMode.PingPong;
		animation["shootfast"].speed = 2.5f;
		animation.Play("shootfast");
	}
	public void shootEmpty() {
	}
	
	void PullinBomb() {
		animation["pullpin"].speed = 1f;
		animation.Play("pullpin");
		// Pull-pin runs 0.6s and throw 0.5s, so deploy starts 1.1s after shoot1.
		Invoke("throwBomb",0.6f);
	}
	
	void throwBomb() {
		animation["throw"].speed = 1f;
		animation.Play("throw");
		Invoke("DeployBomb",0.5f);
	}
	void DeployBomb() {
		bShoot = false;
		animation.Play("deploy");
	}
	public void BoltpullSound() {
	}
	public void m3draw() {
		SendMessageUpwards("BoltpullSound",SendMessageOptions.DontRequireReceiver);
		bShoot = false;
	}
	public void m3Insert() {
		SendMessageUpwards("InsertshellSound");
	}
}
