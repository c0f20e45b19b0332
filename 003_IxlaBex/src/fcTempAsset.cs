/*
 * ScriptableObject asset that holds one string field, strTemp.
 */
using UnityEngine;

public class fcTempAsset : ScriptableObject {
    public string strTemp;
}
