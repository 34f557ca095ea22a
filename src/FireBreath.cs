/*
 * Shows or hides an effect model along with this component's enabled state. While enabled, each
 * frame it keeps the model 0.4 behind the spell base on z and turns it by the angle toward the
 * mouse.
 */
using UnityEngine;

public class FireBreath : MonoBehaviour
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
		// Starts inactive. Unity calls Update only on enabled components, so the model stops
		// tracking until Active is set true.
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
		// Vector2.Angle is unsigned, from 0 to 180, so directions (1, 1) and (1, -1) both give 45
		// degrees.
		float angle = Vector2.Angle(dir, new Vector2(1, 0));

		model.position = spellBase.position + new Vector3(0, 0, -0.4f);
		model.rotation = Quaternion.Euler(0, 0, angle);
	}
}
