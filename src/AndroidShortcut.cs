using UnityEngine;

public class AndroidShortcut : MonoBehaviour {

	public GameObject showObject;

	// Update is called once per frame
	void Update () {
	// GetKey is true every frame the key is held, so this only ever shows the object.
	if (Input.GetKey(KeyCode.Escape))
	{
		showObject.SetActive(true);
	}
	}
}
