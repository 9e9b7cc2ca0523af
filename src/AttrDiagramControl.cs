/*
 * Builds a filled radar polygon as a Mesh. Init places one vertex per axis on a circle plus a
 * center vertex and joins them into a triangle fan. SetValue then moves one axis vertex along its
 * spoke by a fraction of the radius and drops a point marker there. Init must run first, since
 * SetValue reuses its angle step, vertex array and mesh; refreshPanel asks the parent UIPanel to
 * redraw.
 */
using UnityEngine;

public class AttrDiagramControl : MonoBehaviour
{
    /// <summary>
    /// 点的个数
    /// </summary>
    private int _pointCount = 3;
    private float _radius = 2;
    private MeshFilter _meshFilter;
    private float deltaDegree;
    private Vector3[] m_Vertices;
    private int[] m_Indices;
    private Vector3[] m_Normals;
    private Vector2[] m_UVs;
    private Mesh _mesh;
    private GameObject pointGo;
    private UIPanel parentPanel;
    void Awake()
    {
    }

    public void Init(int count, float radius)
    {
        // Markers added by earlier SetValue calls are children of this object and are removed
        // here, even when the count check below rejects the call.
        NGUITools.ClearChildren(gameObject.transform, false);

        if (_meshFilter == null)
        {
            _meshFilter = GetComponent<MeshFilter>();
        }

        if (count < 3)
        {
            GameDebug.Log("set count error");
            return;
        }

        _radius = radius;
        _pointCount = count;
        // Angle between neighbouring axes: 5 points gives 2π/5 ≈ 1.257 rad, so vertex i sits at
        // angle i × 1.257 measured from +x.
        deltaDegree = Mathf.PI * 2 / _pointCount;
        float tempDegree = 0;

        // The extra slot at index _pointCount is never written by the loop below. It keeps its
        // default (0,0,0) and serves as the shared center of every triangle.
        m_Vertices = new Vector3[_pointCount + 1];
        m_Indices = new int[_pointCount * 3];
        m_Normals = new Vector3[_pointCount + 1];
        m_UVs = new Vector2[_pointCount + 1];

        //顶点
        m_Vertices[_pointCount - 1].x = 0;
        m_Vertices[_pointCount - 1].y = 0;
        m_Vertices[_pointCount - 1].z = 0;

        for (int i = 0; i < _pointCount; i++)
        {
            m_Vertices[i].x = _radius * Mathf.Cos(tempDegree);
            m_Vertices[i].y = _radius * Mathf.Sin(tempDegree);
            m_Vertices[i].z = 0;
            tempDegree += deltaDegree;
        }

        //面
        int idx = 0;
        // Each triangle is (i, center, i+1) with wrap-around; for 3 points the indices are 0,3,1
        // then 1,3,2 then 2,3,0.
        for (int i = 0; i < _pointCount * 3; i += 3)
        {
            m_Indices[i + 0] = idx;
            m_Indices[i + 1] = _pointCount;
            idx = (idx + 1) % _pointCount;
            m_Indices[i + 2] = idx;
        }

        //法线
        for (int i = 0; i < _pointCount + 1; i++)
        {
            m_Normals[i].x = 0;
            m_Normals[i].y = 0;
            m_Normals[i].z = -1;
            m_UVs[i] = new Vector2(0, 0);
        }

        _mesh = new Mesh();
        _mesh.vertices = m_Vertices;
        _mesh.triangles = m_Indices;
        _mesh.normals = m_Normals;
        _mesh.uv = m_UVs;

        if (_meshFilter != null)
        {
            _meshFilter.mesh = _mesh;
        }
    }

    public void SetValue(int pointIndex, float value)
    {
        // Uses the same angle as Init but scales the radius: radius 2 and value 0.6 put the vertex
        // 1.2 units out. Each call adds a new marker, so calling twice for one index leaves two
        // markers until the next Init.
        float temp = pointIndex * deltaDegree;
        m_Vertices[pointIndex].x = _radius * value * Mathf.Cos(temp);
        m_Vertices[pointIndex].y = _radius * value * Mathf.Sin(temp);

        if (pointGo == null)
            pointGo = (GameObject)GameAssetCache.LoadPrefab("Prefabs/AttrDiagram/AttrDiagramPoint", false, true, true);
        GameObject tempGo = NGUITools.AddChild(this.gameObject, pointGo);
        tempGo.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        tempGo.transform.localPosition = new Vector3(m_Vertices[pointIndex].x, m_Vertices[pointIndex].y, 0);

        _mesh.vertices = m_Vertices;
        if (_meshFilter != null)
        {
            _meshFilter.mesh = _mesh;
        }
    }

    public void refreshPanel()
    {
        // The parent panel is looked up once and cached; if the parent has none, the lookup
        // repeats on each call.
        if (parentPanel == null)
        {
            parentPanel = this.transform.parent.GetComponent<UIPanel>();
        }
        if (parentPanel != null)
        {
            parentPanel.Refresh();
        }
    }
}
