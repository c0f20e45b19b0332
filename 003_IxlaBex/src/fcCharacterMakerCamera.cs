/*
 * Fly camera for the viewer. While the right mouse button is held, the Vertical and Horizontal
 * axes move the camera along its local axes at 10 units per second (three times faster with Left
 * Shift), and mouse movement turns it at a rate of 200 scaled by frame time. fcKeyCheck tracks
 * whether a key is held from its down and up events.
 */
using UnityEngine;

public class fcKeyCheck
{
    KeyCode _keyValue;
    bool _bDownKey = false;

    public bool p_bIspress
    {
        get { return _bDownKey; }
    }

    public fcKeyCheck(KeyCode k)
    {
        _keyValue = k;
    }

    /// <summary>
    /// The state changes only on down and up events, so a key already held before the first Update
    /// reads as not pressed until it is pressed again.
    /// </summary>
    public void Update()
    {
        if ( Input.GetKeyDown(_keyValue) ) {
            _bDownKey = true;
        }

        if ( Input.GetKeyUp(_keyValue) ) {
            _bDownKey = false;
        }
    }
}

public class fcCharacterMakerCamera : MonoBehaviour
{
    private fcKeyCheck[] _key = new fcKeyCheck[2];  // 0 - enable camera control, 1 - speed up

    const float CAMERA_SPEED = 10f;
    const float ROT_SPEED = 200f;

    void Start()
    {
        _key[0] = new fcKeyCheck(KeyCode.Mouse1);
        _key[1] = new fcKeyCheck(KeyCode.LeftShift);
    }
    
    void Update()
    {
        foreach ( fcKeyCheck key in _key )
            key.Update();

        if ( !_key[0].p_bIspress )
            return;

        float fSpeed = CAMERA_SPEED;
        if ( _key[1].p_bIspress)
            fSpeed *= 3.0f;

        float z = Input.GetAxis("Vertical") * Time.deltaTime * fSpeed;
        float x = Input.GetAxis("Horizontal") * Time.deltaTime * fSpeed;

        transform.Translate(x, 0.0f, z);


        float x1 = Input.GetAxis("Mouse X") * Time.deltaTime * ROT_SPEED;
        float y = Input.GetAxis("Mouse Y") * Time.deltaTime * ROT_SPEED;

        // Mouse Y is negated so that moving the mouse up pitches the camera up. Rotation is around
        // the camera's local axes.
        transform.Rotate(-y, x1, 0.0f);
    }
}
