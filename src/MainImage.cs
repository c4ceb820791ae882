using UnityEngine;

public class MainImage : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		if (transform.name == "pigeon") {
			if (transform.position.y >= 0.7f) {
				transform.Translate(Vector3.down * 5 * Time.deltaTime);
			}
		} else if (transform.name == "simulator") {
			if (transform.position.y <= -4f) {
				transform.Translate(- Vector3.down * 2 * Time.deltaTime);
			}
		}
	}
}
