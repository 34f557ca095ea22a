/*
 * Runs a single artifact purchase dialog. Show opens the panel and sets the price, which enables
 * the buy button only if the player's gold covers it. It then looks up the matching definition to
 * localize the texts and size the window. Buying checks the gold again, deducts it, grants the
 * artifact, saves the player and closes the panel; with too little gold the panel stays open.
 */
using System;
using UnityEngine;

public class BuyItemPanel : MonoBehaviour {
	
	[Serializable]
	public class PanelDefinition {

		public Player.ARTIFACT_TYPE artifact;

		public string titleKey;
		public string descriptionKey;
		public float windowHeight = 300;

	}

	private static BuyItemPanel instance;
	public static BuyItemPanel Instance {
		get { return instance; }
	}

	public UIPanel panel;
	public UISprite windowBackground;
	public UIImageButton buyButton;

	public UILabel title;
	public UILabel description;

	public PanelDefinition[] panelDefinitions;

	private PanelDefinition panelDef;
	private PanelDefinition PanelDef {
		get { return panelDef; }
		set {
			panelDef = value;
			Languages.Instance.SimpleLocalization(title, panelDef.titleKey);
			Languages.Instance.SimpleLocalization(description, panelDef.descriptionKey);
			Height = panelDef.windowHeight;
		}
	}
	
	private float Height {
		get { return windowBackground.transform.localScale.y; }
		// Keeps the x scale, forces z to 1 and clamps the height to at least 300, so a definition
		// of 250 still gives 300.
		set { windowBackground.transform.localScale = new Vector3(windowBackground.transform.localScale.x, Mathf.Max(300, value),1); }
	}

	private int price;
	private int Price {
		get { return price; }
		set { 
			price = value;
			buyButton.isEnabled = price <= PlayerManager.Instance.Player.Gold;
		}
	}

	void Awake () {
		
		// The first instance to wake becomes the shared one; any later instance only logs a
		// warning.
		if (instance == null)
			instance = this;
		else
			Debug.LogWarning("Only one instance of BuyItemPanel is acceptable!");
	}
	
	void OnDestroy () {
		
		instance = null;
	}

	public void Show (Player.ARTIFACT_TYPE artifact, int price) {

		panel.gameObject.SetActive(true);

		Price = price;
		PanelDef = GetPanelDefinition(artifact);

	}

	private void Hide () {

		panel.gameObject.SetActive(false);
	}

	private PanelDefinition GetPanelDefinition (Player.ARTIFACT_TYPE artifact) {
		
		// Returns the first definition whose artifact matches; when none matches it logs an error
		// and returns null.
		foreach (PanelDefinition def in panelDefinitions) {
			if (def.artifact == artifact)
				return def;
		}
		
		Debug.LogError("Unknown Player.ARTIFACT_TYPE: " + artifact.ToString());
		return null;
		
	}

	void BuyTapped () {

		if (PlayerManager.Instance.Player.Gold >= Price) {

			PlayerManager.Instance.Player.Gold -= Price;
			PlayerManager.Instance.Player.SetArtifact(PanelDef.artifact);
			PlayerManager.Instance.SaveCurrentPlayer();

			Hide();
		}

	}

	void CancelTapped () {

		Hide();
	}
}
