/*
 * Checks the demo scene and the analytics setup by starting the example host through Game and
 * reading live engine objects. One test picks out the plane's faces whose vertices are all blue,
 * waits, and checks that the single blue face has moved to sit under the target. The other checks
 * that starting a game replaces the analytics session with a new verbose, crash-reporting builder.
 */
using System.Linq;
using FlurrySDK;
using ProBuilder2.Common;
using UnityEngine;
using Xunit;

public class DemoTests
{
    /// <summary>
    /// Reads the mesh's vertex colours and keeps faces whose distinct indices all map exactly to
    /// Color.blue; a face with even one other colour is left out.
    /// </summary>
    static pb_Face[] Blue(pb_Object plane)
    {
        Color[] shown = plane.GetComponent<MeshFilter>().mesh.colors;
        return plane.faces.Where(face => face.distinctIndices.All(i => shown[i].Equals(Color.blue))).ToArray();
    }

    [Fact]
    public void TheFaceNearestTheTargetIsTheOneBlueFace()
    {
        Game.Start("", "Demo");
        pb_Object plane = Engine.Live<pb_Object>().Single();
        Transform target = Engine.Live<HighlightNearestFace>().Single().transform;
        // 625 is 25 by 25: face centres 2 apart from -24 to 24 give 25 per axis.
        Assert.Equal(625, plane.faces.Length);

        pb_Face before = Blue(plane).Single();
        Game.Do("wait 2");
        pb_Face now = Blue(plane).Single();
        // The highlight must have moved to a different face during the two seconds, so the target
        // has to move.
        Assert.NotSame(before, now);

        // Face centres lie 2 apart from -24 to 24 around the plane's centre at (25, 0, 25).
        Vector3 centre = new Vector3(0f, 0f, 0f);
        foreach (int i in now.distinctIndices)
        {
            // Each of the four distinct vertices is weighted 0.25, so their sum is the face
            // centre; a face with another count of distinct indices would not average this way.
            centre = centre + plane.vertices[i] * 0.25f;
        }
        // Vertices are in the plane's local space, so the target is converted too; ±1 is half the
        // 2-unit spacing, meaning no other face centre is nearer.
        Vector3 local = plane.transform.InverseTransformPoint(target.position);
        Assert.InRange(local.x - centre.x, -1f, 1f);
        Assert.InRange(local.z - centre.z, -1f, 1f);
    }

    [Fact]
    public void GameStartBuildsTheAnalyticsSession()
    {
        // The previous builder is kept so the test can prove that Start builds a new one rather
        // than reusing it.
        Flurry.Builder before = Flurry.session;
        Game.Start("HaveCar0=1");

        Assert.NotSame(before, Flurry.session);
        Assert.Equal("YOUR_FLURRY_API_KEY", Flurry.session.apiKey);
        Assert.True(Flurry.session.crashReporting);
        Assert.True(Flurry.session.logEnabled);
        Assert.Equal(Flurry.LogLevel.VERBOSE, Flurry.session.logLevel);
    }
}
