/*
 * Shows a health fraction as an image fill, hidden until it is first set above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour {
    public Image HealthBarImage = null;
    private Canvas myCanvas = null;

    void Awake() {
        myCanvas = GetComponent<Canvas> ();
        myCanvas.worldCamera = GameController.instance.camera;
        gameObject.SetActive (false);
    }

	public void setHealth(float perc) {
        HealthBarImage.fillAmount = perc;
        // A zero value leaves an already shown bar visible.
        if (perc > 0F) {
            gameObject.SetActive(true);
        }
    }
}
