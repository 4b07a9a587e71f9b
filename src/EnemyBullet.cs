/*
 * Flies a projectile from source to destination, then applies its damage through GameController,
 * plays the hit sound there and destroys itself.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
    public Vector3 source = new Vector3();
    public Vector3 destination = new Vector3();
    public float damage = 0F;
    public AudioClip onHitSound = null;
    private float time = 0F;

    void Update() {
        // Doubling makes the flight last half a second.
        time += Time.deltaTime * 2F;

        Vector3 nowPos = Vector3.Lerp (source, destination, time);

        transform.position = nowPos;

        if (time >= 1F) {
            GameController.instance.takeDamage (damage, false);
            AudioSource.PlayClipAtPoint (onHitSound, destination);
            Destroy (gameObject);
        }
    }
}
