/*
 * A flat mesh from a polygon of local points (a unit quad centred on the object when fewer than three
 * are given), built onto the object's MeshFilter by BuildMesh. The polygon is filled as a fan from its
 * first point, so it should be convex. Each vertex's UV is its point turned by uvRotation degrees,
 * less uvPosition: with the unit quad, uvPosition (-0.5, -0.5) maps it onto the whole texture, and
 * uvRotation 180 with the mirrored position shows the same part upside down (see MirrorEnable).
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class PolyMesh : MonoBehaviour
{
    public List<Vector3> keyPoints = new List<Vector3>();
    public float uvRotation;
    public Vector2 uvPosition = new Vector2(-0.5f, -0.5f);

    public void Start()
    {
        BuildMesh();
    }

    public void BuildMesh()
    {
        List<Vector3> points = keyPoints;
        if (points == null || points.Count < 3)
        {
            points = new List<Vector3>
            {
                new Vector3(-0.5f, -0.5f, 0f),
                new Vector3(-0.5f, 0.5f, 0f),
                new Vector3(0.5f, 0.5f, 0f),
                new Vector3(0.5f, -0.5f, 0f)
            };
        }

        Vector3[] vertices = points.ToArray();
        Vector2[] uv = new Vector2[vertices.Length];
        Quaternion rotation = Quaternion.Euler(0f, 0f, uvRotation);
        for (int i = 0; i < vertices.Length; ++i)
        {
            uv[i] = (Vector2)(rotation * new Vector3(vertices[i].x, vertices[i].y, 0f)) - uvPosition;
        }

        // Clockwise as seen from -z is the front: a counter-clockwise polygon is filled the other way.
        float area = 0f;
        for (int i = 0; i < vertices.Length; ++i)
        {
            Vector3 a = vertices[i];
            Vector3 b = vertices[(i + 1) % vertices.Length];
            area += a.x * b.y - b.x * a.y;
        }
        bool flip = area > 0f;

        int[] triangles = new int[(vertices.Length - 2) * 3];
        for (int i = 1; i < vertices.Length - 1; ++i)
        {
            int t = (i - 1) * 3;
            triangles[t] = 0;
            triangles[t + 1] = flip ? i + 1 : i;
            triangles[t + 2] = flip ? i : i + 1;
        }

        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter == null)
        {
            filter = gameObject.AddComponent<MeshFilter>();
        }

        Mesh mesh = filter.mesh;
        mesh.triangles = new int[0];
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }
}
