/*
 * The constructor builds three props and keeps them in a table keyed by PropsClassify, which the
 * getters read back. Each default count and damage is saved only where no saved value exists.
 * initProp then reloads both from the prefs, so saved values win over the defaults.
 */
using UnityEngine;
using System.Collections;

public class PropManagerR {
	private Hashtable props = new Hashtable();

	public PropManagerR() {
		InitProps();
	}

	private void InitProps() {
		PropR medical = new PropR();
		medical.name = "Medical";
		medical.price = 500;
		medical.power = 30;
		// On a fresh save, Medical starts at 1, while Armor and Gloves start at 0 with damage 5.
		medical.setCount(1, true);
		medical.initProp();
		props.Add(PropsClassify.Medical, medical);

		PropR armor = new PropR();
		armor.name = "Armor";
		armor.price = 3000;
		armor.power = 50;
		armor.setCount(0, true);
		armor.setDamage(5, true);
		armor.initProp();
		props.Add(PropsClassify.Armor, armor);

		PropR gloves = new PropR();
		gloves.name = "Gloves";
		gloves.price = 3000;
		gloves.power = 40;
		gloves.setCount(0, true);
		gloves.setDamage(5, true);
		gloves.initProp();
		props.Add(PropsClassify.Gloves, gloves);
	}

	public PropR getMedical() {
		return (PropR)props[PropsClassify.Medical];
	}

	public PropR getCurSelectedArmor() {
		return (PropR)props[PropsClassify.Armor];
	}

	public int getCurSelectedArmorCount() {
		return getCurSelectedArmor().getCount();
	}

	public PropR getCurSelectedGloves() {
		return (PropR)props[PropsClassify.Gloves];
	}

	public int getCurSelectedGlovesCount() {
		return getCurSelectedGloves().getCount();
	}
}
