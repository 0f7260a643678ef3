/*
 * Keeps two players framed. Each frame it finds them by name, eases the rig toward their midpoint
 * at its starting height, and moves the main camera back along its view direction when either
 * player leaves the inner screen area, or forward when both are inside. ActionShot disables this
 * script to take over the shot.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private GameObject _PlayerOne, _PlayerTwo;
    private Vector3 _goalPos;
    private Quaternion _goalRot;
    private GameObject _MoveCamera, _MainCamera;
    private Vector3 _playerOneToCamera, _playerTwoToCamera, _playerOneToCameraUnclamped, _playerTwoToCameraUnclamped, _midpoint, _goalZoom, _goalZoomLast;
    private float _cameraDepth; //Main Camera local Z position

    bool _isOutOfBounds;
    public float smoothCamera = 1f;

    public float smoothCameraZoom = 1f;
    public float zoomOutSpeed = 3f;

    public float zoomInSpeed = 1f;

    public float maxXPos = 0.8f;
    public float maxYPos = 0.9f;


    public float playerZOffset = 1;

    public float minimumHeight = -28;







    void Awake()
    {
        _MoveCamera = GameObject.Find("Camera Movement Container");
        _MainCamera = GameObject.Find("Main Camera");
        _goalPos = transform.position;
        _goalRot = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Players are looked up by name every frame; while a destroyed fighter is missing, the
        // camera holds still.
        SetPlayers();
        if (_PlayerOne == null || _PlayerTwo == null)
        {
            return;
        }

        // playerZOffset shifts both positions along Z, so the midpoint and the framing test both
        // use points offset from the players.
        var playerOnePos = _PlayerOne.transform.position + new Vector3(0, 0, playerZOffset);
        var playerTwoPos = _PlayerTwo.transform.position + new Vector3(0, 0, playerZOffset);

        _midpoint = Vector3.Lerp(playerOnePos, playerTwoPos, 0.5f);

        _cameraDepth = _MainCamera.transform.localPosition.z;


//--------------------------------------------------------

        _playerOneToCameraUnclamped = Camera.main.WorldToScreenPoint(playerOnePos);
        // Dividing screen pixels by the camera size gives 0–1 viewport fractions; a player at
        // pixel 960 on a 1920-wide screen gives x = 0.5.
        _playerOneToCamera = new Vector2(_playerOneToCameraUnclamped.x / Camera.main.pixelWidth, _playerOneToCameraUnclamped.y / Camera.main.pixelHeight);

        _playerTwoToCameraUnclamped = Camera.main.WorldToScreenPoint(playerTwoPos);
        _playerTwoToCamera = new Vector2(_playerTwoToCameraUnclamped.x / Camera.main.pixelWidth, _playerTwoToCameraUnclamped.y / Camera.main.pixelHeight);
        //-------------------------------


        if (_playerOneToCamera.x > maxXPos ||
    _playerOneToCamera.x < (1 - maxXPos) ||
    _playerOneToCamera.y > maxYPos ||
    _playerOneToCamera.y < (1 - maxYPos) ||
    _playerTwoToCamera.x > maxXPos ||
    _playerTwoToCamera.x < (1 - maxXPos) ||
    _playerTwoToCamera.y > maxYPos ||
    _playerTwoToCamera.y < (1 - maxYPos)
    )
        {
            // Reached when either player is outside 1 - max to max on either axis; with maxXPos
            // 0.8, x = 0.85 or x = 0.15 triggers a zoom out.
            _isOutOfBounds = true;


            _goalZoom = _MainCamera.transform.position - _MainCamera.transform.forward * zoomOutSpeed;


        }
        else
        {
            // Zoom-in is only chosen while the camera's local height is at least minimumHeight;
            // below that, _goalZoom keeps its last value and the camera keeps easing toward it.
            if (_MainCamera.transform.localPosition.y >= minimumHeight)
            {
                _isOutOfBounds = false;

                _goalZoom = _MainCamera.transform.position + _MainCamera.transform.forward * zoomInSpeed;
            }


        }

        // Time.deltaTime * smoothCameraZoom is the Lerp fraction; at 60 fps with a value of 1, the
        // camera closes about a sixtieth of the gap each frame.
        _MainCamera.transform.position = Vector3.Lerp(_MainCamera.transform.position, _goalZoom, Time.deltaTime * smoothCameraZoom);


//----------------------

        var midPointGoal = new Vector3(_midpoint.x, _goalPos.y, _midpoint.z);
        _MoveCamera.transform.position = Vector3.Lerp(_MoveCamera.transform.position, midPointGoal, Time.deltaTime * smoothCamera);
    }



    public void SetPlayers()
    {
        _PlayerOne = GameObject.Find("Player1");
        _PlayerTwo = GameObject.Find("Player2");
    }

}
