/*
 * Central menu controller. It keeps the MenuScreen children found at Start, switches which one is
 * active, and draws an optional full-screen background. Its static helpers scale GUI drawing from
 * the 1280x720 virtual canvas to the real screen. Each helper scales uniformly by the smaller of
 * the width and height ratios, so the canvas keeps its aspect and fits; the helpers differ only in
 * where the leftover space goes.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public const float VirtualWidth = 1280f;
    public const float VirtualHeight = 720f;

    public Color Accent;

    [Header("Background")]
    public bool DisplayBackground;
    public Texture2D Background;
    public ScaleMode BackgroundScaleMode;

    [HideInInspector]
    public MenuScreen[] MenuScreens = new MenuScreen[0];
    public MenuScreen ActiveMenuScreen;

	[HideInInspector]
	public bool Loading;
	
    public static Menu Instance;
	
    public static void SetCenterMatrix()
    {
        /// Keep the ideal aspect ratio.
        float ratio = Mathf.Min(Screen.width / VirtualWidth, Screen.height / VirtualHeight);
        // Example: at 1920x1080 the ratio is 1.5, so tx and ty are 0. At 2560x1080 the ratio is
        // min(2, 1.5) = 1.5, which gives tx = (2560 - 1920) / 2 = 320 and ty = 0.
        float tx = (Screen.width - VirtualWidth * ratio) / 2f;
        float ty = (Screen.height - VirtualHeight * ratio) / 2f;
        GUI.matrix = Matrix4x4.TRS(new Vector3(tx, ty, 0), Quaternion.identity, new Vector3(ratio, ratio, 1));
    }

    public static void SetLeftMatrix()
    {
        /// Keep the ideal aspect ratio.
        float ratio = Mathf.Min(Screen.width / VirtualWidth, Screen.height / VirtualHeight);
        float tx = 0;
        float ty = (Screen.height - VirtualHeight * ratio) / 2f;
        GUI.matrix = Matrix4x4.TRS(new Vector3(tx, ty, 0), Quaternion.identity, new Vector3(ratio, ratio, 1));
    }

    public static void SetRightMatrix()
    {
        /// Keep the ideal aspect ratio.
        float ratio = Mathf.Min(Screen.width / VirtualWidth, Screen.height / VirtualHeight);
        // Puts all spare width on the left so the canvas sits against the right edge.
        float tx = Screen.width - VirtualWidth * ratio;
        float ty = (Screen.height - VirtualHeight * ratio) / 2f;
        GUI.matrix = Matrix4x4.TRS(new Vector3(tx, ty, 0), Quaternion.identity, new Vector3(ratio, ratio, 1));
    }

    public static void SetTopRightMatrix()
    {
        /// Keep the ideal aspect ratio.
        float ratio = Mathf.Min(Screen.width / VirtualWidth, Screen.height / VirtualHeight);
        float tx = Screen.width - VirtualWidth * ratio;
        float ty = 0;
        GUI.matrix = Matrix4x4.TRS(new Vector3(tx, ty, 0), Quaternion.identity, new Vector3(ratio, ratio, 1));
    }
	
	public static void SetMatrix (MenuAlignment position)
	{
		if (position == MenuAlignment.MiddleLeft)
			SetLeftMatrix ();
		else if (position == MenuAlignment.MiddleCenter)
			SetCenterMatrix ();
		else if (position == MenuAlignment.MiddleRight)
			SetRightMatrix ();
		else if (position == MenuAlignment.TopRight)
			SetTopRightMatrix ();
	}
	
	private void Awake ()
	{
		Instance = this;
	}
	
	void Start ()
	{
		MenuScreens = GetComponentsInChildren<MenuScreen>();
	}
	
	void Update ()
	{
	
	}
	
	void OnGUI ()
	{
		// The background is skipped while the Garage screen is active; this read needs
		// ActiveMenuScreen set before the first OnGUI.
		if (Background != null && DisplayBackground && !ActiveMenuScreen.name.Equals("Garage"))
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Background, BackgroundScaleMode);
	}

    public void Activate(string name)
    {
        MenuScreen screen = null;
        // Takes the first screen whose GameObject name matches exactly, so duplicate names resolve
        // to the earlier one in MenuScreens.
        foreach (MenuScreen candidate in MenuScreens)
        {
            if (candidate.name.Equals(name))
            {
                screen = candidate;
                break;
            }
        }
        // An unknown name logs an error and leaves the current screen showing.
        if (screen == null)
        {
            Debug.LogError("No menu screen found with name " + name + ".");
            return;
        }

        if (ActiveMenuScreen != null)
            ActiveMenuScreen.Hide();

        ActiveMenuScreen = screen;
        ActiveMenuScreen.Show();
    }
}
