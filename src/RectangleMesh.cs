/*
 * Draws a solid rectangle of the given size, centred on the object, as a four-vertex mesh. Awake
 * creates any missing renderer and filter, allocates fixed-size arrays and builds the mesh.
 * LateUpdate rebuilds it only when width, height or color change, and reassigns the material when
 * that field changes.
 */
using UnityEngine;

public class RectangleMesh : MonoBehaviour
{
    public float width = 1.0f;
    public float height = 1.0f;
    public Color color = Color.white;

    public Material material;

    private MeshRenderer _meshRenderer;
    private MeshFilter _meshFilter;
    private Mesh _mesh;

    private float _width;
    private float _height;

    private Material _previousFrameMaterial;

    private Vector3[] _vertices;
    private int[] _indices;
    private Color[] _colors;

    //
    //
    // PUBLIC
    //
    //

    public void Refresh()
    {
        _width = width;
        _height = height;

        float x = _width * 0.5f;
        float y = _height * 0.5f;

        // Corners run bottom-left, top-left, top-right, bottom-right. With width 2 and height 1
        // they are (±1, ±0.5).
        _vertices[0].x = -x; _vertices[0].y = -y;
        _vertices[1].x = -x; _vertices[1].y = y;
        _vertices[2].x = x; _vertices[2].y = y;
        _vertices[3].x = x; _vertices[3].y = -y;

        // Two triangles, 0-1-2 and 2-3-0, share the diagonal from corner 0 to corner 2.
        _indices[0] = 0;
        _indices[1] = 1;
        _indices[2] = 2;
        _indices[3] = 2;
        _indices[4] = 3;
        _indices[5] = 0;

        for (int n = 0; n < 4; ++n)
        {
            _colors[n] = color;
        }

        _mesh.Clear();
        _mesh.vertices = _vertices;
        _mesh.triangles = _indices;
        _mesh.colors = _colors;
        _mesh.RecalculateBounds();
        _mesh.RecalculateNormals();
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

        // The arrays must exist before Refresh writes into them, and they are never resized.
        _vertices = new Vector3[4];
        _indices = new int[6];
        _colors = new Color[4];

        _width = width;
        _height = height;

        _previousFrameMaterial = material;

        _meshRenderer.sharedMaterial = material;
        Refresh();
    }

    void LateUpdate()
    {
        if (_previousFrameMaterial != material)
        {
            _previousFrameMaterial = material;
            _meshRenderer.sharedMaterial = material;
        }

        // _colors[0] holds the colour used by the last Refresh, so it serves as the cached colour.
        if (_width != width || _height != height || _colors[0] != color)
        {
            Refresh();
        }
    }

    void OnDestroy()
    {
        // The mesh was created at runtime in Awake, so it is destroyed with this component.
        Destroy(_mesh);
    }
}
