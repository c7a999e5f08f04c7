/*
 * Builds a rug holder and a beater, then steps until the rug's cloth exists. It presses on the
 * beater for 100 frames while tracking the furthest any mesh vertex moves from its rest shape.
 * After release, it checks that the beater is back at its exact start pose and that the first
 * cloth points are near where they rested.
 */
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

// Rug beating — a rug hangs from its top row (CUSTOM_Rug with Prefab_Rug) and the beater swung by the player's press
// knocks its mesh about; let go, the beater goes back and the rug still hangs from its line.
public class RugTests : WorldTest
{
    [Fact]
    public void HoldingTheRugBeaterSwingsItIntoTheHangingRug()
    {
        CUSTOM_Rug rug = null;
        CUSTOM_HitByRugBeater beater = null;
        Host.Build(() =>
        {
            InputCamera(6);
            Audio();
            rug = new GameObject("Rug Holder").AddComponent<CUSTOM_Rug>();
            rug.transform.position = new Vector3(0, 2, 0);
            rug.Size = new Vector2(2, 2);
            GameObject beaterObject = new GameObject("Rug Beater");
            beaterObject.transform.position = new Vector3(3, -2, 0);
            BoxCollider2D shape = beaterObject.AddComponent<BoxCollider2D>();
            shape.size = new Vector2(0.6f, 4);
            // A height of 4 with offset (0, 2) makes the shape span y -2..2 from the beater's
            // origin at -2, and x 2.7..3.3. The press at (3, -1.5) lands on it near its lower end.
            shape.offset = new Vector2(0, 2);
            beaterObject.AddComponent<PressGesture>();
            beaterObject.AddComponent<ReleaseGesture>();
            beater = beaterObject.AddComponent<CUSTOM_HitByRugBeater>();
            beater.snapToStartPosition = true;
        });
        Host.StepSeconds(2);
        BlanketController cloth = rug.GetComponentInChildren<BlanketController>();
        // ConvertAll copies the Vector3 values, so later comparisons are against the positions at
        // rest.
        Vector3[] rest = System.Array.ConvertAll(cloth.Points, p => p.transform.position);
        Mesh mesh = cloth.GetComponent<MeshFilter>().mesh;
        Assert.Equal(121, mesh.vertices.Length);
        // Mesh.vertices returns a new array on each read, so restMesh stays a snapshot while the
        // mesh changes.
        Vector3[] restMesh = mesh.vertices;

        Host.SetMouse(ScreenPoint(new Vector2(3, -1.5f)), true);
        float bent = 0f;
        for (int frame = 0; frame < 100; frame++)
        {
            Host.Step();
            Vector3[] vertices = mesh.vertices;
            for (int v = 0; v < restMesh.Length; v++)
            {
                // This keeps the largest displacement of any vertex across all frames, so a single
                // strong hit is enough to pass.
                bent = Mathf.Max(bent, (vertices[v] - restMesh[v]).magnitude);
            }
        }
        Assert.True(bent > 0.5f, "bent " + bent);

        Host.SetMouse(ScreenPoint(new Vector2(3, -1.5f)), false);
        Host.StepSeconds(1);
        // With snapToStartPosition set, the beater must have exactly rotation 0 and position (3,
        // -2, 0) one second after release.
        Assert.Equal(0f, beater.transform.eulerAngles.z);
        Assert.Equal(new Vector3(3, -2, 0), beater.transform.position);
        for (int i = 0; i < 3; i++)
        {
            // The first three cloth points must be within 0.2 of their rest positions.
            Assert.True((cloth.Points[i].transform.position - rest[i]).magnitude < 0.2f, i + " at " + cloth.Points[i].transform.position);
        }
        Assert.Empty(Host.Errors);
    }
}
