/*
 * Drives a first-person gun each frame: it reads input, fires raycast shots, reloads from an
 * inventory pool, toggles aiming and keeps the HUD in step. Update runs the whole chain. When the
 * player is not running, it decays and clamps the spread, builds a jittered ray from screen
 * centre, fires in auto or single mode, then starts delayed reloads through Invoke. Aiming, blur,
 * position and field of view are handled after that whatever the run state. Hit reads the ray
 * field that Update set in the same frame, and ReloadOverall and Reload turn canShoot back on once
 * reloadTime has passed. Save and Load keep the three ammo counts in PlayerPrefs under keys that
 * end with the GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using System.Linq;
using UnityStandardAssets.ImageEffects;

// Simple Weapon Script

[RequireComponent(typeof(AudioSource))]
public class Weapon : MonoBehaviour {
	
	// Mask
	public LayerMask mask;
	
	// This will be used to determine whether the player is running or not
	public PlayerController player;
	
	// Rotation
	Vector3 rot;
	
	// Run Position
	public Vector3 runRotation;
	/// <summary>
	/// Set once in Awake from the starting local angles, and used as the rotation target whenever
	/// the player is not running.
	/// </summary>
	Vector3 origRotation;
	
	// Crosshair
	public Image crosshairObj;
	
	// Hit Marker
	public Image hitMarker;
	
	// Weapon Image
	public Image weaponImg;
	
	// Weapon Sprite
	public Sprite weaponSprite;
	
	// Bullet Counter
	public Text bulletText;

	// Light Fire Effect
	public Light fireLight;
	
	// Muzzle particle
	public ParticleSystem muzzle;
	
	// Reference to the weapon shake component
	public CameraShake weaponShake;
	
	// Reference to the camera shake component
	public CameraShake cameraShake;
	
	// Aiming
	bool aim;
	
	// Aiming
	[Space (10)]
	[Header ("Aiming")]
	[Space (2)]
	// Default field of view
	public float defaultFOV = 60.0f;
	
	// Field of view while aiming
	public float aimedFOV = 45.0f;
	
	// Use this value to control the field of view transition speed
	public float smoothFOV = 10.0f;
	
	// Use this value to control the aiming transition speed
	public float smoothAim = 12.5f;
	
	// This will be the hip position of the weapon
	public Vector3 hipPosition;
	
	// This will be the aiming position of the weapon
	public Vector3 aimPosition;
	
	// Shooting Mode
	[Header ("Shooting Mode")]
	public FireMode fireMode = FireMode.auto;

	// Key to switch shooting mode
	public KeyCode fireModeSwitchKey = KeyCode.X;
	
	//Auto fire
	[Space (4)]
	public bool canAutoFire = true;
	
	//Semi fire
	public bool canSemiFire = true;

	// Animation
	[Space (10)]
	[Header ("Animation")]
	[Space (2)]
	// Refefence to animation
	public Animation anim;
	
	// Draw animation
	public AnimationClip draw;
	
	// Reload animation
	public AnimationClip reload;
	
	// Store all your shooting animations in here
	public AnimationClip[] shoot;

	// Particles
	[Header ("Particles")]
	public Transform groundParticle;
	/// <summary>
	/// Impact prefabs chosen in Hit by the tag of the object struck; a null slot spawns nothing for
	/// that tag.
	/// </summary>
	public Transform bloodParticle;
	/// <summary>
	/// Used for both the Concrete and Asphalt tags.
	/// </summary>
	public Transform concreteParticle;
	public Transform metalParticle;
	public Transform woodParticle;
	public Transform untaggedParticle;
	
	// Sound
	[Header ("Sounds")]
	public AudioClip[] shootSound;
	/// <summary>
	/// Played with PlayOneShot on the required AudioSource, so it can overlap the shot sounds.
	/// </summary>
	public AudioClip reloadSound;
	
	// No editables
	// "Is Shooting" Status
	bool isShooting;
	
	// Float to store the time the player will be allowed to fire again, after firing
	float fireRateTimer;
	
	// Use this to have certain control over the spread multiplier and not let it run amok, crashing the game
	float spreadTimer;
	
	// Use this when checking the amount of spread currently on the crosshair
	float currentSpread;
	
	// Blur effects
	VignetteAndChromaticAberration blur;
	/// <summary>
	/// Targets for the aim blur: set to the aimed or hip values each frame, then eased into the
	/// camera effect.
	/// </summary>
	float radialBlur;
	float vignette;
	float blurDistance;
	
	// Raycast
	RaycastHit hit;
	/// <summary>
	/// Rebuilt each frame in Update before the fire checks, so Hit always casts the ray for the
	/// current frame's spread.
	/// </summary>
	Ray ray; 
	
	// Shooting Mode Selection
	public enum FireMode {single, auto};
		
	// Weapon stats 
	[Header ("Weapon Stats")]
	// The amount of damage your weapon should do to the enemy
	public float damage = 60.0f; 
	
	// This value affects the actual fire rate. Use 0.09f for full-automatic weapons and 0.4f for semi-automatic
	public float fireRate = 0.1f; // fire rate
	
	// The base spread value, measured in Unity units
	[Space (4)]
	float baseSpread = 5f;
	
	// This will be the spread value while the player is aiming
	public float aimSpread = 1f;
	
	// This will be the spread value while the player is not aiming
	public float hipSpread = 5f;
	
	// This will be the maximum spread value
	public float maxSpread = 45f;
	
	// The amount of spread added after the player shoots
	public float spreadMultiplier = 4f; 

	// Ammo
	[Space (4)]
	public int currentAmmo = 30; // Total current ammo in this weapon

	// The maximum amount of ammo in the weapon
	public int maxAmmo = 30; // Total ammo
	
	// The total ammo in inventory
	[Space (4)]
	public int ammoInInventory = 120; 

	// Reload Time
	public float reloadTime = 1.7f;
	/// <summary>
	/// Cleared when a reload is scheduled and set again only by ReloadOverall or Reload, which
	/// blocks both fire branches while a reload is pending.
	/// </summary>
	bool canShoot = true;
	
	/// <summary>
	/// Awake runs before Start, so the rest angles and the blur reference are ready before the draw
	/// animation begins.
	/// </summary>
	void Awake(){
		
		// Store the original euler angle
		origRotation = transform.localEulerAngles;
		
		// May be null if the main camera has no such effect; every later use of blur is guarded.
		blur = Camera.main.gameObject.GetComponent<VignetteAndChromaticAberration>();
		
	}
	
	// Use this for initialization
	void Start (){
		
		// Each Lerp in Update moves a fraction of the remaining gap each frame. For example, with
		// smoothAim 12.5 at 60 fps that is about 0.21, which gives an eased approach rather than a
		// fixed speed.
		aim = false;
		
		//Animation
		anim.CrossFade (draw.name, 0.3f);
		
	}
	
	// Update is called once per frame
	void Update (){
		
		// Put the sprite in the image slot
		weaponImg.sprite = weaponSprite;
		
		// Bullet text
		bulletText.text = (currentAmmo + " / " + ammoInInventory);
		
		//rotation
		transform.localEulerAngles = Vector3.Lerp (transform.localEulerAngles, rot, Time.deltaTime * smoothAim);
		
		// Decrease Hit Marker Opacity
		hitMarker.color = Color.Lerp (hitMarker.color, new Color (1f, 1f, 1f, 0f), Time.deltaTime * 5); 
		
		// Checks whether the player is running or not 
		if(player.playerState == PlayerState.Run){
		  
		  //Change the rotation of the weapon
		  rot = runRotation;
		  
		  //If the player is running, enable the crosshair image
		  if(crosshairObj && crosshairObj.enabled != true){
		  
		  // While running, Update only makes sure the crosshair is shown here; the aim block at
		  // the end of Update may hide it again in the same frame.
		  crosshairObj.enabled = true;
		  
		  }
		  
	  }else{
		  
		  //Return to the original rotation
		   rot = origRotation;
		   
		   // If the current spread is higher than the spread value and the player is not shooting, decrease it by spreadMultiplier. 
		   // I am using the spreadTimer to have certain control over the spread value and multiplier, and to not let it run away.
		   while(currentSpread > baseSpread && spreadTimer < Time.time && !isShooting){
		   
		   // Setting the timer ends the loop after one step, so spread drops by spreadMultiplier
		   // at most every 0.15 s. For example, 21 with base 5 and multiplier 4 falls to 17, 13,
		   // 9, 5.
		   spreadTimer = Time.time + 0.15f;
		   currentSpread -= spreadMultiplier;
		   
		   }
		   
		   // If the spread value smaller than the base spread, make it go back to the base spread value by equaling it to the base spread
		   if(currentSpread < baseSpread){
		   
		   // Covers the last decay step overshooting: 7 minus 4 would leave 3, which is raised
		   // back to the base.
		   currentSpread = baseSpread;
		
		   }
		   
		   // If the current spread is higher than the maximum spread value, limit the currentSpread to the desired maximum spread value
		   if(currentSpread > maxSpread){
		   
		   // Shots add spread without a limit, so the cap is applied here the next frame.
		   currentSpread = maxSpread;
		   
		   }
		   // Crosshair spread
		   crosshairObj.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(crosshairObj.rectTransform.sizeDelta.y , 70 + currentSpread, Time.deltaTime * 15f));
		   
		   // The switch happens only when the target mode is allowed; otherwise the key press is
		   // ignored.
		   if(Input.GetKeyDown(fireModeSwitchKey)){
		   
		   if(fireMode == FireMode.single){
		   
		   if(canAutoFire){
		   
		   fireMode = FireMode.auto;
		   
		   }
		   
		   }else if(fireMode == FireMode.auto){
		   
		   if(canSemiFire){
		   
		   fireMode = FireMode.single;
		   
		   }
		   
		   }
		   
		   }
		   
		   // Ray
		   ray = Camera.main.ScreenPointToRay (new Vector3 (Screen.width * 0.5f + Random.Range (-currentSpread, currentSpread), Screen.height * 0.5f + Random.Range (-currentSpread, currentSpread), 0.0f));
		   
		//Fire type
	    if(InputManager.fire && currentAmmo > 0 && canShoot && fireMode == FireMode.auto){
        //Muzzle camera recoil
        //Ignore if the weapon has no recoil script
        if(cameraShake){
        
        // Recoil pitches the camera up by 5 degrees per second while fire is held, scaled by frame
        // time, on every frame and not just when a shot is counted.
        Vector3 newCameraAngle = cameraShake.transform.localEulerAngles;
        
        // Subtract recoil amount from camera angle
        newCameraAngle.x -= 5 * Time.deltaTime;
        
        // Apply angle
        cameraShake.transform.localEulerAngles = newCameraAngle;
        
          }
        
            if(weaponShake){
            
            // Weapon and camera shakes are started every frame that the fire branch runs.
            weaponShake.PlayShake(0.1f, 1, 0.001f);
            
            }
        
            if(cameraShake){
            
            cameraShake.PlayShake(0.1f, 1, 0.01f);
            
            }
                
        // Keeps the spread decay loop above from running while fire is held.
        isShooting = true; 
        
        // Emit muzzle effect     
		muzzle.Emit(1);
		
		// Enable the fire light
        fireLight.enabled = true;
        
        //Animation
        int shootIndex = Random.Range(0, shoot.Length);
        // Rewinding first restarts the clip even when it is already playing, so repeated shots
        // replay it from the start.
        anim.Rewind(shoot[shootIndex].name);
        anim.CrossFade (shoot[shootIndex].name, 0.1f);
        
        // Fire Rate
		if(fireRateTimer < Time.time){
		
		// Play the shooting sound clip
		GetComponent<AudioSource>().PlayOneShot(shootSound[Random.Range(0, shootSound.Length)]);
		
	    // Only this gated part counts as a shot. With fireRate 0.1 there is at most one sound, one
	    // bullet and one Hit per 0.1 s however many frames pass.
	    fireRateTimer = Time.time + fireRate;
		
		// Increase the spread value of the crosshair
		currentSpread += spreadMultiplier;
				
		//Subtract 1 bullet on every shot
		currentAmmo -=1;
		
		//Call Hit function
		Hit();
		
		}
		
	//Fire type
	}else if(InputManager.fireSingle && currentAmmo > 0 && canShoot && fireMode == FireMode.single){
	
	        //Screen Shake
            if(weaponShake){
            
            // Same sequence as the auto branch, but it is driven by the fireSingle input, so one
            // shot needs one input event.
            weaponShake.PlayShake(0.1f, 1, 0.001f);
            
            }
        
            if(cameraShake){
            
            cameraShake.PlayShake(0.1f, 1, 0.01f);
            
            }
	        
	        //Muzzle camera recoil
            //Ignore if the weapon has no recoil script
            if(cameraShake){
            
            // Same recoil step as auto mode.
            Vector3 newCameraAngle = cameraShake.transform.localEulerAngles;
            
            // Subtract recoil amount from camera angle
            newCameraAngle.x -= 5 * Time.deltaTime;
            
            // Apply angle
            cameraShake.transform.localEulerAngles = newCameraAngle;
            
           }

        isShooting = true; 
                 
		// One muzzle particle per frame that this branch runs.
		muzzle.Emit(1);
		
		// Enable the fire light
        fireLight.enabled = true;
        
        //Animation
        //Play random shooting animation
        int shootIndex = Random.Range(0, shoot.Length);
        // A random clip is chosen from shoot; an empty array makes Random.Range return 0 and the
        // index fail.
        anim.Rewind(shoot[shootIndex].name);
        anim.CrossFade (shoot[shootIndex].name, 0.1f);
        
        // Fire Rate
		if(fireRateTimer < Time.time){
		
        // Play the shooting sound clip
		GetComponent<AudioSource>().PlayOneShot(shootSound[Random.Range(0, shootSound.Length)]);
		
	    // The fire rate timer still applies, so fast single inputs within fireRate make effects
	    // but no shot.
	    fireRateTimer = Time.time + fireRate;
		
		// Increase the spread value of the crosshair
		currentSpread += spreadMultiplier;
				
		//Subtract 1 bullet on every shot
		currentAmmo -=1;
		
		//Call Hit function
		Hit();
		
		}
		
	}else{
	
	// Reached when there is no fire input, the magazine is empty, a reload is pending or the mode
	// does not match. The flag lets spread decay and the light turn off.
	isShooting = false;
	// The light stays on from the first firing frame until a frame with no firing branch taken.
	fireLight.enabled = false;
	
	}
		   
		   //Reload on input
	    if(InputManager.reload && ammoInInventory > 0 && currentAmmo < maxAmmo){
	    //Play audio
        GetComponent<AudioSource>().PlayOneShot(reloadSound);
        
        // Picks a full top-up when clip plus inventory can fill the magazine. For example, 10 plus
        // 25 with max 30 gives 35, so ReloadOverall runs; 5 plus 10 gives 15, so Reload runs.
        if(currentAmmo + ammoInInventory >= maxAmmo){
        	
        	// Only allow me to invoke the reload if there's no reload function being invoked at the moment
        	if(!IsInvoking("ReloadOverall")){
        		
        		//Play audio
            GetComponent<AudioSource>().PlayOneShot(reloadSound);
            
        	//Can shoot false
        	canShoot = false;
        	
        	//Reload animation
        	anim.Rewind(reload.name);
        	// IsInvoking keeps a second press from stacking another scheduled reload of the same
        	// kind.
        	anim.CrossFade (reload.name, 0.3f);
        		
        		//Reload time
        		Invoke("ReloadOverall", reloadTime);
        		
        	}
        	
        }else if(currentAmmo + ammoInInventory < maxAmmo){
        
        	// Only allow me to invoke the reload if there's no reload function being invoked at the moment
        	if(!IsInvoking("Reload")){
        		
        		//Play audio
            GetComponent<AudioSource>().PlayOneShot(reloadSound);
            
        	//Can shoot false
        	canShoot = false;
        	
        	//Reload animation
        	anim.Rewind(reload.name);
        	// Partial reload: the whole remaining inventory is to go into the magazine.
        	anim.CrossFade (reload.name, 0.3f);
        		
        		//Reload time
        		Invoke("Reload", reloadTime);
        		
        	}
        	
        }
        
	    }
	    
	        //Reload automatically if out of ammo, and fire is called
	        if(InputManager.fire && ammoInInventory > 0 && currentAmmo == 0){
        
        // Check to see if ammo in inventory + current ammo in clip are enough to reload your entire clip, or if an overall reload is necessary
        if(currentAmmo + ammoInInventory >= maxAmmo){
        	
        	// Only allow me to invoke the reload if there's no reload function being invoked at the moment
        	if(!IsInvoking("ReloadOverall")){
        		
        		//Play audio
            GetComponent<AudioSource>().PlayOneShot(reloadSound);
            
        	//Can shoot false
        	canShoot = false;
        	
        	//Reload animation
        	anim.Rewind(reload.name);
        	// Automatic reload when fire is held on an empty magazine. With currentAmmo 0 the
        	// choice depends only on whether the inventory holds at least maxAmmo.
        	anim.CrossFade (reload.name, 0.3f);
        		
        		//Reload time
        		Invoke("ReloadOverall", reloadTime);
        		
        	}
        	
        }else if(currentAmmo + ammoInInventory < maxAmmo){
        
        	// Only allow me to invoke the reload if there's no reload function being invoked at the moment
        	if(!IsInvoking("Reload")){
        		
        		//Play audio
            GetComponent<AudioSource>().PlayOneShot(reloadSound);
            
        	//Can shoot false
        	canShoot = false;
        	
        	//Reload animation
        	anim.Rewind(reload.name);
        	// Same scheduling as the manual reload, and it sets canShoot false until Reload runs.
        	anim.CrossFade (reload.name, 0.3f);
        		
        		//Reload time
        		Invoke("Reload", reloadTime);
        		
        	}
        	
        }
        
	    }
		
		}
		   
		   // Aim
	if(InputManager.aim){
	
	//Make aim functional
	aim = !aim;
		
	}
	
	// If the player is running, reloading or drawing, do not allow aiming
	if(anim.IsPlaying(reload.name) || anim.IsPlaying(draw.name)|| player.playerState == PlayerState.Run){
	
		// Forced off every frame during reload or draw animations and while running, so a toggle
		// pressed then has no lasting effect.
		aim = false;
		
	}
	
	// Aiming swaps the base spread, which changes both the decay floor and the crosshair size.
	if(aim){
		// With aimSpread 1 the ray jitters at most 1 pixel from screen centre on each axis,
		// against 5 at the hip.
		baseSpread = aimSpread;
		
		// Targets are only set when the effect exists; otherwise the values are unused.
		if(blur){
		
		// Aimed targets for vignette intensity, blur spread and blur.
		vignette = 0.2f;
		blurDistance = 1f;
		radialBlur = 0.4f;
		
		}
	
    }else{
    	// Going back to hip spread lets the decay loop lower any spread above the new base.
    	baseSpread = hipSpread;
    	
    	// Hip targets bring all three effect values back to zero.
    	if(blur){
		
		// Zero targets fade the effect out rather than switching it off.
		vignette = 0f;
		blurDistance = 0f;
		radialBlur = 0f;
		
		}
	
    }
    	
    	//Lerp blur
    	
    	if(blur){
    	// All three values ease at rate 10 per second toward the targets chosen above.
    	blur.intensity = Mathf.Lerp(blur.intensity, vignette, Time.deltaTime * 10);
    	// Blur spread follows blurDistance.
    	blur.blurSpread = Mathf.Lerp(blur.blurSpread, blurDistance, Time.deltaTime * 10);
    	// Blur strength follows radialBlur.
    	blur.blur = Mathf.Lerp(blur.blur, radialBlur, Time.deltaTime * 10);
    	}
    	
    	//If the player is not running start aiming and scoping in
    	if(aim && player.playerState != PlayerState.Run){
    	
    	// The crosshair is hidden while aimed.
    	if(crosshairObj && crosshairObj.enabled != false){
    	    	
    	// The enabled check avoids setting the Image every frame.
    	crosshairObj.enabled = false;
    	
    	}
    	
    	//Aiming positions
    	transform.localPosition = Vector3.Lerp (transform.localPosition, aimPosition, Time.deltaTime * smoothAim);
    	
    	//Zoom in the field of view
    	Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, aimedFOV, Time.deltaTime * smoothFOV);	

		}else{
		
		//If the player is not running enable crosshairs
    	if(crosshairObj && player.playerState != PlayerState.Run && crosshairObj.enabled != true){
    	    	
    	// Showing the crosshair again when aim ends while walking.
    	crosshairObj.enabled = true;
    	
    	}else if(player.playerState == PlayerState.Run && crosshairObj && crosshairObj.enabled != false){
    	
    	// Running with aim off hides the crosshair. This runs after the run branch above has
    	// enabled it, so it ends the frame hidden.
    	crosshairObj.enabled = false;
    	
    	}
    	
    	//Hip positions
    	transform.localPosition = Vector3.Lerp (transform.localPosition, hipPosition, Time.deltaTime * smoothAim);
    	
    	//Zoom out the field of view
    	Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, defaultFOV, Time.deltaTime * smoothFOV);	
	        
		}
		
}
	
		/// <summary>
		/// Fills the magazine from inventory. For example, 10 in the clip and 25 in inventory with
		/// max 30 moves 20, leaving 30 and 5.
		/// </summary>
		void ReloadOverall(){
			
			//Subtract ammo in inventory
     ammoInInventory -= maxAmmo - currentAmmo;
	 
	 //Reload animation ended, able to shoot again
	 currentAmmo = maxAmmo;
	 // Called by Invoke after reloadTime, so shooting stays blocked for the whole reload
	 // animation.
	 canShoot = true;
	
		}
		
		/// <summary>
		/// Used when clip plus inventory cannot fill the magazine. Example: 5 and 10 with max 30
		/// gives total 15; inventory becomes 10 minus 25, which is -15, and adding its absolute
		/// value gives 0; the clip becomes 15.
		/// </summary>
		void Reload(){
		
		// Total ammo left in clip and inventory
		int total = currentAmmo + ammoInInventory;
		
    //Subtract ammo in inventory	
	ammoInInventory -= maxAmmo - currentAmmo;
	
	//Add ammo 
	ammoInInventory += Mathf.Abs(ammoInInventory);
	
	 //Reload animation ended, able to shoot again
	 currentAmmo = total;
	 // Lets the fire branches run again.
	 canShoot = true;
		
		}
		
		/// <summary>
		/// Casts the current ray up to 100 units. It pushes rigidbodies, spawns an impact prefab by
		/// tag and sends damage to objects tagged Enemy.
		/// </summary>
		void Hit(){
		
		//If the raycast hits something
	if(Physics.Raycast(ray, out hit, 100))
	{
		//Add force
		if(hit.rigidbody)
		{
			
			// The push follows the camera's forward direction and not the hit normal, at the
			// impact point, with 500 force.
			hit.rigidbody.AddForceAtPosition(Camera.main.transform.forward * 500, hit.point);
			
		}
		
		//Untagged particle
		 if(hit.transform.tag == "Untagged"){
			
			 // Each tag check is its own if, so only the matching prefab is spawned.
			 if(untaggedParticle){
				
				// LookRotation of the normal points forward out of the surface; the +90 on x tilts
				// the prefab's up axis to match.
				Vector3 particleRotation = Quaternion.LookRotation(hit.normal).eulerAngles;
				
				// Spawned unparented at the hit point, so it does not follow moving targets.
				Transform untaggedParticleHole = Instantiate(untaggedParticle, hit.point, Quaternion.Euler(particleRotation.x + 90, particleRotation.y, particleRotation.z));
				
				// Every impact effect is removed after 7 seconds.
				Destroy(untaggedParticleHole.gameObject, 7);
				
				}
			
		} 
		
		// Concrete surfaces use concreteParticle.
		if(hit.transform.tag == "Concrete"){
			
			 // Guard keeps an empty slot from spawning anything.
			 if(concreteParticle){
				
				// Same orientation as the Untagged case.
				Vector3 particleRotation = Quaternion.LookRotation(hit.normal).eulerAngles;
				
				// Spawned at the hit point.
				Transform concreteParticleHole = Instantiate(concreteParticle, hit.point, Quaternion.Euler(particleRotation.x + 90, particleRotation.y, particleRotation.z));
				
				// Removed after 7 seconds.
				Destroy(concreteParticleHole.gameObject, 7);
				
				}
			
		} 
		
		// Asphalt shares the concrete prefab.
		if(hit.transform.tag == "Asphalt"){
			
			 // Checks concreteParticle, the prefab this tag spawns.
			 if(concreteParticle){
				
				// Same orientation rule.
				Vector3 particleRotation = Quaternion.LookRotation(hit.normal).eulerAngles;
				
				// Concrete prefab at the asphalt hit.
				Transform concreteParticleHole = Instantiate(concreteParticle, hit.point, Quaternion.Euler(particleRotation.x + 90, particleRotation.y, particleRotation.z));
				
				// Removed after 7 seconds.
				Destroy(concreteParticleHole.gameObject, 7);
				
				}
			
		} 
		
		// Wood surfaces.
		if(hit.transform.tag == "Wood"){
			
			 // Skipped if no wood prefab is set.
			 if(woodParticle){
				
				// Same orientation rule.
				Vector3 particleRotation = Quaternion.LookRotation(hit.normal).eulerAngles;
				
				// Wood prefab at the hit point.
				Transform woodParticleHole = Instantiate(woodParticle, hit.point, Quaternion.Euler(particleRotation.x + 90, particleRotation.y, particleRotation.z));
				
				// Removed after 7 seconds.
				Destroy(woodParticleHole.gameObject, 7);
				
				}
			
		} 
		
		// Dirt uses groundParticle.
		if(hit.transform.tag == "Dirt"){
			
			 // Skipped when groundParticle is empty.
			 if(groundParticle){
				
				// Same orientation rule.
				Vector3 particleRotation = Quaternion.LookRotation(hit.normal).eulerAngles;
				
				// Ground prefab at the hit point.
				Transform groundParticleHole = Instantiate(groundParticle, hit.point, Quaternion.Euler(particleRotation.x + 90, particleRotation.y, particleRotation.z));
				
				// Removed after 7 seconds.
				Destroy(groundParticleHole.gameObject, 7);
				
				}
			
		} 
		
		// Metal and Enemy form one if/else chain, so the enemy path is taken only for Enemy tags.
		if(hit.transform.tag == "Metal"){
		
		//Ground
		 if(metalParticle){
		 
		// Same orientation rule.
		Vector3 particleRotation = Quaternion.LookRotation(hit.normal).eulerAngles;
		
		// Metal prefab at the hit point.
		Transform metalParticleHole = Instantiate(metalParticle, hit.point, Quaternion.Euler(particleRotation.x + 90, particleRotation.y, particleRotation.z));
		
		// Removed after 7 seconds.
		Destroy(metalParticleHole.gameObject, 7);
		
		}
		 
		}else if(hit.transform.tag == "Enemy"){
		// Sends damage to this object and its parents. DontRequireReceiver keeps it from raising
		// an error when no ApplyDamage handler exists.
		hit.collider.gameObject.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		
		
		 // Damage and the hit marker apply even when no blood prefab is set.
		 if(bloodParticle != null)//Display particle effect if there is one
		 {
         // Blood spawns only when the hit object's layer is not among the layers in mask.
         if(((1 << hit.transform.gameObject.layer) & mask) == 0){
		 
		//Blood effect
		Vector3 particleRotation = Quaternion.LookRotation(hit.normal).eulerAngles;
		
		// Same orientation rule as the surface impacts.
		Transform blood = Instantiate(bloodParticle, hit.point, Quaternion.Euler(particleRotation.x + 90, particleRotation.y, particleRotation.z));
		
		// The hit marker below is set fully opaque, and Update fades its alpha back toward zero at
		// rate 5.
		Destroy(blood.gameObject, 7);
		
        }
		 }
		 
		 //Hit Marker
		 hitMarker.color = new Color(1, 1, 1, 1);
		 
		}
	}
	       
		}
		
		// Save things
		     public void Save(){
     
     // Save Ammo Because when loading a level, the Ammo will be the bigger number
     PlayerPrefs.SetInt("CurrentAmmo" + name, currentAmmo);
	 // Keys end with the GameObject name, so two weapons with the same name share saved values.
	 PlayerPrefs.SetInt("MaxAmmo" + name, maxAmmo);
     // All three values are written together, which Load relies on.
     PlayerPrefs.SetInt("AmmoInInventory" + name, ammoInInventory);
     
     }
     
     /// <summary>
     /// Restores the values only if a CurrentAmmo key exists for this name; otherwise the Inspector
     /// values stay.
     /// </summary>
     public void Load(){
     
     // Load the data from the last scene
     if(PlayerPrefs.HasKey("CurrentAmmo" + name)){
      
      // Get Ammo
      currentAmmo = PlayerPrefs.GetInt("CurrentAmmo" + name);
      // Read without its own HasKey check, because Save always writes it along with CurrentAmmo.
      maxAmmo = PlayerPrefs.GetInt("MaxAmmo" + name);
      // Read the same way, on the same assumption.
      ammoInInventory = PlayerPrefs.GetInt("AmmoInInventory" + name);
      
      }
     
     }
	
}
