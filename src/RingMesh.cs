/*
 * Builds a flat annulus mesh from an inner and outer radius, split into a number of segments.
 * Awake creates any missing renderer and filter and calls Refresh. LateUpdate rebuilds the mesh
 * only when segments, either radius or color change, and swaps the renderer's material when that
 * field changes. Refresh reuses its arrays unless the segment count changed.
 */
using UnityEngine;

public class RingMesh : MonoBehaviour
{
    public int segments = 32;
    public float outerRadius = 3.0f;
    public float innerRadius = 2.0f;
    public Color color = Color.white;

    public Material material;

    private MeshRenderer _meshRenderer;
    private MeshFilter _meshFilter;
    private Mesh _mesh;

    private Material _material;
    private int _segments;
    private float _outerRadius;
    private float _innerRadius;

    // Dynamic array sizes
    private int _vertexCount;
    private int _indexCount;

    // Dynamic arrays
    private Vector3[] _vertices;
    private int[] _indices;
    private Color[] _colors;
    private Vector2[] _uv;

    //
    //
    // PUBLIC
    //
    //

    public void Refresh()
    {
        _segments = segments;
        _outerRadius = outerRadius;
        _innerRadius = innerRadius;

        // _vertexCount starts at 0, so the first call allocates; later calls reallocate only when
        // the segment count changes.
        if (_vertexCount != _segments * 2)
        {
            RefreshArrays();
        }


        int i = 0;
        int j = 0;
        for (int n = 0; n < _segments; ++n)
        {
            // Refresh vertices.
            float angle = (float)n / _segments * Mathf.PI * 2.0f;
            float sin = Mathf.Sin(angle);
            float cos = Mathf.Cos(angle);
            // Each angle gets a pair of vertices: the even index is on the inner radius with UV
            // v=0, and the odd index is on the outer radius with v=1.
            i = n * 2;
            _vertices[i].x = cos * _innerRadius;
            _vertices[i].y = sin * _innerRadius;
            _vertices[i + 1].x = cos * _outerRadius;
            _vertices[i + 1].y = sin * _outerRadius;
            _colors[i] = color;
            _colors[i + 1] = color;
            _uv[i].x = 0.0f;
            _uv[i].y = 0.0f;
            _uv[i + 1].x = 0.0f;
            _uv[i + 1].y = 1.0f;

            // Refresh indices.
            if (n > 0)
            {
                // The quad between the previous pair (i-2, i-1) and this pair (i, i+1) is split
                // into triangles (i-2, i+1, i-1) and (i-2, i, i+1). It fills the six indices just
                // before n*6.
                j = n * 6;
                _indices[j - 6] = i - 2;
                _indices[j - 5] = i + 1;
                _indices[j - 4] = i - 1;
                _indices[j - 3] = i - 2;
                _indices[j - 2] = i;
                _indices[j - 1] = i + 1;
            }
        }
        // The closing quad joins the last pair back to the first pair (0, 1) in the last six index
        // slots. For 32 segments that is indices 186–191 of 192, using vertices 62 and 63.
        i = _segments * 2;
        j = _segments * 6;
        _indices[j - 6] = i - 2;
        _indices[j - 5] = 1;
        _indices[j - 4] = i - 1;
        _indices[j - 3] = i - 2;
        _indices[j - 2] = 0;
        _indices[j - 1] = 1;

        // Update mesh.
        _mesh.Clear();
        _mesh.vertices = _vertices;
        _mesh.triangles = _indices;
        _mesh.colors = _colors;
        _mesh.uv = _uv;
        _mesh.RecalculateBounds();


    }

    //
    //
    // PRIVATE
    //
    //

    void Awake()
    {
        _meshRenderer = gameObject.GetComponent<MeshRenderer>();
        if (_meshRenderer == null)
            _meshRenderer = gameObject.AddComponent<MeshRenderer>();
        _meshFilter = gameObject.GetComponent<MeshFilter>();
        if (_meshFilter == null)
            _meshFilter = gameObject.AddComponent<MeshFilter>();
        _meshFilter.mesh = _mesh = new Mesh();

        _material = material;
        _meshRenderer.sharedMaterial = _material;

        _segments = segments;
        _outerRadius = outerRadius;
        _innerRadius = innerRadius;

        Refresh();
    }

    void LateUpdate()
    {
        if (_material != material)
        {
            _material = material;
            _meshRenderer.sharedMaterial = _material;
        }

        // _colors[0] doubles as the cached colour from the last Refresh.
        if (
            _segments != segments ||
            _outerRadius != outerRadius ||
            _innerRadius != innerRadius ||
            (_colors == null || _colors[0] != color)
            )
        {
            Refresh();
        }
    }

    void OnDestroy()
    {
        Destroy(_mesh);
    }

    /// <summary>
    /// Two vertices and six indices (two triangles) per segment; 32 segments give 64 vertices and
    /// 192 indices.
    /// </summary>
    void RefreshArrays()
    {
        _vertexCount = _segments * 2;
        _indexCount = _segments * 6;
        _vertices = new Vector3[_vertexCount];
        _indices = new int[_indexCount];
        _colors = new Color[_vertexCount];
        _uv = new Vector2[_vertexCount];
    }
}
