using UnityEngine;

/// <summary>
/// The level camera: follows the player's x while the game runs, holds still while the player is
/// in a portal or the level is complete, and shakes on death.
/// </summary>
public class CameraController : MonoBehaviour
{
    public enum CameraStates
    {
        ON_GAME_PORTAL,
        MOVING_ON_GAME
    }

    public CameraStates currentCameraState = CameraStates.MOVING_ON_GAME;

    [SerializeField] private float shakeAmplitude = 0.3f;
    [SerializeField] private float shakeFrequency = 0.2f;

    private Transform player;
    private float offsetX;
    private Vector3 restPosition;
    private bool isFollowing = true;
    private bool isShaking = false;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        offsetX = transform.position.x - player.position.x;
        restPosition = transform.position;
    }

    private void LateUpdate()
    {
        if (isFollowing && currentCameraState == CameraStates.MOVING_ON_GAME)
        {
            restPosition = new Vector3(player.position.x + offsetX, restPosition.y, restPosition.z);
        }

        Vector3 shake = Vector3.zero;
        if (isShaking)
        {
            shake = NoiseGen.Shake2D(shakeAmplitude, shakeFrequency, 2, 0.5f, 2f, 0.5f, 2, Time.time);
        }
        transform.position = restPosition + shake;
    }

    public void CameraActionOnLevelComplete()
    {
        isFollowing = false;
    }

    public void EnableCameraDeathShake()
    {
        isShaking = true;
    }

    public void DisableCameraShake()
    {
        isShaking = false;
    }
}
