/*
 * Sets a sprite's z from its y every frame, so objects whose base sits higher on screen get a
 * larger z and sort in depth by height. The half height of the first MeshRenderer, BoxCollider2D
 * or SpriteRenderer found stands for the distance from the position down to the base. That base
 * height is shifted by m_floorHeight, scaled by the tangent and offset by m_floorZ.
 */
using UnityEngine;

public class GameDynamicDepth : MonoBehaviour
{
   

   
    /// <summary>
    /// Tangent of 36 degrees, about 0.7265, used as the z change per unit of base height.
    /// </summary>
    private readonly float m_tan36 = Mathf.Tan(Mathf.Deg2Rad * 36);
    public float m_floorHeight = 0;
    public float m_floorZ = 0;
    float m_spriteLowerBound;
    float m_spriteHalfWidth;

    MeshRenderer _meshRenderer;
    MeshRenderer meshRenderer {
        get {
            // Unity's null check means an absent component is looked up again on every access.
            if (_meshRenderer == null) {
                _meshRenderer = GetComponent<MeshRenderer>();
            }
            return _meshRenderer;
        }
    }
    BoxCollider2D _boxCollider;
    BoxCollider2D boxCollider {
        get {
            if (_boxCollider == null) {
                _boxCollider = GetComponent<BoxCollider2D>();
            }
            return _boxCollider;
        }
    }
    SpriteRenderer _spriteRenderer;
    SpriteRenderer spriteRenderer {
        get {
            if (_spriteRenderer == null) {
                _spriteRenderer = GetComponent<SpriteRenderer>();
            }
            return _spriteRenderer;
        }
    }
    // Use this for initialization
    void Start()
    {
        MeshRenderer mesh = GetComponent<MeshRenderer>();
        if (mesh != null)
        {
            m_spriteLowerBound = mesh.bounds.size.y * 0.5f;
            m_spriteHalfWidth = mesh.bounds.size.x * 0.5f;
        }
        else
        {
            BoxCollider2D collider = GetComponent<BoxCollider2D>();
            if (collider != null)
            {
                m_spriteLowerBound = collider.bounds.size.y * 0.5f;
                m_spriteHalfWidth = collider.bounds.size.x * 0.5f;
            }
        }
    }
    /// <summary>
    /// Priority order is MeshRenderer, then BoxCollider2D, then SpriteRenderer; Start skips the
    /// SpriteRenderer case, but this runs again in every LateUpdate.
    /// </summary>
    void ReadBounds() {
        if (meshRenderer != null) {
            m_spriteLowerBound = meshRenderer.bounds.size.y * 0.5f;
            m_spriteHalfWidth = meshRenderer.bounds.size.x * 0.5f;
        } else if (boxCollider != null) {
            m_spriteLowerBound = boxCollider.bounds.size.y * 0.5f;
            m_spriteHalfWidth = boxCollider.bounds.size.x * 0.5f;
        } else if (spriteRenderer != null) {
            m_spriteLowerBound = spriteRenderer.bounds.size.y * 0.5f;
            m_spriteHalfWidth = spriteRenderer.bounds.size.x * 0.5f;
        }
    }
    public void RefreshPos() {
        ReadBounds();
        transform.position = new Vector3(
            transform.position.x,
            transform.position.y,
            ((transform.position.y - m_spriteLowerBound + m_floorHeight) * m_tan36) + m_floorZ);
    }
    // Update is called once per frame
    void LateUpdate()
    {
        ReadBounds();
        // Runs after Update movement each frame; y 2, bounds height 2 and both floor values 0 give
        // z = (2 - 1) * 0.7265 = 0.7265.
        transform.position = new Vector3(
            transform.position.x,
            transform.position.y,
            ((transform.position.y - m_spriteLowerBound + m_floorHeight) * m_tan36) + m_floorZ);
       
        
    }
    private void OnDrawGizmos()
    {
        // Marks in the editor the base height that feeds the depth formula, drawn across the full
        // bounds width.
        Vector3 baseCenter = new Vector3(
         transform.position.x,
         transform.position.y - m_spriteLowerBound + m_floorHeight,
         transform.position.z);
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(baseCenter + Vector3.left * m_spriteHalfWidth, baseCenter + Vector3.right * m_spriteHalfWidth);
    }
}
