using System;
using Object = UnityEngine.Object;

[UnityEngine.ExecuteInEditMode]
[UnityEngine.AddComponentMenu("Image Effects/Blur/Blur")]
public class BlurEffect : UnityEngine.MonoBehaviour {

    /// Blur iterations - larger number means more blur.
    public int iterations = 3;

    /// Blur spread for each iteration. Lower values
    /// give better looking blur, but require more iterations to
    /// get large blurs. Value is usually between 0.5 and 1.0.
    public float blurSpread = 0.6f;

    /// Blur Shader
    public UnityEngine.Shader blurShader = null;
		
    /// <summary>
    /// The material is static, so every BlurEffect shares one material built from the first shader
    /// to ask for it.
    /// </summary>
    static UnityEngine.Material m_Material = null;
    protected UnityEngine.Material material {
        get {
            if (m_Material == null)
            {
                m_Material = new UnityEngine.Material(blurShader);
                m_Material.hideFlags = UnityEngine.HideFlags.DontSave;
            }
            return m_Material;
        }
    }
    
    public BlurEffect disableBlur;

    // Use this for initialization
    protected void Start ()
    {
        // Disable if we don't support image effects
        if (!UnityEngine.SystemInfo.supportsImageEffects) {
            enabled = false;
            return;
        }

        // Disable the image effect if the shader can't
        // run on the users graphics card
        if (!blurShader || !material.shader.isSupported) {
            enabled = false;
            return;
        }
    }


// Performs one blur iteration.
    public void FourTapCone (UnityEngine.RenderTexture source, UnityEngine.RenderTexture dest, int iteration)
    {
    			// Tap spread widens with each pass; with a spread of 0.6, passes 0, 1 and 2 use
    			// offsets of 0.5, 1.1 and 1.7.
    			float off = 0.5f + iteration*blurSpread;
			UnityEngine.Graphics.BlitMultiTap (source, dest, material,
				new UnityEngine.Vector2(-off, -off),
				new UnityEngine.Vector2(-off, off),
				new UnityEngine.Vector2( off, off),
				new UnityEngine.Vector2( off, -off)
			);
    }	

    // Downsamples the texture to a quarter resolution.
    private void DownSample4x (UnityEngine.RenderTexture source, UnityEngine.RenderTexture dest)
    {
    			float off = 1.0f;
    			UnityEngine.Graphics.BlitMultiTap (source, dest, material,
				new UnityEngine.Vector2(-off, -off),
				new UnityEngine.Vector2(-off, off),
				new UnityEngine.Vector2( off, off),
				new UnityEngine.Vector2( off, -off)
			);
    }	

    // Called by the camera to apply the image effect
    void OnRenderImage (UnityEngine.RenderTexture source, UnityEngine.RenderTexture destination) {

        // Works at a quarter of width and height; a 1920x1080 source blurs at 480x270.
        int rtW = source.width/4;
        int rtH = source.height/4;
        UnityEngine.RenderTexture buffer = UnityEngine.RenderTexture.GetTemporary(rtW, rtH, 0);
				
        // Copy source to the 4x4 smaller texture.
        DownSample4x (source, buffer);

        // Blur the small texture
        for(int i = 0; i < iterations; i++)
        {
            // Each pass blurs into a new temporary texture and releases the last one, so only one
            // buffer is left to release after the loop.
            UnityEngine.RenderTexture buffer2 = UnityEngine.RenderTexture.GetTemporary(rtW, rtH, 0);
            FourTapCone (buffer, buffer2, i);
            UnityEngine.RenderTexture.ReleaseTemporary(buffer);
            buffer = buffer2;
        }
        UnityEngine.Graphics.Blit(buffer, destination);

        UnityEngine.RenderTexture.ReleaseTemporary(buffer);
    }

    private void OnEnable()
    {
        // Only one blur runs at a time: turning this one on turns off the linked one.
        if (disableBlur != null)
        {
            disableBlur.enabled = false;
        }
    }

    // Called when the effect is disabled
    protected void OnDisable ()
    {
        // Remove the runtime-created material
        if (m_Material) {
            // Destroys the shared material; the material property builds a new one the next time
            // it is used.
            Object.DestroyImmediate (m_Material);
        }
        
        // The linked blur comes back only when an open window has a BlurBG.
        if (disableBlur != null)
        {
            var currentWindow = InterfaceController.instance.GetAnyWindowOpen();
            if (currentWindow == null)
            {
                return;
            }

            bool hasBluer = currentWindow.GetComponent<BlurBG>();
            if (!hasBluer)
            {
                return;
            }
            disableBlur.enabled = true;
        }
        
    }
}
