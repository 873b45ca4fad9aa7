/*
 * Lets the player swap between a primary and an optional secondary attack. Each attack's stats
 * come from saved weapon type and level. Two EnergyBar objects are used: energy drives the active
 * weapon, and energy2 holds the other weapon's charge. SwitchWeapon swaps their current values on
 * each switch. Update accepts the swap by tap or click only while this GUITexture is enabled,
 * which loadWeapons turns on when a second weapon is saved. The static WEAPON exposes the active
 * type, and FINGER_ID tracks the touch that triggered a switch.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponProperties : System.Object {
	public int weapon;
	public Texture2D icon;
	
	public float energyStep;
	public float energyRequired;
	public float maxEnergy;
	
	public WeaponProperties(int _weapon, Texture2D _icon, float _step, float _required) {
		weapon = _weapon;
		icon = _icon;
		energyStep = _step;
		energyRequired = _required;
		// Every weapon starts with a maximum of 100. Only the level formulas below change it.
		maxEnergy = 100;
	}
}
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class WeaponSwitcher : MonoBehaviour {
	[System.NonSerialized]
	public static int WEAPON = 1;
	[System.NonSerialized]
	public static int FINGER_ID = -1;
	
	public GUITexture weaponIcon;
	
	public WeaponProperties weapon1;
	public WeaponProperties weapon2;
	public int weaponIndex;
	
	public Texture2D laser;
	public Texture2D rocket;
	public Texture2D flame;
	
	public EnergyBar energy;
	public GUITexture energyTex;
	
	public EnergyBar energy2;
	public GUITexture energy2Tex;
	public float energy2Charger;
	
	private int maxEnergy2Width;
	
	///<summary>
	///Load attack (Weapon) properties (Type, Icon, Step, Required)
	///</summary>
	public virtual void loadWeapons() {
		int w1=PlayerPrefs.GetInt("weapon1",1);
		int w2=PlayerPrefs.GetInt("weapon2",0);
		int charger=PlayerPrefs.GetInt("charger",0);
		Debug.Log("Charger: "+charger);
		if (charger>0){
			// With charger 3 this gives 0.25 + 2*0.05 = 0.35. With charger 0 the existing value is
			// kept.
			energy2Charger=0.25f+(charger-1)*0.05f;
		}
		//Load weapon level.
		int weaponLevel=PlayerPrefs.GetInt("weapon_level_"+w1.ToString(),2);
		weapon1=GetWeaponProperties(w1, weaponLevel);
		
		// Captures the bar's full width before SwitchWeapon starts shrinking it.
		maxEnergy2Width=(int)energyTex.pixelInset.width;
		// Weapon type 0 means there is no second weapon, so the switcher is enabled only when one
		// exists.
		if(w2!=0){
			guiTexture.enabled=true;
			energyTex.enabled=true;

			weaponLevel=PlayerPrefs.GetInt("weapon_level_"+w2.ToString(),2);
			weapon2=GetWeaponProperties(w2, weaponLevel);
		}
	}
	
	///<summary>
	///Change weapon interface and setting.
	///</summary>
	public virtual void reloadActiveWeapon() {
		WeaponProperties weapon=weapon1;
		// Index 1 selects the second weapon, and any other index selects the first.
		if(weaponIndex==1)
			weapon=weapon2;
			
		WEAPON=weapon.weapon;
		weaponIcon.texture=weapon.icon;
		energy.step=weapon.energyStep;
		energy.required=weapon.energyRequired;
		energy.max=weapon.maxEnergy;
	}
	
	public virtual void Start () {
		weaponIndex=0;	//Laser
		loadWeapons();
		//Reload active weapon data.
		reloadActiveWeapon();
		
		//Set energy2 attack fully charged.
		//Weapon has 2 attacks. One is always ready.
		energy2.current=100;
	}
	
	///<summary>
	///Get weapon properties.
	///</summary>
	public virtual WeaponProperties GetWeaponProperties(int weapon, int weaponLevel) {
		WeaponProperties weaponProperties=null;
		// Types 1, 2 and 3 map to laser, rocket and flame. Any other type returns null.
		switch(weapon){
			case 1:
				weaponProperties = GetLaserProperties(weaponLevel);
				break;
			case 2:
				weaponProperties = GetRocketProperties(weaponLevel);
				break;
			case 3:
				weaponProperties= GetFlameProperties(weaponLevel);
				break;
		}
		return weaponProperties;
	}
	
	public virtual void Update (){
		if (guiTexture.enabled){
			if (MainCameraScript.CONTROL>0){
				CheckTouch();
			}else {
				CheckMouse();
			}
		}
	}
	
	///<summary>
	///Touch & hold when pressing on bottom left.
	///</summary>
	public virtual void CheckTouch (){
		// No finger is tracked, so the first touch that begins on the button is claimed and
		// switches once. Further switches wait until that finger lifts.
		if (FINGER_ID==-1) {
			for (int i = 0; i < Input.touchCount; i ++) {
					Touch t=Input.GetTouch(i);
				if (guiTexture.HitTest(t.position)&&(t.phase==TouchPhase.Began)) {
					FINGER_ID=t.fingerId;
					SwitchWeapon();
					break;
				}
			}
		}else {
			for (int i = 0; i < Input.touchCount; i ++) {
				Touch t=Input.GetTouch(i);
				
				//Anuleaza
				if (t.phase==TouchPhase.Ended) {
					if (Input.GetTouch(i).fingerId==FINGER_ID) {
						FINGER_ID=-1;
						break;
					}
				}
			}
		}
	}
	
	///<summary>
	///Click bottom left corner, once.
	///</summary>
	public virtual void CheckMouse (){
		if (Input.GetMouseButtonDown(0)&&(guiTexture.HitTest(Input.mousePosition))){
			// Marks the click as used. ReleasePointer clears the flag at the end of the frame.
			MainCameraScript.POINTER_CONSUMED=true;
			StartCoroutine(ReleasePointer());
			SwitchWeapon();
		}
	}
	public virtual IEnumerator ReleasePointer (){
		yield return new WaitForEndOfFrame();
		MainCameraScript.POINTER_CONSUMED=false;
	}
	
	///<summary>
	///Switch weapon.
	///</summary>
	public virtual void SwitchWeapon (){
		weaponIndex++;
		if(weaponIndex>1)
			weaponIndex=0;
		
		// The stored bar recharges at a fraction of the active weapon's step, e.g. 6 * 0.35 = 2.1.
		float step=energy.step*energy2Charger;
		
		energy2.step=step;
		energy2.max=energy.max;
		
		// Swaps charges so the weapon being left keeps its energy in energy2 while the incoming
		// one resumes its own.
		float current=energy.current;
		energy.current=energy2.current;
		
		energy2.current=current;
		
		Rect inset=energyTex.pixelInset;
		// Scales the bar by the stored charge against the outgoing weapon's max, since energy.max
		// is reassigned only below. For example, width 100 with charge 50 and max 100 gives 50.
		inset.width=maxEnergy2Width*energy2.current/energy.max;
		energyTex.pixelInset=inset;
		
		switch(weaponIndex){
			case 0:
				WEAPON=weapon1.weapon;
				weaponIcon.texture=weapon1.icon;
				energy.step=weapon1.energyStep;
				energy.required=weapon1.energyRequired;
				energy.max=weapon1.maxEnergy;
				break;
			case 1:
				WEAPON=weapon2.weapon;
				weaponIcon.texture=weapon2.icon;
				energy.step=weapon2.energyStep;
				energy.required=weapon2.energyRequired;
				energy.max=weapon2.maxEnergy;
				break;
		}
	}
	///<summary>
	///Get laser properties by weapon level.
	///</summary>
	public virtual WeaponProperties GetLaserProperties (int weaponLevel){
		WeaponProperties laserProps = new WeaponProperties(1, laser, 3, 20);
		// At level 2 the step is 3 + 3 = 6.
		laserProps.energyStep+=(1.5f*weaponLevel);
		return laserProps;
	}
	
	///<summary>
	///Get rocket properties by weapon level.
	///</summary>
	public virtual WeaponProperties GetRocketProperties (int weaponLevel){
		WeaponProperties rocketProps = new WeaponProperties(2, rocket, 15, 99);
		// At level 2 the maximum is 100 + 50 = 150.
		rocketProps.maxEnergy+= (25*weaponLevel);
		return rocketProps;
	}
	
	///<summary>
	///Get flame properties by weapon level.
	///</summary>
	public virtual WeaponProperties GetFlameProperties (int weaponLevel){
		WeaponProperties flameProps= new WeaponProperties(3, flame, 2, 20);
		Debug.Log("weapon level: "+weaponLevel);
		// At level 2 the required energy is 20 - 5 = 15.
		flameProps.energyRequired-= (2.5f*weaponLevel);
		return flameProps;
	}
	
	public virtual void Main () {}
}
