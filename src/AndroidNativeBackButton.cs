/*
 * Toggles an exit prompt when Escape, which Unity reports for the Android back key, is pressed. In
 * scene index 2 it pauses or unpauses the game; elsewhere it switches the shared Menu to "Exit"
 * and later back to the screen that was showing. ExitActive records which of the two states is
 * current.
 */
using UnityEngine;

public class AndroidNativeBackButton : MonoBehaviour
{
    public static AndroidNativeBackButton Instance;

    private bool ExitActive;
    [HideInInspector]
    public string backMenu = "Main";

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ExitActive = false;
    }

    public void GoBack()
    {
        ExitActive = false;

        if (Application.loadedLevel == 2)
            GameManager.Instance.Unpause();
        else
            Menu.Instance.Activate(backMenu);
    }

    public void ShowExit()
    {
        // Remembers the screen being left so that GoBack can return to it.
        backMenu = Menu.Instance.ActiveMenuScreen.name;

        ExitActive = true;

        if (Application.loadedLevel == 2)
            GameManager.Instance.Pause();
        else
            Menu.Instance.Activate("Exit");
        
    }

    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitActive)
                GoBack();
            else
                ShowExit();
        }
    }
}
