/*
 * Drives the party camera each frame. It slides two letterbox bars back to their rest heights and
 * keeps the level fade 20 units ahead of the camera. While following and not paused, it also eases
 * the camera's position and pitch toward a fixed offset. Awake publishes the camera statically,
 * and Reset snaps the camera and bars to their rest pose.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PartyCameraFollower : MonoBehaviour
{
    private Vector3 targetPos;//point in 3d space the camera wants to follow

    [SerializeField] private Transform blackBars;

    public bool following;

    public static Camera playerCam;
    private void Awake()
    {
        playerCam = GetComponent<Camera>();
        // The background colour comes from the sprite factory unless the scene is build index 4
        // and the Chapter4Colored flag is not 1.
        if (ZPlayerPrefs.GetInt("Chapter4Colored") == 1 || SceneManager.GetActiveScene().buildIndex != 4)
        {
            playerCam.backgroundColor = EnvironmentSpriteFactory.GetCameraColor();
        }
    }
    private void Start()
    {
        targetPos = new Vector3(0f, 5.75f, -10f);
        following = true;
        if (ZPlayerPrefs.GetInt("Chapter4Colored") == 1 || SceneManager.GetActiveScene().buildIndex != 4)
        {
            playerCam.backgroundColor = EnvironmentSpriteFactory.GetCameraColor();
        }
    }

    public void Reset()
    {
        GetComponent<Camera>().orthographic = false;
        transform.localPosition = new Vector3(0f, 5.75f, -10f);
        blackBars.GetChild(0).transform.localPosition = new Vector3(0f, -6.35f, -0.5f);
        blackBars.GetChild(1).transform.localPosition = new Vector3(0f, 6.05f, -0.5f);
        following = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Bar 0 moves down and bar 1 moves up at 2 units per second, then each is clamped at -6.35
        // or 6.05; starting from -5.35, bar 0 takes about half a second.
        if (blackBars.GetChild(0).transform.localPosition.y > -6.35f)
        {
            blackBars.GetChild(0).transform.localPosition -= new Vector3(0f, Time.deltaTime * 2f, 0f);
        }
        else
        {
            blackBars.GetChild(0).transform.localPosition = new Vector3(0f, -6.35f, -0.5f);
        }

        if (blackBars.GetChild(1).transform.localPosition.y < 6.05f)
        {
            blackBars.GetChild(1).transform.localPosition += new Vector3(0f, Time.deltaTime * 2f, 0f);
        }
        else
        {
            blackBars.GetChild(1).transform.localPosition = new Vector3(0f, 6.05f, -0.5f);
        }

        if (LevelFade.fade != null)
        {
            LevelFade.fade.transform.position = transform.position + transform.forward * 20f;
        }

        if (following && !PauseController_2D.paused)
        {
            // The lerp factor scales with deltaTime, so each frame closes roughly 1.75×dt of the
            // remaining gap and the motion slows near the target.
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 1.75f * Time.deltaTime);
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(30f, 0f, 0f), Time.deltaTime * 2f);
        }
    }
}
