/*
 * Marks where foundation cards sit in the scene. It keeps one static instance, exposes its
 * transform, and draws a card-sized cyan wire box in the editor.
 */
using UnityEngine;

public class FoundationCardPosition : MonoBehaviour
{
    private static FoundationCardPosition instance;

	public FoundationCardPosition()
	{
	}

    public static FoundationCardPosition Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        // A second instance only logs a warning; Instance keeps pointing at the first one.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogWarning("Only one instance of FoundationCardPosition is acceptable!");
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }

    private Transform foundationTransform;

    public Transform FoundationTransform
    {
        get
        {
            // The transform is looked up once, on first access, and then cached.
            if (foundationTransform == null)
            {
                foundationTransform = transform;
            }

            return foundationTransform;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        DrawCard(transform.position);
    }

    private void DrawCard(Vector3 position)
    {
        // The box is 0.2 wide and 0.29 tall in world units, with almost no depth.
        Gizmos.DrawWireCube(position, new Vector3(0.2f, 0.29f, 0.01f));
    }
}
