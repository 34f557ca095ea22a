/*
 * Shows or hides an effect model along with this component's enabled state. While enabled, each
 * frame it moves the model onto the mouse's world point, offset -0.4 on z.
 */
using UnityEngine;

public class FireClaw : MonoBehaviour
{
	public Transform model;
	public Transform spellBase;
	
	public bool Active
	{
		get { return enabled; }
		set
		{
			enabled = value;
			if (enabled)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}
	}
	
	void Start()
	{
		Active = false;
	}
	
	private void Show()
	{
		model.gameObject.SetActive(true);
	}
	
	private void Hide()
	{
		model.gameObject.SetActive(false);
	}
	
	void Update ()
	{
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector3 mouseDirection = mousePos - spellBase.position;

		Vector2 dir = new Vector2(mouseDirection.x, mouseDirection.y);
		float angle = Vector2.Angle(dir, new Vector2(1, 0));

		// Only the position uses the mouse point. The rotation still comes from the unsigned angle
		// between the x axis and the direction from spellBase to the mouse.
		model.position = mousePos + new Vector3(0, 0, -0.4f);
		model.rotation = Quaternion.Euler(0, 0, angle);
	}
}
