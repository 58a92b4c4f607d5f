using UnityEngine;

[RequireComponent(typeof(Seeker))] //используем Seeker.cs

public class MeeleAttackBehaviour : AIPath
{ //наследуемся от AIPath.cs
	public Animation anim; //это Animation
	
	public string idle; //имя анимации спокойствия
	public string walk; //имя анимации ходьбы
	public string attack; //имя анимации атаки

	public float sleepVelocity = 0.4f; //"порог" скорости при которой враг еще считается бездействующим

	public float animationSpeed = 0.2f; //скорость проигрывания анимации

	Transform player; //это Transform

	int currentPoint; //номер позиции патрулирования

	float delay; //сохраненнное время проигрывания анимации атаки
	float savedTime; //сохраненнное время проигрывания анимации атаки

	public AmbientManager ambient; //это AmbientManager
	bool rendered; //в поле видимости?

	void Start () //метод Start, который вызывается перед первым кадром
	{
		ambient = FindObjectOfType<AmbientManager> (); //устанавливаем AmbientManager.cs

        player = GameObject.FindGameObjectWithTag("Player").transform;

        // Layer order decides priority: attack (10) overrides walk (5), and walk overrides idle
        // (1).
        anim [walk].layer = 5; //устанавливаем слой для анимации ходьбы в значении 5
		
		anim [idle].layer = 1; //устанавливаем слой для анимации спокойствия в значении 1
		
		anim [attack].layer = 10; //устанавливаем слой для анимации атаки в значении 10

		anim.Play (idle); //проигрываем анимацию спокойствия
		// Idle and walk play together on separate layers, and Blend on walk later fades between
		// them by weight.
		anim.Play (walk); //проигрываем анимацию ходьбы
		anim.Stop (attack); //останавливаем анимацию атаки

		anim [idle].wrapMode = WrapMode.Loop; //устанавливаем режим проигрывания анимации спокойствия

		// Idle is frozen at its end frame, so it acts as a static pose until movement sets its
		// speed.
		anim [idle].speed = 0; //устанавливаем скорость проигрывания анимации спокойствия
		anim [idle].normalizedTime = 1; //устанавливаем время независимо от скорости?

		base.Start (); //вызываем метод Start родительского класса

		// Attacks are spaced by the clip length plus 0.2 s; for a 1.0 s clip that is one hit every
		// 1.2 s.
		delay = anim [attack].length+0.2f; //устанавливаем сохраненное в delay время проигрывания анимации атаки на время анимации атаки
	}

	protected void Update () //также у нас есть AIPath.cs, где содержится метод Update, если тут не указать, что нужен именно метод Update из этого класса, будет вызываться Update AIPath.cs
	{

	// Enemies more than 100 units from the player destroy themselves, and OnDestroy then resets a
	// fight ambient.
	if (Vector3.Distance (player.position, transform.position)>100)//100
	{
		Destroy(gameObject);
	}
		// Chasing starts only inside 30 units; beyond that the target is cleared.
		if (Vector3.Distance (player.position, transform.position) < 30) {
			target = player;
		} else {
			target = null;
		}

		if (target != null) { //если враг есть

			RaycastHit hit; //делаем попадание при рейкасте

			if (Physics.Linecast (transform.position, player.position, out hit)) { //если есть линия видимости

				// Sight counts only when the first hit is the player or another enemy; any other
				// collider in between blocks it.
				if (hit.collider.tag != "Enemy" && hit.collider.tag != "Player") { //если тэг к которому мы обратились в коллайдере, с которым пересеклась линия видимости, не равен тэгу Enemy
					rendered = false; //то не видно, что мы в поле видимости
				} else { //иначе
					rendered = true; //в поле видимости
				}

			}
			
			Vector3 velocity; //дополнительная переменная, которая будет хранить скорость
			
			if (canMove) { //если мы можем двигаться
					
				Vector3 dir = CalculateVelocity (GetFeetPosition ()); //устанавливаем направление dir при вычислении скорости

				RotateTowards (targetDirection); //просим, чтобы враг поворачивался в указанном направлении

				dir.y = 0; //по оси Y не двигаемся

				if (dir.sqrMagnitude <= sleepVelocity * sleepVelocity)  //если квадратичное magnitude меньше, чем (скорость ходьбы врага умножить на такую же скорость)
					dir = Vector3.zero; //то не двигаемся
				
				// With a navController nothing is moved here.
				if (navController!=null) { //если navController указывает куда нам нужно перелезть
				} else if (controller!=null) { //иначе если мы таки подошли к краю
					controller.SimpleMove (dir); //то куда скажет контроллер
				} else {
					Debug.LogWarning ("No NavmeshController or CharacterController attached to GameObject"); //выводим соответствующее сообщение

				}
				// Read after the move, so the animation reflects the speed the controller actually
				// reached.
				velocity = controller != null ? controller.velocity : Vector3.zero; //устанавливаем velocity в значение скорости контроллера
				
			} else {
				velocity = Vector3.zero; //а если мы не можем двигаться, объявляем вектор нулевым
			}
				
			Vector3 relVelocity = tr.InverseTransformDirection (velocity); //получаем обратный вектор скорости с учетом коэффициентов
			relVelocity.y = 0;
			

			if (velocity.sqrMagnitude <= sleepVelocity * sleepVelocity) { //если квадратичное magnitude меньше, чем (скорость ходьбы врага умножить на такую же скорость)

				anim.Blend (walk,0,0.2f); //перемешиваем анимацию 

			} else { //иначе (если враг движется..)

				anim.Blend (walk,1,0.2f);
				
				anim [walk].speed = relVelocity.z * animationSpeed; //при передвижении увеличивает скорость анимации
				
			}
			

			savedTime += Time.deltaTime; //сохраняем время, затраченное на передвижение

			// The squared distance below 3 means the enemy is within about 1.73 units.
			if ((target.position-transform.position).sqrMagnitude<3 && savedTime > delay){ //если квадратичное magnitude - разность позиции цели и враги меньше 3, и сохраненное время больше, чем время, задержанное на проигрывание анимации атаки
			
				Attack(); //то вызываем метод атаки
				
			} 

		} else if(ambient.state == AmbientState.fight){
			ambient.SetState(AmbientState.normal);
		}

		// Losing sight drops the music back to normal even while the target is still set.
		if(!rendered && ambient.state == AmbientState.fight){
			ambient.SetState(AmbientState.normal);
		}
	}
	
	void LateUpdate () //LateUpdate вызывается после всех Update, чтобы не было бага, когда не коректно отрабатывают анимации, если координаты изменяются в методе Update 
	{
		// Blowout is never overridden by fight, and fight is only set while the player is in
		// sight.
		if (target && ambient.state != AmbientState.fight && ambient.state != AmbientState.blowout && rendered) {
			ambient.state = AmbientState.fight;
		}
	}

	void Attack () //метод атаки
	{
		anim.CrossFade (attack); //проигрываем анимацию атаки

		// Damage is sent as {amount, source position} to the player's hierarchy, and nothing fails
		// if no receiver exists.
		target.SendMessageUpwards ("ApplyDamage", new object[]{10f,transform.position}, SendMessageOptions.DontRequireReceiver); //указатель цели сообщает о том, что атака была проведена
		savedTime = 0f; //сохраненное время проигрывания анимации атаки равно нулю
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
