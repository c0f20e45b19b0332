/*
 * Overrides nothing, so Init, Login, InitServer and Purchase all remain empty.
 */
using UnityEngine;

public class fcSeltenorIOS : fcSeltenorManager
{
    //-------------------------------------------------------
    public fcSeltenorIOS()
    {
    }
}
