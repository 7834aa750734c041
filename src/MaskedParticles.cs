using UnityEngine;

// частицы под маской: играют PlayTime секунд и останавливаются
public class MaskedParticles : MonoBehaviour
{
	public bool				DestroyOnComplete	= true;								// удалить объект по окончании
	public float			PlayTime			= 1f;								// время проигрывания
	public bool				IsPlaying			{ get; private set; }				// играют ли сейчас

	// подготовка к проигрыванию
	public void Init()
	{
		IsPlaying			= false;
	}

	public void Play()
	{
		IsPlaying			= true;
		Invoke("Stop", PlayTime);
	}

	private void Stop()
	{
		IsPlaying			= false;
		if (DestroyOnComplete)
			Destroy(gameObject);
	}
}
