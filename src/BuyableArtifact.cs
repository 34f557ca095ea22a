/*
 * Opens the shared purchase dialog with this artifact's type and price.
 */
using UnityEngine;

public class BuyableArtifact : MonoBehaviour {

	public Player.ARTIFACT_TYPE type;
	public int price;

	void Buy() {
		BuyItemPanel.Instance.Show(type, price);
	}
    
}
