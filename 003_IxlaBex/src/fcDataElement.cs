/*
 * Holds a single value in four typed fields: string, int, float, bool.
 */
using UnityEngine;

public class fcDataElement {
	public string m_strData;
	public int m_iData;
	public float m_fData;
	public bool m_bData;
	
}
