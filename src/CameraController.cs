/*
 * Drives camera shake and zoom through a static controller reference, set by the last camera to
 * wake. Shake jitters x and z around a stored base position, optionally for a timed span with
 * fading strength. Zoom narrows the field of view in proportion to effectMultiplier. Both effects
 * freeze while GameController reports a pause.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController controller;

    public bool shakeCameraEffect = false;

    public bool zoomCameraEffect = false;

    private float duration = float.MaxValue;
    public float magnitude = 1f;
    public float returnMagnitude = 1f;
    private float maxZoom = 20f;
    public float effectMultiplier;
    private bool shakeFadeOff;
    private Vector3 originalCamPos;
    private float originalFieldOfView;
    private Camera camera;

    private float stopShakingTimer = 0f;
    private float stopShakingCurrentTimer = 0f;

    void Awake()
    {
        controller = this;
        camera = GetComponent<Camera>();
    }

    // Use this for initialization
    void Start()
    {
        originalCamPos = new Vector3(camera.transform.position.x, camera.transform.position.y, camera.transform.position.z);
        originalFieldOfView = camera.fieldOfView;
    }
    
    /// <summary>
    /// Also moves the shake origin, so later shakes center on the new position.
    /// </summary>
    public void setPosition(Vector3 pos){
    	camera.transform.position = pos;
    	originalCamPos = pos;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameController.instance.pause) {
            return;
        }
        if (shakeCameraEffect)
        {
            CameraShake();

            // While stopShakingTimer is 0 or less, the shake has no end time and runs until
            // DeactivateEffects is called.
            if (stopShakingTimer > 0)
            {
                stopShakingCurrentTimer += Time.deltaTime;
                
                if(shakeFadeOff){
                	// The lerp is applied each frame to the already reduced multiplier, so
                	// strength falls faster than linearly and reaches 0 once t hits 1.
                	float time = stopShakingCurrentTimer / stopShakingTimer;
                	effectMultiplier = Mathf.Lerp(effectMultiplier, 0f, time);
            	}

                // When a timed shake ends, zoom is switched off too.
                if (stopShakingCurrentTimer >= stopShakingTimer)
                {
                    DeactivateEffects();
                    stopShakingCurrentTimer = 0f;
                    stopShakingCurrentTimer = 0f;
                }
            }
        }

        if (zoomCameraEffect)
        {
            ZoomCamera();
        }
    }

    public void activateShake(float time, float multiplier = 0.3f, bool fadeOff = false)
    {
        // The shake base comes from GameController.newCamPos rather than from the camera's current
        // position.
        originalCamPos = GameController.instance.newCamPos;
        shakeCameraEffect = true;
        stopShakingTimer = time;
        stopShakingCurrentTimer = 0f;
        effectMultiplier = multiplier;
        shakeFadeOff = fadeOff;
    }

    public void updateCameraPosition()
    {
        originalCamPos = new Vector3(camera.transform.position.x, camera.transform.position.y, camera.transform.position.z);
        originalFieldOfView = camera.fieldOfView;
    }

    void CameraShake()
    {
        // Mathf.Clamp(-3, 0, 1) is 0, so damper is 1. Each offset then lies within ±magnitude ×
        // effectMultiplier, for example ±0.3 with the defaults.
        float damper = 1.0f - Mathf.Clamp(-3f, 0.0f, 1.0f);
        float shakeX = Random.value * 2 - 1;
        float shakeY = Random.value * 2 - 1;
        shakeX *= magnitude * damper * effectMultiplier;
        shakeY *= magnitude * damper * effectMultiplier;

        camera.transform.position = new Vector3(originalCamPos.x + shakeX, originalCamPos.y, originalCamPos.z + shakeY);
    }

    
    void ZoomCamera()
    {
        float newZoom = maxZoom * effectMultiplier;
        // Example: an effectMultiplier of 0.3 gives 20 × 0.3, so the view is 6 degrees narrower
        // than the stored field of view.
        camera.fieldOfView = originalFieldOfView - newZoom;
    }

    public void ActivateEffects()
    {
        shakeCameraEffect = true;
        zoomCameraEffect = true;
    }

    public void DeactivateEffects()
    {
        shakeCameraEffect = false;
        zoomCameraEffect = false;

        camera.fieldOfView = originalFieldOfView;
        // x is forced to 0, y is truncated toward zero and z is rounded, so the camera lands on
        // whole values rather than on the stored position.
        camera.transform.position = new Vector3(0, (int)originalCamPos.y, Mathf.Round(originalCamPos.z));
    }
}
