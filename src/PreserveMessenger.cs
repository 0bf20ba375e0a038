/*
 * Keeps its GameObject across scene loads and clears Messenger when disabled.
 */
using UnityEngine;

public sealed class PreserveMessenger : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void OnDisable()
	{
		Messenger.Cleanup();
	}
}
