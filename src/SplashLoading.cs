/*
 * After Delay seconds, starts loading SceneToLoad in the background and shows its progress as a
 * percentage on the 1280x720 canvas.
 */
using UnityEngine;
using System.Collections;

public class SplashLoading : MonoBehaviour
{
    public float Delay;
    public GUIStyle Style;
    public Rect Rect;
    private AsyncOperation loadingOperation;
    public string SceneToLoad;

    void Start()
    {
        StartCoroutine(Loading());
    }

    void Update()
    {

    }

    void OnGUI()
    {
		Menu.SetCenterMatrix ();

        if (loadingOperation != null)
        {
            // A progress of 0.45 shows as "45%"; single digits are padded, so 0.05 shows "05%".
            GUI.Label(Rect, "Loading: " + (loadingOperation.progress * 100f).ToString("#00") + "%", Style);
        }
    }

    IEnumerator Loading()
    {
        yield return new WaitForSeconds(Delay);
        loadingOperation = Application.LoadLevelAsync(SceneToLoad);
    }
}
