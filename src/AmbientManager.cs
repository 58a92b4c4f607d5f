using UnityEngine;
using UnityEngine.SceneManagement;

public class AmbientManager : MonoBehaviour { //AmbientManager - менеджер звуковой среды

	public FadeInOutAudio source; //указатель на источник звука
	public AudioClip[] normal; //нормальная среда
	public AudioClip[] forestAmbient; //лесная среда
	public AudioClip[] darkUnderground; //темная подземная среда
	public AudioClip[] startBlowout; //начала выброса?..
	public AudioClip[] blowout;
	public AudioClip[] fight; //среда сражения
	public float volume; //громкость?
	public AmbientState state = AmbientState.normal; //установка начального состояния
	AmbientState previousState; //это AmbientState

	void Start () //метод Start, который вызывается перед первым кадром
	{
		previousState = AmbientState.none; //изначально нет состояний
	}


	public void SetState(AmbientState s){ //метод установки состояния
		state = s;
	}
	void Update () { //метод Update вызывается каждый кадр

		if (state == AmbientState.normal) { //если состояние нормальное
			// previousState makes each clip start only on a state change, not every frame.
			if(previousState != state){ //проверяем сменилось ли состояние
				PlaySound(normal, true, state); //вызываем метод проигрывания звука 
			}
		} else if(state == AmbientState.fight){ //если состояние - бой
			if(previousState != state){
				PlaySound(fight, true, state); //вызываем метод проигрывания звука 
			}
			
		} else if(state == AmbientState.blowout){ //если состояние выброса
			if(previousState != state){
				PlaySound(startBlowout, false, state); //вызываем метод проигрывания звука 
			}else if(!source.IsPlaying){
				PlaySound(blowout, true, state); //вызываем метод проигрывания звука 
			}
			
		}


	}

	void PlaySound (AudioClip[] clip, bool loop, AmbientState currentState){ //метод проигрывания звука
		// An empty array throws here, so every clip set needs at least one clip.
		source.Fade(clip[Random.Range(0, clip.Length)], volume, loop); //плавно проигрываем случайный звук из набора
		previousState = currentState; 
	}

	public void SetAmbientForNormal(AudioClip[] clips){ //метод замены звуков нормальной среды
		// Setting none first forces a change, so the new clips play even if the state was already
		// normal.
		SetState (AmbientState.none);
		normal = clips;
		SetState (AmbientState.normal);
		PlaySound (normal, true, state);
	}
}
