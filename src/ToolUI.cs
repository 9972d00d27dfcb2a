/*
 * Immediate-mode tool bar in the bottom-right corner: three image buttons (dig, water, cut) over a
 * background, with a selection ring drawn over the chosen one. Clicks set the character's tool,
 * using the same indices as the keyboard picker (dig 0, water 1, cut 2), and move the ring. The
 * layout depends only on screen size and is rebuilt whenever Update sees the size change.
 */
using UnityEngine;
using System;

public class ToolUI : MonoBehaviour {
	private FUIButton water;
	private FUIButton dig;
	private FUIButton cut;
	private Texture2D buttonBack;
	private Texture2D selectionRing;
	private Rect buttonArea;
	private Rect selection;
	private Rect digRect;
	private Rect waterRect;
	private Rect cutRect;
	public int screenHeight;
	public int screenWidth;
	private Character character;
	
	void Start () {
		character = (Character)FindObjectOfType(typeof(Character));
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		buttonArea = new Rect(Screen.width * 0.66f, Screen.height - Screen.width * 0.2f, Screen.width * 0.34f, Screen.width * 0.2f);
		water = new FUIButton(this, "Images/spr_ToolWater_0", "Images/spr_ToolWater_0");
		water.OnClicked += ClickEventHandler;
		cut = new FUIButton(this, "Images/spr_ToolCut_0", "Images/spr_ToolCut_0");
		cut.OnClicked += ClickEventHandler;
		dig = new FUIButton(this, "Images/spr_ToolDig_0", "Images/spr_ToolDig_0");
		dig.OnClicked += ClickEventHandler;
		buttonBack = Resources.Load<Texture2D>("Images/buttonBG_2");
		selectionRing = Resources.Load<Texture2D>("Images/spr_ToolSelection_0");
		OnScreenResize();
		// The ring starts on water. This must come after OnScreenResize, which computes waterRect.
		selection = waterRect;
	}
	
	void Update () {
		// Keeps looking each frame until a Character is found.
		if (character == null) {
			character = (Character)FindObjectOfType(typeof(Character));
		}
		if (Screen.width != screenWidth || Screen.height != screenHeight) {
			OnScreenResize();
		}
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	public void ClickEventHandler(object sender, EventArgs e) {
		if (character.IsDoingAction() || character.IsMoving()) {
			return;
		}
		if (sender.Equals(dig)) {
			changeTool(0);
			selection = digRect;
		}
		if (sender.Equals(water)) {
			changeTool(1);
			selection = waterRect;
		}
		if (sender.Equals(cut)) {
			changeTool(2);
			selection = cutRect;
		}
	}
	
	void changeTool(int toolIndex) {
		character.setTool(toolIndex);
	}
	
	public void OnScreenResize() {
		// On a 1000×600 screen the band is 204 wide and 120 high at (791, 475). Dig sits at
		// (797.1, 525.4), water higher at (856.3, 492.4) and cut at (915.4, 524.2), each
		// 73.4×62.4.
		buttonArea = new Rect(Screen.width - Screen.height * 0.34f - 5, Screen.height * 0.8f - 5, Screen.height * 0.34f, Screen.height * 0.2f);
		digRect = new Rect(buttonArea.x + buttonArea.width * 0.03f, buttonArea.y + buttonArea.height * 0.42f, buttonArea.width * 0.36f, buttonArea.height * 0.52f);
		waterRect = new Rect(buttonArea.x + buttonArea.width * 0.32f, buttonArea.y + buttonArea.height * 0.145f, buttonArea.width * 0.36f, buttonArea.height * 0.52f);
		cutRect = new Rect(buttonArea.x + buttonArea.width * 0.61f, buttonArea.y + buttonArea.height * 0.41f, buttonArea.width * 0.36f, buttonArea.height * 0.52f);
		dig.x = digRect.x;
		dig.y = digRect.y;
		dig.height = digRect.height;
		dig.width = digRect.width;
		water.x = waterRect.x;
		water.y = waterRect.y;
		water.height = waterRect.height;
		water.width = waterRect.width;
		cut.x = cutRect.x;
		cut.y = cutRect.y;
		cut.height = cutRect.height;
		cut.width = cutRect.width;
	}
	
	/// <summary>
	/// Draw order sets the layering: background first, buttons over it, and the ring last, on top.
	/// </summary>
	public void OnGUI() {
		GUI.DrawTexture(buttonArea, buttonBack);

		water.handleOnGUI();
		cut.handleOnGUI();
		dig.handleOnGUI();
		
		GUI.DrawTexture(selection, selectionRing);
	}
}
