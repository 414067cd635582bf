using UnityEngine;

public class MenuLoading : MonoBehaviour
{
	public static MenuLoading Instance;

	public string Scene;

	void Awake ()
	{
		Instance = this;
	}

	public void Load ()
	{
		Menu.Instance.Loading = true;
		Application.LoadLevel (Scene);
	}
}
