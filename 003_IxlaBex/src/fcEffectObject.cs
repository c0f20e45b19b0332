/*
 * Destroys its effect game object once its particles finish or a timer runs out, and can stop
 * looping particle systems after a set time. A spawner passes in the particle systems through
 * SetParticleSystem and optionally a lifetime through SetDestroyLoop, and Update then polls every
 * frame. Both timers share one elapsed-time counter, which SetDestroyLoop restarts. Setting
 * p_DoNotDestory skips the automatic destruction but still allows the loop stop.
 */
using UnityEngine;

public class fcEffectObject : MonoBehaviour
{
    bool                _bDestoryLoop = false;
    float               _fUpdateLife = 0.0f;
    float               _fLifeTime = 0.0f;
    ParticleSystem[]    _arrayPS = null;

    bool                _bDoNotDestory = false;
    public bool         p_DoNotDestory 
    {
        get { return _bDoNotDestory; }
        set { _bDoNotDestory = value; }
    }

    void Start () 
    {
    }
    
    // Update is called once per frame
    void Update () 
    {

        if (_bDoNotDestory == false)
        {
            // Without particle systems, the lifetime alone decides. With the default lifetime of
            // zero, the object is destroyed on its first update unless SetDestroyLoop ran before
            // it.
            if (_arrayPS == null || _arrayPS[0] == null)
            {
                _fUpdateLife += Time.deltaTime;
                if (_fLifeTime <= _fUpdateLife)
                {
                    Destroy(this.gameObject);
                }

                // Returns early, so when destruction is enabled and there is no particle array,
                // the loop-stop step below does not run.
                return;
            }

            // Only the first particle system in the array is checked for being alive.
            if (_arrayPS[0].IsAlive() == false)
                Destroy(this.gameObject);
        }
 

   

        if (_bDestoryLoop)
        {
            _fUpdateLife += Time.deltaTime;
            if (_fLifeTime <= _fUpdateLife)
            {
                // Turning off looping lets each system finish its current particles. Any system
                // with a start lifetime over five seconds is destroyed right away instead.
                foreach (ParticleSystem ps in _arrayPS)
                {
                    ps.loop = false;

                    if(5f < ps.startLifetime)Destroy(ps.transform.gameObject);
                }
                // Cleared so the stop runs once per SetDestroyLoop call.
                _bDestoryLoop = false;
            }
        }
    }

    //public
    public void         SetParticleSystem(ParticleSystem[] arrayPS)
    {
        _arrayPS = arrayPS;
    }
    
    public void         SetDestroyLoop(float fLifeTime)
    {
        _bDestoryLoop = true;
        _fUpdateLife = 0.0f;
        _fLifeTime = fLifeTime;
    }
}
