using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message window with a text and an image.
/// </summary>
public class GenericWindow : MonoBehaviour {

	public static GenericWindow instance;

	public GameObject window;
	public Text text;
	public Image image;

	void Awake(){
		instance = this;
	}

	public void setWindow(string message, Sprite sprite){
		text.text = message;
		image.sprite = sprite;
	}

	public void showWindow(){
		window.SetActive(true);
	}

	public void closeWindow(){
		window.SetActive(false);
	}
}
