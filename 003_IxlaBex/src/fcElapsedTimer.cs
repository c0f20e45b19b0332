/*
 * Each CheckElapsedTime call adds 0.2 seconds plus the frame delta, returning true and restarting
 * at zero once the total reaches the requested time.
 */
using UnityEngine;

public class fcElapsedTimer
{
    // 프레임별로 체크하지 않고 강제로 시간 설정 (_fUpdateDelayTime을 넘지 못함)
    private const float _fUpdateDelayTime = 0.2f;

    float _fElapsedTime = 0f;
    public bool CheckElapsedTime(float fTime)
    {
        _fElapsedTime += _fUpdateDelayTime + Time.deltaTime;
        if (_fElapsedTime >= fTime)
        {
            _fElapsedTime = 0f;
            return true;
        }
        return false; 
    }
    
    public void Reset()
    {
        _fElapsedTime = 0f;
    }
}
