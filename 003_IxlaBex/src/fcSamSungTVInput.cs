/*
 * Holds cursor texture settings and a helper that resizes a texture by bilinear sampling.
 */
using UnityEngine;


public class fcSamSungTVInput  : MonoBehaviour
{
    public Texture2D cursor = null;
    private Texture2D _cursor = null;
    public int size = 64; 

    void Start ()
    {
        
    }

    /// <summary>
    /// Each output pixel index maps to a column and a row; with targetWidth 64, index 130 is column
    /// 2, row 2, sampled at (2/64, 2/64) of the source.
    /// </summary>
    Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
        Color[] rpixels = result.GetPixels(0);
        float incX = (1.0f / (float)targetWidth);
        float incY = (1.0f / (float)targetHeight);
        for (int px = 0; px < rpixels.Length; px++)
        {
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * Mathf.Floor(px / targetWidth));
        }
        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }	
}
