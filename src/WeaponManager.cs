/*
 * Keeps one carried item visible at a time across four slots (primary, secondary, melee, special)
 * and cycles them on the change-weapon input. Update calls WeaponSwitch, which picks the next
 * filled slot, sets curWeapon and starts Putaway. Putaway then calls SelectWeapon on a later
 * frame, which deactivates every child of this object and reactivates only the chosen one with its
 * draw clip and sound. The switching flag, set in Putaway and cleared in SelectWeapon, blocks new
 * switches in between. Save and Load store slot names and item flags in PlayerPrefs and delegate
 * per-weapon state to the ak, pm and bolt components.
 */
using UnityEngine;
using System.Collections;

public class WeaponManager : MonoBehaviour{

	/// <summary>
	/// WeaponSwitch cycles primary, secondary, meele, spetial and back to primary, skipping empty
	/// slots.
	/// </summary>
	public enum CurrentWeapon{
		primary, 
		secondary,
		meele,
		spetial
	}

	//------- WEAPONS

	public GameObject primaryWeapon;
	public GameObject secondaryWeapon;
	/// <summary>
	/// Holds the parent object of the detector or bolt, as set by SetDetector and SetBolt, not the
	/// item itself.
	/// </summary>
	public GameObject spetial;
	public GameObject meele;

	public GameObject detector;
	public GameObject bolt;

	//Ak
	public GameObject ak, pm,knife;
	public GameObject akBulletPrefab;
	public GameObject pmBulletPrefab;

	//Invetory Ak
	public GameObject invAK, invPM, invKnife, invDetector,invBolt;

	/// <summary>
	/// While true, SelectWeapon leaves every child inactive and Update ignores the switch input.
	/// </summary>
	public bool hidden;

	//Current index
	public CurrentWeapon weaponType;

	public AudioClip soundDraw;
	/// <summary>
	/// Compared with the default clip of the weapon's Animation; only a weapon whose default clip
	/// has this name gets the draw clip replayed.
	/// </summary>
	public string animDraw;

	//Current Weapon
	public GameObject curWeapon;

	//Switching state
	private bool switching;

	/// <summary>
	/// curWeapon must be assigned beforehand, because SelectWeapon dereferences it.
	/// </summary>
	void Awake(){
		SelectWeapon(curWeapon);
	}

	void Update(){

		if(InputManager.changeWeapon && !switching && !hidden){
			if(curWeapon){
				// A switch away from a weapon proceeds only when it has an Animation whose default
				// clip is animDraw and that clip has stopped playing.
				if(curWeapon.GetComponent<Animation>() != null && curWeapon.GetComponent<Animation>().clip.name == animDraw && !curWeapon.GetComponent<Animation>().IsPlaying(animDraw)){
					WeaponSwitch();
				}
			}else{
				WeaponSwitch();
			}
		}

	}

	public void Hide(){
		hidden = true;
		DeselectAll();
	}

	public void Unhide(){
		hidden = false;
		SelectWeapon(curWeapon);
	}

	//Switch between weapons
	public void WeaponSwitch(){

		// Example: from primary with secondary empty but meele filled, the meele branch runs,
		// Putaway(meele) starts and weaponType becomes meele. If only the current slot is filled,
		// weaponType stays the same and no coroutine starts.
		if(weaponType == CurrentWeapon.spetial){

			if(primaryWeapon != null){
				StartCoroutine(Putaway(primaryWeapon));
				weaponType = CurrentWeapon.primary;
			}else if(secondaryWeapon != null){
				StartCoroutine(Putaway(secondaryWeapon));
				weaponType = CurrentWeapon.secondary;
			}else if(meele != null){
				StartCoroutine(Putaway(meele));
				weaponType = CurrentWeapon.meele;
			}else if(spetial != null){
				weaponType = CurrentWeapon.spetial;
			}
		}else if(weaponType == CurrentWeapon.primary){
			if(secondaryWeapon != null){
				StartCoroutine(Putaway(secondaryWeapon));
				weaponType = CurrentWeapon.secondary;
			}else if(meele != null){
				StartCoroutine(Putaway(meele));
				weaponType = CurrentWeapon.meele;
			}else if(spetial != null){
				StartCoroutine(Putaway(spetial));
				weaponType = CurrentWeapon.spetial;
			}else if(primaryWeapon != null){
				weaponType = CurrentWeapon.primary;
			}
		}else if(weaponType == CurrentWeapon.secondary){
			if(meele != null){
				StartCoroutine(Putaway(meele));
				weaponType = CurrentWeapon.meele;
			}else if(spetial != null){
				StartCoroutine(Putaway(spetial));
				weaponType = CurrentWeapon.spetial;
			}else if(primaryWeapon != null){
				StartCoroutine(Putaway(primaryWeapon));
				weaponType = CurrentWeapon.primary;
			}else if(secondaryWeapon != null){
				weaponType = CurrentWeapon.secondary;
			}
		}else if(weaponType == CurrentWeapon.meele){
			if(spetial != null){
				StartCoroutine(Putaway(spetial));
				weaponType = CurrentWeapon.spetial;
			}else if(primaryWeapon != null){
				StartCoroutine(Putaway(primaryWeapon));
				weaponType = CurrentWeapon.primary;
			}else if(secondaryWeapon != null){
				StartCoroutine(Putaway(secondaryWeapon));
				weaponType = CurrentWeapon.secondary;
			}else if(meele != null){
				weaponType = CurrentWeapon.meele;
			}
		}

		
		//Select current weapon from the index
		if(weaponType == CurrentWeapon.meele){
			curWeapon = meele;
		}else if(weaponType == CurrentWeapon.primary){
			curWeapon = primaryWeapon;
		}else if(weaponType == CurrentWeapon.secondary){
			curWeapon = secondaryWeapon;
		}else if(weaponType == CurrentWeapon.spetial){
			curWeapon = spetial;
		}
	}
	
	//Deselect all the weapon
	private void DeselectAll(){

		// Only direct children are touched, so a weapon that is not a child of this transform
		// stays active.
		for(int i = 0; i < transform.childCount; i++){
			if(transform.GetChild(i).gameObject.activeSelf){
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	
	//Wait a moment before selecting the weapon
	private IEnumerator Putaway(GameObject weapon){
		// Blocks further switching in Update until SelectWeapon resets the flag.
		switching = true;
		
		// The short wait moves the selection onto a later frame.
		yield return new WaitForSeconds(0.01f);
		
		// With at most one child or no curWeapon, the selection is skipped and switching is not
		// reset here.
		if(transform.childCount > 1){
			if(curWeapon){
				SelectWeapon(weapon);
			}
		}
	}

	//Select the current weapon
	private void SelectWeapon(GameObject weapon){


		// Assumes weapon is not null; a null one throws on GetComponent below.
		curWeapon = weapon;

		if(curWeapon.GetComponent<Animation>() != null){
			if(curWeapon.GetComponent<Animation>().clip.name == animDraw){
				// Rewind restarts the draw clip from its beginning even if it last ended there.
				curWeapon.GetComponent<Animation>().Rewind(animDraw);
				curWeapon.GetComponent<Animation>().Play(animDraw);
			}
		}

		DeselectAll();

		if(!hidden){

			weapon.SetActive(true);

			if(curWeapon.GetComponent<AudioSource>() != null){
				curWeapon.GetComponent<AudioSource>().clip = soundDraw;
				curWeapon.GetComponent<AudioSource>().Play();
			}

			// Cleared only while visible; Unhide calls SelectWeapon again, which resets it.
			switching = false;
		}
	}

	public void SetPrimary(GameObject go){

		if(primaryWeapon != null){
			primaryWeapon.SetActive(false);
		}

		// The replaced object is deactivated first so it does not stay visible, and the new one is
		// selected at once without the coroutine.
		primaryWeapon = go;

		weaponType = CurrentWeapon.primary;

		SelectWeapon(primaryWeapon);
	}

	public void SetSecondary(GameObject go){

		if(secondaryWeapon != null){
			secondaryWeapon.SetActive(false);
		}

		secondaryWeapon = go;

		weaponType = CurrentWeapon.secondary;

		SelectWeapon(secondaryWeapon);
	}

	public void SetMeele(GameObject go){

		if(meele != null){
			meele.SetActive(false);
		}
		
		meele = go;
		
		weaponType = CurrentWeapon.meele;
		
		SelectWeapon(meele);
	}

	public void SetDetector(GameObject go){
		if(detector != null){
			detector.SetActive(false);
		}

		detector = go;

		// The item is activated directly because SelectWeapon only activates its parent, which
		// becomes the special slot.
		detector.SetActive(true);
		
		spetial = detector.transform.parent.gameObject;
		
		weaponType = CurrentWeapon.spetial;
		
		SelectWeapon(spetial);
	}

	public void SetBolt(GameObject go){

		if(bolt != null){
			bolt.SetActive(false);
		}

		bolt = go;
		
		bolt.SetActive(true);
		
		spetial = bolt.transform.parent.gameObject;
		
		weaponType = CurrentWeapon.spetial;
		
		SelectWeapon(spetial);
	}

	//Save / Load

	public void Save(){
		// curWeapon must be non-null here; the text "null" marks an empty slot for Load.
		PlayerPrefs.SetString("wManagerCurrentWeapon", curWeapon.name);

		if(primaryWeapon){
			PlayerPrefs.SetString("wManagerPrimaryWeapon", primaryWeapon.name);
		}else{
			PlayerPrefs.SetString("wManagerPrimaryWeapon", "null");
		}
		if(secondaryWeapon){
			PlayerPrefs.SetString("wManagerSecondaryWeapon", secondaryWeapon.name);
		}else{
			PlayerPrefs.SetString("wManagerSecondaryWeapon", "null");
		}
		if(spetial){
			PlayerPrefs.SetString("wManagerSpetialWeapon", spetial.name);
		}else{
			PlayerPrefs.SetString("wManagerSpetialWeapon", "null");
		}


		// The flag is written only when the item is active, so an earlier stored 1 is kept
		// otherwise.
		if(bolt.activeSelf){
			PlayerPrefs.SetInt("HaveBolt", 1);
		}

		if(detector.activeSelf){
			PlayerPrefs.SetInt("HaveDetector", 1);
		}

		//Save weapons
		if(curWeapon != ak){
			// The weapon is active during its Save call and is switched back off unless it is the
			// current weapon.
			ak.SetActive(true);
		}
		ak.GetComponent<Weapon>().Save();
		if(curWeapon != ak){
			ak.SetActive(false);
		}

		if(curWeapon != pm){
			pm.SetActive(true);
		}

		pm.GetComponent<Weapon>().Save();
		if(curWeapon != pm){
			pm.SetActive(false);
		}


		// Remembers the bolt's state so it can be restored after its Save call.
		bool haveBolt = bolt.activeSelf;
		if(curWeapon != spetial){
			bolt.SetActive(true);
		}

		bolt.GetComponent<ThrowBolt>().Save();
		bolt.SetActive(haveBolt);


	}

	public void Load(){
		string weapon = string.Empty;

		//Primary Weapon
		weapon = PlayerPrefs.GetString("wManagerPrimaryWeapon");
		if(weapon == "null"){
			primaryWeapon = null;
		}else{
			// Both name checks run; a name matching neither weapon leaves the slot unchanged.
			if(weapon == ak.name){
				primaryWeapon = ak;
			}

			if(weapon == pm.name){
				primaryWeapon = pm;
			}
		}

		//Secondary Weapon
		weapon = PlayerPrefs.GetString("wManagerSecondaryWeapon");
		if(weapon == "null"){
			secondaryWeapon = null;
		}else{
			if(weapon == ak.name){
				secondaryWeapon = ak;
			}
			
			if(weapon == pm.name){
				secondaryWeapon = pm;
			}
		}

		//Spetial Weapon
		weapon = PlayerPrefs.GetString("wManagerSpetialWeapon");
		// When the saved value is "null", spetial and both items are left as they are.
		if(weapon != "null"){

			// With both flags set, SetDetector runs last, so the detector's parent ends up as
			// spetial.
			if(PlayerPrefs.GetInt("HaveBolt") == 1){
				SetBolt(bolt);
			}else{
				bolt.SetActive(false);
			}
			
			if(PlayerPrefs.GetInt("HaveDetector") == 1){
				SetDetector(detector);
			}else{
				detector.SetActive(false);
			}
			
			// With neither item active, the special slot is cleared.
			if(!bolt.activeSelf && !detector.activeSelf){
				spetial = null;
			}

		}

		//Current WEapon
		weapon = PlayerPrefs.GetString("wManagerCurrentWeapon");
		// Later matches override earlier ones; with no match, curWeapon keeps its previous value.
		if(primaryWeapon && weapon == primaryWeapon.name){
			curWeapon = primaryWeapon;
			weaponType = CurrentWeapon.primary;
		}
		
		if(secondaryWeapon && weapon == secondaryWeapon.name){
			curWeapon = secondaryWeapon;
			weaponType = CurrentWeapon.secondary;
		}
		
		if(spetial && weapon == spetial.name){
			curWeapon = spetial;
			weaponType = CurrentWeapon.spetial;
		}
		
		if(meele && weapon == meele.name){
			curWeapon = meele;
			weaponType = CurrentWeapon.meele;
		}


		//Load weapons settings
		ak.SetActive(true);
		// Each weapon is active only around its Load call; DeselectAll and SelectWeapon then show
		// the current one.
		ak.GetComponent<Weapon>().Load();
		ak.SetActive(false);
		
		pm.SetActive(true);
		pm.GetComponent<Weapon>().Load();
		pm.SetActive(false);
		
		// Keeps the bolt's active state decided by the special-slot step above.
		bool haveBolt = bolt.activeSelf;
		bolt.SetActive(true);
		bolt.GetComponent<ThrowBolt>().Load();
		bolt.SetActive(haveBolt);

		DeselectAll();

		//Select the weapon
		SelectWeapon(curWeapon);
	}
}
