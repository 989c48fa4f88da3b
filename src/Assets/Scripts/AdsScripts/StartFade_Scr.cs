using UnityEngine;

public class StartFade_Scr : MonoBehaviour
{
	Vector3 startScale;

	// Use this for initialization
	void Start ()
	{
		startScale = this.transform.localScale;
		this.transform.position = GameObject.Find ("ScreenCenter_Pos").transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Grows x and y by 0.2 per frame until x is 20 above its start, which takes about 100
		// frames, then removes itself.
		if (this.transform.localScale.x < startScale.x + 20)
			this.transform.localScale = new Vector3 (transform.localScale.x + 0.2f, transform.localScale.y + 0.2f, transform.localScale.z);
		else
			Destroy (this.gameObject);
	}
}
