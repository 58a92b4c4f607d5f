using UnityEngine;

public class RangeAttackBehaviour : AIPath { //наследуемся от AIPath.cs
     
	public Animator animator; //это аниматор

	Transform player; //это Transform для игрока
	float animspeed; //скорость проигрывания анимации

	Locomotion locomotion;

	public float sleepVelocity = 0.4f; //"порог" скорости при которой враг еще считается бездействующим

	public EnemyWeapon weapon; //это EnemyWeapon
	public AmbientManager ambient; //это AmbientManager
	bool rendered; //true - если в поле видимости
 
	void Start () { //метод Start, который вызывается перед первым кадром

		ambient = FindObjectOfType<AmbientManager> (); //устанавливаем AmbientManager.cs

        player = GameObject.FindGameObjectWithTag("Player").transform;


        // Falls back to an Animator on the same object when none is assigned.
        if (!animator)
        {
        	animator = gameObject.GetComponent<Animator>();
        }
		
		locomotion = new Locomotion (animator); //передаем аниматор в переменную

		base.Start (); //вызываем метод Start родительского класса
	} 

	void Update() //также у нас есть AIPath.cs, где содержится метод Update, если тут не указать, что нужен именно метод Update из этого класса, будет вызываться Update AIPath.cs
	{

		// Same limits as the melee enemy: destroyed beyond 100 units, chasing inside 30.
		if (Vector3.Distance (player.position, transform.position)>100)
		{
			Destroy(gameObject);
		}

		if (Vector3.Distance (player.position, transform.position) < 30) {
			target = player;
		} else {
			target = null;
		}

		if (target != null) { //если враг есть

			RaycastHit hit; //делаем попадание при рейкасте

			if (Physics.Linecast(transform.position, player.position, out hit)){ //если есть линия видимости
				if(hit.collider.tag != "Enemy" && hit.collider.tag != "Player"){ //если тэг к которому мы обратились в коллайдере, с которым пересеклась линия видимости, не равен тэгу Enemy
					rendered = false; //то не видно, что мы в поле видимости
				}else{ //иначе
					rendered = true; //в поле видимости
				}
			}

			RotateTowards (targetDirection); //просим, чтобы враг поворачивался в указанном направлении

			Vector3 velocity; //дополнительная переменная, которая будет хранить скорость


			if (canMove) { //если мы можем двигаться

				Vector3 dir = CalculateVelocity (GetFeetPosition ()); //устанавливаем направление dir при вычислении скорости

				dir.y = 0; //по оси Y не двигаемся

				if (dir.sqrMagnitude <= sleepVelocity * sleepVelocity) //если квадратичное magnitude меньше, чем (скорость ходьбы врага умножить на такую же скорость)
					dir = Vector3.zero; //то не двигаемся

				
				
				// Movement only happens when a CharacterController exists; otherwise velocity
				// stays zero.
				if (controller != null) { //иначе если мы таки подошли к краю
					controller.SimpleMove (dir); //то куда скажет контроллер
					velocity = controller.velocity; //устанавливаем velocity в значение скорости контроллера
				} else {
					Debug.LogWarning ("No NavmeshController or CharacterController attached to GameObject"); //выводим соответствующее сообщение
					velocity = Vector3.zero; //а если мы не можем двигаться, объявляем вектор нулевым
				}
				
			} else {
				velocity = Vector3.zero; //а если мы не можем двигаться, объявляем вектор нулевым
			}
			
			

			// The path velocity is computed again here and clamped to 0..1 as the locomotion speed
			// input.
			animspeed = Mathf.Clamp01 (CalculateVelocity (GetFeetPosition ()).magnitude); //устанавливаем скорость анимации по величине скорости движения (ограниченной в пределах от 0 до 1)

			if (animator) { //если аниматор определен

				locomotion.Do (animspeed, 0); //вызываем метод с параметрами активности и поворота

				// These parameter names must match the Animator controller's parameters.
				animator.SetBool ("Shoot", weapon.isShooting); //делаем активными анимации стрельбы и перезарядки
				animator.SetBool ("Reload", weapon.reload);
			}

			Vector3 relVelocity = tr.InverseTransformDirection (velocity); //применяем обратные математические операции к матрице скорости
			relVelocity.y = 0;
		
		} else if(ambient.state == AmbientState.fight){
			ambient.SetState(AmbientState.normal);
		}

		if(!rendered && ambient.state == AmbientState.fight){
			ambient.SetState(AmbientState.normal);
		}
	}
	
	void LateUpdate () //LateUpdate вызывается после всех Update, чтобы не было бага, когда не коректно отрабатывают анимации, если координаты изменяются в методе Update 
	{
		if (target && ambient.state != AmbientState.fight && ambient.state != AmbientState.blowout && rendered) {
			ambient.state = AmbientState.fight;
		}
	}

	void OnDisable()
	{
		if(ambient.state == AmbientState.fight){
			ambient.SetState(AmbientState.normal);
		}
	}

	void OnDestroy()
	{
		if(ambient.state == AmbientState.fight){
			ambient.SetState(AmbientState.normal);
		}
	}
}
