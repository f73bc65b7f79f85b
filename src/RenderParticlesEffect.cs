/*
 * Sends the camera's output into a new render texture sized by imageResolution and shows that
 * texture on targetImage, so particles seen by that camera appear inside the UI.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Camera))]
public class RenderParticlesEffect : MonoBehaviour
{
    [SerializeField] private Camera particlesCamera;

    [SerializeField] private Vector2Int imageResolution = new Vector2Int(256,256);

    [SerializeField] private RawImage targetImage;

    private RenderTexture renderTexture;

    void Awake()
    {
        // If no camera is assigned, the Camera required on this object is used.
        if(!particlesCamera) particlesCamera = GetComponent<Camera>();

        // The third argument asks for a 32-bit depth buffer.
        renderTexture = new RenderTexture(imageResolution.x, imageResolution.y, 32);
        particlesCamera.targetTexture = renderTexture;

        targetImage.texture = renderTexture;
    }
}
