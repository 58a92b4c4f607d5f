using UnityEngine;
using UnityEngine.UI;

public class WeaponMeele : MonoBehaviour{
	
	//Knife damage
	public float damage = 100;
	
	private AudioSource source;
	private Animation anim;
	private RaycastHit rayHit;
	private Ray ray;
	private float delay;
	private float saveTime;

	//Fire animation clip
	public AnimationClip animationClip;

	//Sounds
	public AudioClip[] emptyHit;
	public AudioClip[] hit;

	//Weapon Icon
	public Image weaponImage;
	public Sprite sprite;

	//Bullets gui
	public Text bullets;

	//Blood particle prefab
	public GameObject bloodParticle;
   
	void Awake(){
		source = gameObject.GetComponent<AudioSource>();
		anim = gameObject.GetComponent<Animation>();
		delay = 0.75f;
		
	}
	
	void Update(){
		// saveTime counts seconds since the last swing; with delay 0.75 at most one swing starts
		// every 0.75 seconds.
		if(InputManager.fireSingle && saveTime > delay){
			
			//Play the animation clip
			if(animationClip){
				anim.Play(animationClip.name);
			}
			
			// Damage lands 0.15 seconds after the swing starts; the IsInvoking check stops a
			// second pending Hit from being queued.
			if(!IsInvoking("Hit")){
				Invoke("Hit", 0.15f);
			}
			
			//Save the time
			saveTime = 0;
		}


		//Update gui
		weaponImage.sprite = sprite;
		bullets.text = "1/1";

		saveTime += Time.deltaTime;
		
	}

	//On hit
	void Hit(){


		// The ray goes through the screen centre, so the knife hits whatever the crosshair points
		// at, up to 3 units away.
		ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1));
		
		//Hit detection
		if (Physics.Raycast(ray, out rayHit, 3)){

			//Play hit empty sound
			if(rayHit.collider){
				// Any hit collider plays an empty-hit sound, and an enemy hit adds a hit sound on
				// top.
				if(emptyHit.Length > 0){
					source.PlayOneShot(emptyHit[Random.Range(0, emptyHit.Length)]);
				}
			}
			
			//Add force to the rigidbody
			if(rayHit.rigidbody){
				rayHit.rigidbody.AddForceAtPosition(Camera.main.transform.forward * 500,rayHit.point);
			}
			
			//Hit enemy
			if(rayHit.collider.tag == "Enemy"){
				
				// hit must not be empty, or Random.Range(0, 0) returns 0 and indexing throws.
				source.PlayOneShot(hit[Random.Range(0, hit.Length)]);

				//Apply damage
				rayHit.collider.SendMessageUpwards("ApplyDamage",damage, SendMessageOptions.DontRequireReceiver);

				//Set the rotation normal to the surface
				Vector3 particleRotation = Quaternion.LookRotation(rayHit.normal).eulerAngles;

				//Create blood particle
				if(bloodParticle){
					//Instantiate blood particle
					GameObject blood = Instantiate(bloodParticle, rayHit.point, Quaternion.Euler(90+particleRotation.x, particleRotation.y, particleRotation.z));

					//Delete blood after 7 seconds
					Destroy(blood, 7);
				}
			}

		}else{
			//Play the empty sound
			if(emptyHit.Length > 0){
				source.PlayOneShot(emptyHit[Random.Range(0, emptyHit.Length)]);
			}
		}
	}

}
