/*
 * Builds a flat filled circle mesh on this object: a triangle fan around a centre vertex. It
 * creates the MeshRenderer and MeshFilter if they are missing. Awake sets up the components and
 * calls Refresh once. After that, LateUpdate calls Refresh again only when segments, radius or
 * color differ from the values last used, and it reassigns the renderer's material when that field
 * changes. Refresh reuses its vertex, index, colour and UV arrays and reallocates them only when
 * the segment count changes.
 */
using UnityEngine;

public class CircleMesh : MonoBehaviour
{
    public int segments = 12;
    public float radius = 1f;
    public Color color = Color.white;

    public Material material;

    private MeshRenderer _meshRenderer;
    private MeshFilter _meshFilter;
    private Mesh _mesh;

    // Dynamic array sizes
    private int _vertexCount;
    private int _indexCount;

    // Dynamic arrays
    private Vector3[] _vertices;
    private int[] _indices;
    private Color[] _colors;
    private Vector2[] _uv;

    // Previous frame values
    private Material _material;
    private int _segments;
    private float _radius;

    //
    //
    // PUBLIC
    //
    //

    public void Refresh()
    {
        _segments = segments;
        _radius = radius;

        // _vertexCount starts at 0, so the first call allocates the arrays for any positive
        // segment count; later calls reallocate only when segments changed.
        if (_vertexCount != _segments + 1)
        {
            RefreshArrays();
        }

        _vertices[0].x = _vertices[0].y = 0.0f;
        _colors[0] = color;

        int i = 0;
        for (int n = 1; n <= _segments; ++n)
        {
            // Refresh vertices.
            float angle = (float)n / _segments * Mathf.PI * 2.0f;
            float cos = Mathf.Cos(angle);
            float sin = Mathf.Sin(angle);
            _vertices[n].x = cos * _radius;
            _vertices[n].y = sin * _radius;
            _colors[n] = color;
            _uv[n].x = 0.0f;
            _uv[n].y = 1.0f;

            // Refresh indices.
            if (n > 1)
            {
                _indices[i] = n;
                _indices[i + 1] = n - 1;
                _indices[i + 2] = 0;
                i += 3;
            }
        }
        // The closing triangle (1, segments, 0) follows the loop's pattern with n-1 wrapped round
        // to the last vertex. For 12 segments the loop fills 33 indices and these three complete
        // all 36.
        _indices[i] = 1;
        _indices[i + 1] = _segments;
        _indices[i + 2] = 0;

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
        // Assigned as sharedMaterial, so the renderer uses the given material object itself.
        _meshRenderer.sharedMaterial = _material;

        _segments = segments;
        _radius = radius;

        Refresh();
    }

    void LateUpdate()
    {
        if (_material != material)
        {
            _material = material;
            _meshRenderer.sharedMaterial = _material;
        }

        // _colors[0] holds the colour written by the last Refresh, so it doubles as the cached
        // colour. The null test covers the case where the arrays were never allocated.
        if (
            _segments != segments ||
            _radius != radius ||
            (_colors == null || _colors[0] != color)
            )
        {
            Refresh();
        }
    }

    void OnDestroy()
    {
        // The mesh was made with new Mesh() in Awake, so it is destroyed here together with this
        // component.
        Destroy(_mesh);
    }

    /// <summary>
    /// One centre vertex plus one per segment, and three indices per fan triangle; 12 segments give
    /// 13 vertices and 36 indices.
    /// </summary>
    void RefreshArrays()
    {
        _vertexCount = _segments + 1;
        _indexCount = _segments * 3;
        _vertices = new Vector3[_vertexCount];
        _indices = new int[_indexCount];
        _colors = new Color[_vertexCount];
        _uv = new Vector2[_vertexCount];
    }
}
