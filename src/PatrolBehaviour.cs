using UnityEngine; 
 
[RequireComponent(typeof(Seeker))] //используем Seeker.cs
 
public class PatrolBehaviour : AIPath { //наследуемся от AIPath.cs
     
	public Transform[] patrolPoints; //это массив Transform-ов
	public bool random; //рандомный переход по точкам?
	public float lookAroundTime; //время, в течение котором враг находится в состоянии бездействия 
	public Animation anim; //это Animation - анимация
	public float sleepVelocity = 0.4f; //"порог" скорости при которой враг еще считается бездействующим
	public float animationSpeed = 0.2f; //скорость проигрывания анимации
	public string idle; //имя анимации спокойствия
	public string walk; //имя анимации ходьбы
	int currentPoint; //номер позиции патрулирования
 
	public void Start () //метод Start, который вызывается перед первым кадром
    {
		// Walk on layer 10 outranks idle on its default layer, so walking hides idle while its
		// weight is 1.
		anim[walk].layer = 10; //устанавливаем слой для анимации ходьбы в значении 10 
		anim.Play (idle); //проигрываем анимацию спокойствия
		anim.Play (walk); //проигрываем анимацию ходьбы
		
		anim[idle].wrapMode = WrapMode.Loop; //устанавливаем режим проигрывания анимации спокойствия
		anim[idle].speed = 0; //устанавливаем скорость проигрывания анимации спокойствия
		anim[idle].normalizedTime = 1; //устанавливаем время независимо от скорости?

		// Runs before base.Start so a target exists when the path is first requested; with no
		// patrol points this indexes an empty array.
		SetTarget (); //вызываем метод SetTarget

		base.Start (); //вызываем метод Start родительского класса

	} 

	protected void Update() //также у нас есть AIPath.cs, где содержится метод Update, если тут не указать, что нужен именно метод Update из этого класса, будет вызываться Update AIPath.cs
	{
		Vector3 velocity; //дополнительная переменная, которая будет хранить скорость
		
		if (canMove) { //если мы можем двигаться
				
			Vector3 dir = CalculateVelocity (GetFeetPosition ()); //устанавливаем направление dir при вычислении скорости

			RotateTowards (targetDirection); //просим, чтобы враг поворачивался в указанном направлении

			dir.y = 0; //по оси Y не двигаемся

			if (dir.sqrMagnitude <= sleepVelocity * sleepVelocity)  //если квадратичное magnitude меньше, чем (скорость ходьбы врага умножить на такую же скорость)
				dir = Vector3.zero; //то не двигаемся
				
			if (navController!=null) { //если navController указывает куда нам нужно перелезть
			} else if (controller!=null) { //иначе если мы таки подошли к краю
				controller.SimpleMove (dir); //то куда скажет контроллер
			} else {
				Debug.LogWarning ("No NavmeshController or CharacterController attached to GameObject"); //выводим соответствующее сообщение

			}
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
			
		
	} 

	public override void OnTargetReached() //переопределяем метод достижения цели
    {
		
		if (lookAroundTime > 0) { //если этот параметр больше нуля
			// The call is made by name through Invoke, so renaming SetTarget breaks it silently.
			Invoke ("SetTarget", lookAroundTime); //задерживаем метод установки цели на переменную lookAroundTime (или метод SetTaeget запустится через переменную lookAroundTime)
		} else {
			SetTarget (); //приходим сразу
		}
	} 

	void SetTarget() //метод установки цели
    {
		if (random) //если random равен true
        {
			
			int previousPoint = currentPoint; //создаем временный индекс
			
			currentPoint = Random.Range (0, patrolPoints.Length); //рандомим переход
			
			// Picks again until the point differs; a single point is allowed to repeat so the
			// recursion ends.
			if (currentPoint == previousPoint && patrolPoints.Length > 1) { //если совпадают
				SetTarget (); //устанавливаем цель заново
			} 
			
		} else { //если переход на точки равномерный
			
			currentPoint ++; //переходим к следующей (точке обхода)
			
			// Wraps around, so the points are visited 1, 2, ..., n-1, 0 starting from index 0.
			if (currentPoint > patrolPoints.Length -1) //если точек для обхода больше не существует
				currentPoint = 0; //возвращаемся на нулевую точку для обхода
		}
		
		target = patrolPoints[currentPoint]; //устанавливаем параметр перехода к определенной точки
		 
	}
}
