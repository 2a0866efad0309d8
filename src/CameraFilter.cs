/*
 * Passes the camera's rendered frame through the assigned material before it reaches the screen.
 */
using UnityEngine;

public class CameraFilter : MonoBehaviour
{
    [SerializeField]
    Material mat;

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        Graphics.Blit(src, dest, mat);
    }
}
