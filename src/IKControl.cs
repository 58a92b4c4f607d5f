using UnityEngine;

// Класс IKControl отвечает за управление инверсной кинематикой при помощи IK (Inverse Kinematics)
[RequireComponent(typeof(Animator))]
public class IKControl : MonoBehaviour {

	protected Animator animator; // Аниматор объекта для работы с анимациями


	public bool ikActive = false; // Флаг активации 
	public Transform rightHandObj = null; // Указатель на объект правой руки 
	public Transform leftHandObj = null; // Указатель на объект левой руки 


    // Метод Start вызывается для получения ссылки на Animator из игрового объекта
    void Start ()
	{
		animator = GetComponent<Animator>();
	}

    // Метод OnAnimatorIK корректирует позиции рук и положения анимации
    void OnAnimatorIK()
    {
        // Проверяет, что animator существует
        if (animator)
        {
            // Если флаг ikActive установлен, то выполняем код
            if (ikActive)
            {
                // Проверяем, что rightHandObj не пустая
                if (rightHandObj != null)
                {
                    // Устанавливаем веса позиции и вращения для правой руки
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                    // Full weight makes the hand follow rightHandObj exactly; any lower weight
                    // blends between the animated pose and the target.
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

                    // Обновляем положение и вращение правой руки согласно позициям объекта
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    // Position and rotation are read every IK pass, so moving rightHandObj at
                    // runtime drags the hand with it.
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
                }
                // Проверяем, что leftHandObj не пустая
                if (leftHandObj != null)
                {
                    // Устанавливаем веса позиции и вращения для левой руки
                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                    // Each hand is handled on its own, so a missing leftHandObj leaves that hand
                    // purely animated.
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);

                    // Обновляем положение и вращение левой руки согласно позициям объекта
                    animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandObj.rotation);
                }
            } else // Если флаг ikActive сброшен
            {
                // Делает веса позиции и вращения правой и левой руки равными нулю
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                // Weights must be zeroed explicitly when IK is off, because otherwise the last
                // weights set would keep bending the hands.
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);

                // Устанавливает вес взгляда анимации на 0
                animator.SetLookAtWeight(0);
            }
        }
    }
}
