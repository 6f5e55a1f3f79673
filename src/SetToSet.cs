using UnityEngine;

public class SetToSet : MonoBehaviour {

	public float speed;
	public GameObject forwardSet;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.forward  * Time.deltaTime * speed);
		// Past z 20 the piece jumps 24 units behind forwardSet, so the set pieces keep looping end
		// to end.
		if (transform.localPosition.z > 20) 
		{
			transform.localPosition = forwardSet.transform.localPosition + new Vector3(0,0,-24);
		}
	}
}
