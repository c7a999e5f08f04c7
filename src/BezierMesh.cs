/*
 * Builds a Bezier patch from a square grid of control points (the callers pass 3x3, row by row) and
 * the UV of each control point, which are blended with the same weights. Each cell of the control
 * grid is split into `subdivisions` pieces a side, so 3x3 points with 8 subdivisions give a 17x17
 * grid of vertices. The triangles face a camera looking down +z, whichever way the rows run.
 * The same mesh is rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BezierMesh
{
    public Mesh mesh;

    public BezierMesh()
    {
        mesh = new Mesh();
        mesh.name = "Bezier Mesh (Generated)";
    }

    public void Generate(int subdivisions, List<Vector3> points, List<Vector2> uvs)
    {
        int size = (int)Math.Round(Math.Sqrt(points.Count));
        if (size < 2 || size * size != points.Count || uvs.Count != points.Count)
        {
            throw new ArgumentException("BezierMesh needs a square grid of at least 2x2 points, with one uv each.");
        }

        int segments = (size - 1) * Mathf.Max(1, subdivisions);
        int side = segments + 1;

        Vector3[] vertices = new Vector3[side * side];
        Vector2[] uv = new Vector2[side * side];
        float[] rowWeights = new float[size];
        float[] columnWeights = new float[size];

        for (int row = 0; row < side; ++row)
        {
            Bernstein((float)row / segments, rowWeights);
            for (int column = 0; column < side; ++column)
            {
                Bernstein((float)column / segments, columnWeights);

                Vector3 position = Vector3.zero;
                Vector2 coordinate = Vector2.zero;
                for (int i = 0; i < size; ++i)
                {
                    for (int j = 0; j < size; ++j)
                    {
                        float weight = rowWeights[i] * columnWeights[j];
                        position += points[i * size + j] * weight;
                        coordinate += uvs[i * size + j] * weight;
                    }
                }

                vertices[row * side + column] = position;
                uv[row * side + column] = coordinate;
            }
        }

        // Clockwise as seen from -z is the front. Decide from the corners which way the grid runs.
        Vector3 alongRow = points[size - 1] - points[0];
        Vector3 alongColumn = points[size * (size - 1)] - points[0];
        bool flip = Vector3.Cross(alongRow, alongColumn).z > 0f;

        int[] triangles = new int[segments * segments * 6];
        int t = 0;
        for (int row = 0; row < segments; ++row)
        {
            for (int column = 0; column < segments; ++column)
            {
                int a = row * side + column;
                int b = a + 1;
                int c = a + side;
                int d = c + 1;

                triangles[t++] = a;
                triangles[t++] = flip ? c : b;
                triangles[t++] = flip ? b : c;
                triangles[t++] = b;
                triangles[t++] = flip ? c : d;
                triangles[t++] = flip ? d : c;
            }
        }

        // Emptied first so the triangles never point past the vertices while they change.
        mesh.triangles = new int[0];
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }

    // The Bernstein weights of degree weights.Length - 1 at t.
    private static void Bernstein(float t, float[] weights)
    {
        int degree = weights.Length - 1;
        for (int i = 0; i <= degree; ++i)
        {
            weights[i] = Binomial(degree, i) * Mathf.Pow(t, i) * Mathf.Pow(1f - t, degree - i);
        }
    }

    private static float Binomial(int n, int k)
    {
        float result = 1f;
        for (int i = 1; i <= k; ++i)
        {
            result = result * (n - k + i) / i;
        }
        return result;
    }
}
