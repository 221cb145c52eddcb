/*
 * Scrolls this object's main texture over time, choosing the direction from the digits in the
 * object's name.
 */
using UnityEngine;

public class MenuTextureRotation : MonoBehaviour {
    public float scrollSpeed = 0.5f;
    public Renderer rend;
    // Use this for initialization
    void Start () {
        rend = GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {
        // Offset grows with elapsed time, e.g. speed 0.5 at 4 seconds gives 2.
        float offset = Time.time * scrollSpeed;
        // A name containing both digits gets both writes, and the vertical one lands last.
        if (gameObject.name.Contains("1"))
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        }
        if (gameObject.name.Contains("2"))
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(0, -offset));
        }
    }
}
