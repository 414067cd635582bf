/*
 * Draws one store entry: an icon, text, a cost label and a buy button. Pressing the button plays a
 * coin sound and asks StoreManager to buy the product at ItemIndex. Nothing is drawn while the
 * menu is loading.
 */
using UnityEngine;

public class StoreItem : MenuControl
{
    public GUIStyle IconStyle;
    public Rect IconPosition;
	public GUIStyle TextStyle;
    public Rect TextPosition;
    public string Text;
	public GUIStyle CostStyle;
    public Rect CostPosition;
    public string Cost;
	public GUIStyle ButtonStyle;
	public Rect ButtonPosition;
	
	[Tooltip("See the store manager product identifier index number.")]
	public int ItemIndex;
	
	public override void Draw ()
	{
		if (Menu.Loading)
			return;
		
        GUI.Label (IconPosition, string.Empty, IconStyle);
		GUI.Label (TextPosition, Text, TextStyle);
		GUI.Label (CostPosition, Cost, CostStyle);
		if (GUI.Button (ButtonPosition, string.Empty, ButtonStyle))
		{
			SoundManager.Instance.PlayCoin();
			StoreManager.Instance.Buy (ItemIndex);
		}
	}
}
