using UnityEngine;

/// <summary>
/// Closes the popup it sits on once its time is up (the time runs from when it is shown). Switching
/// the component off (enabled = false) stops the timer, so the popup stays until closed otherwise.
/// </summary>
public class PopupTimer : MonoBehaviour
{
	[SerializeField] float lifeTime = 3.0f;

	float elapsedTime = 0.0f;

	void OnEnable()
	{
		elapsedTime = 0.0f;
	}

	void Update()
	{
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= lifeTime)
		{
			Destroy(gameObject);
		}
	}
}
