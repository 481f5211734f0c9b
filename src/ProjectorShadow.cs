/*
 * Draws a shadow under a character. Start finds the target model, either the one assigned or the
 * parent PlayerController's model, and creates a square render texture for the projector material.
 * It then adds an orthographic camera and a projector to one child object. The camera draws only
 * the target's layer with a replacement shader on a white background, and the projector casts that
 * texture onto the scene. Start also picks the target's renderer with the largest bounds. Each
 * LateUpdate aims the pair at that renderer's center and sizes both to 1.3 times its largest
 * extent, pausing while the player is in the Die state.
 */
using UnityEngine;

public class ProjectorShadow : MonoBehaviour {    
    public float shaderLightness = 0.7f;        
    public int renderTextureSize = 256;
    public Material projectorMaterial = null;
    public Shader characterShadow = null;
    public LayerMask shadowIgnoreLayer; 
    
    /// <summary>
    /// Shared by the camera and the projector so the rendered texture maps onto the projected area
    /// one to one.
    /// </summary>
    public const float ShadowAspect = 0.6f;    
    
    private GameObject target = null;
    public Transform targetTransform = null;
	private RenderTexture shadowTexture = null;	
	private float projectSize = 1.0f;
	private Vector3 lookAtCenter = Vector3.zero;
	private GameObject projectorGO = null;	
	private Transform projectorTransform = null;
    private Projector shadowProjector = null;
	private Camera shadowCamera = null;    
    private PlayerController pc = null;

    private Renderer mainRenderer;

	void Start () {
        if (targetTransform)
        {
            target = targetTransform.gameObject;
        }
        else
        {
            pc = transform.parent.GetComponent<PlayerController>();
            if (pc && pc.modelTransform)
            {
                targetTransform = transform.parent.GetComponent<PlayerController>().modelTransform;                                
                target = targetTransform.gameObject;  
            } else {
                // Without a target the component disables itself, so LateUpdate never runs.
                enabled = false;
                return;
            }
        }        
        
		shadowTexture = new RenderTexture(renderTextureSize, renderTextureSize, 16);
		shadowTexture.wrapMode = TextureWrapMode.Clamp;
		
		projectorMaterial.SetTexture("_ShadowTex", shadowTexture);
		
		// Set as a global shader colour, so it reaches every material that reads _ShadowLightness.
		Shader.SetGlobalColor("_ShadowLightness", new Color(shaderLightness, shaderLightness, shaderLightness, 0));
		
		
		// Create the projector
		projectorGO = new GameObject();
		projectorTransform = projectorGO.transform;
		projectorTransform.parent = transform;
		projectorTransform.localPosition = Vector3.zero;
		
		shadowProjector = (Projector)projectorGO.AddComponent(typeof(Projector));
		shadowProjector.material = projectorMaterial;
		shadowProjector.orthographic = true;	
        shadowProjector.ignoreLayers = shadowIgnoreLayer;
		shadowProjector.aspectRatio = ShadowAspect;
		shadowProjector.nearClipPlane = 0.1f;
		shadowProjector.farClipPlane = 10f;
		
		shadowCamera = (Camera)projectorGO.AddComponent(typeof(Camera));
		shadowCamera.orthographic = true;		
		shadowCamera.orthographicSize = 1.0f;
		shadowCamera.targetTexture = shadowTexture;			
		shadowCamera.SetReplacementShader(characterShadow, string.Empty);
		// The mask holds only the target's layer bit; e.g. layer 8 gives 256.
		shadowCamera.cullingMask = 1 << target.layer;
		shadowCamera.clearFlags = CameraClearFlags.SolidColor;
		shadowCamera.backgroundColor = Color.white;		
		shadowCamera.aspect = ShadowAspect;
		shadowCamera.nearClipPlane = 0.1f;
		shadowCamera.farClipPlane = 10f;
               
        Renderer[] allRenderers = target.GetComponentsInChildren<Renderer>();
        // Starting at -1 makes the first renderer win even with zero extents, and on ties the
        // earlier renderer is kept.
        float maxBounds = -1;
        foreach (var r in allRenderers)
        {
            if (r.bounds.extents.sqrMagnitude > maxBounds)
            {
                mainRenderer = r;
                maxBounds = r.bounds.extents.sqrMagnitude;
            }
        }   
	}
    
	void LateUpdate() {                
        if (pc && pc.fsm != null && pc.fsm.CurrentStateID == StateID.Die)
            return;
            
        lookAtCenter = mainRenderer.bounds.center;
        projectorTransform.LookAt(lookAtCenter);

        // e.g. extents of (0.3, 0.9, 0.4) give a size of 1.17 for both the camera and the
        // projector.
        projectSize = GetMaxComponent(mainRenderer.bounds.extents) * 1.3f; 
       
		shadowCamera.orthographicSize = projectSize;
		shadowProjector.orthographicSize = projectSize;		
	}
	
	/// <summary>
	/// Returns the largest of the three components, keeping the earlier one on ties.
	/// </summary>
	float GetMaxComponent(Vector3 v)
	{
		float max = v.x;
		if (v.y > max)
		{
			max = v.y;
		}
		if(v.z > max)
		{
			max = v.z;
		}
		return max;
	}
}
