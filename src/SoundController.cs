using UnityEngine;

public class SoundController : MonoBehaviour {
    float LifeTime;

    // Use this for initialization
    void Start () {
	
	}

    public void SetLifeTime(float _t)
    {
        LifeTime = _t;
    }

    // Update is called once per frame
    void Update () {
        AudioSource audio = this.gameObject.GetComponent<AudioSource>();

        // The lifetime only counts down while the clip is not playing, so the object turns off
        // LifeTime seconds after playback stops.
        if (audio.isPlaying)
            return;

		// A lifetime of zero or less never deactivates the object.
		if (LifeTime > 0.0f)
		{
			LifeTime -= Time.deltaTime;

			//lifetime이 끝나면 오브젝트를 끈다. 간단하네요.
			if (LifeTime <= 0.0f)
			{
                LifeTime = 0.0f;
                this.gameObject.SetActive(false);
			}
		}
    }
}
