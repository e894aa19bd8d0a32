/*
 * Checks the effects of a death and the geometry of the procedural meshes. The death test mutes
 * audio before launch, plays until the player dies, and checks the sounds at volume 0, a growing
 * explosion ring, the particles and shake being gone, and the camera back at y 1.5. It then parses
 * the screenshot as a PNG by hand. The mesh test checks counts, index range and winding, before
 * and after a field change.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

public class EffectsTests {
	[Fact]
	public void DeathPlaysMutedExplodesShakesTheCameraBackToRestAndLeavesAScreenshot() {
		Session.Launch(() => Globals.IsAudioMuted = true);
		// Deleting the screenshot first proves that the file read later was written by this death.
		File.Delete(Globals.ImageSharePath);
		string heard = Session.Play("tap", "wait 1");
		Assert.Matches("Heard: jump[12] at volume 0\n", heard);
		Assert.Contains("Heard: land at volume 0\n", heard);

		RingMesh explosion = null;
		// Polls in 0.02 s steps until any RingMesh exists; output keeps accumulating in heard, so
		// sounds printed while polling still count at the later asserts.
		while(explosion == null) {
			heard += Session.Play("wait 0.02");
			explosion = Array.Find(UnityEngine.Object.FindObjectsOfType<RingMesh>(), ring => true);
		}
		float radius = OuterRadius(explosion);
		Session.Play("wait 0.1");
		Assert.True(OuterRadius(explosion) > radius);

		heard += Session.Play("wait 1");
		Assert.Contains("Heard: death at volume 0\n", heard);
		Assert.Contains("Heard: explosion at volume 0\n", heard);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<SimpleParticle>());
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ShakeObject>());
		Assert.Equal(1.5f, Camera.main.transform.position.y, 4);

		// A real PNG of the screen's size, its first pixel (behind the row's filter byte) the background colour.
		byte[] png = File.ReadAllBytes(Globals.ImageSharePath);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
		// The 8-byte signature, the 4-byte chunk length and the "IHDR" type put width at offset 16
		// and height at 20, both big-endian.
		Assert.Equal(Screen.width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
		Assert.Equal(Screen.height, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
		byte[] firstPixel = new byte[4];
		// The signature (8) plus the whole IHDR chunk (4 + 4 + 13 + 4 = 33) plus the next chunk's
		// length and type (8) give 41, where zlib data starts if IDAT follows IHDR; 4 bytes are
		// the filter byte and one RGB pixel.
		new ZLibStream(new MemoryStream(png, 41, png.Length - 41), CompressionMode.Decompress).ReadExactly(firstPixel);
		Color background = Camera.main.backgroundColor;
		Assert.Equal(new byte[] { (byte)(background.r * 255f), (byte)(background.g * 255f), (byte)(background.b * 255f) }, firstPixel[1..]);
	}

	[Fact]
	public void MeshesHoldTheirVerticesAndTrianglesAndRefreshAfterAChange() {
		Session.Launch();
		CircleMesh circle = new GameObject("Circle").AddComponent<CircleMesh>();
		RectangleMesh rectangle = new GameObject("Rectangle").AddComponent<RectangleMesh>();
		RingMesh ring = new GameObject("Ring").AddComponent<RingMesh>();
		// 36 indices make 12 triangles and 192 make 64; each count is checked together with range
		// and winding.
		AssertMesh(circle, 13, 36);
		AssertMesh(rectangle, 4, 6);
		AssertMesh(ring, 64, 192);

		circle.segments = 20;
		circle.radius = 2f;
		rectangle.width = 3f;
		ring.color = Color.black;
		Session.Play("wait 0.02");
		// After the change, 20 segments give 21 vertices and 60 indices; vertex 20 lies at x 2,
		// the new radius, and width 3 puts vertex 2 at x 1.5, half the width.
		Assert.Equal(2f, AssertMesh(circle, 21, 60).vertices[20].x, 4);
		Assert.Equal(1.5f, AssertMesh(rectangle, 4, 6).vertices[2].x);
		Assert.Equal(Color.black, AssertMesh(ring, 64, 192).colors[63]);
	}

	private static float OuterRadius(RingMesh ring) {
		return ring.GetComponent<MeshFilter>().mesh.vertices[1].x;
	}

	/// <summary>
	/// Checks the counts, and that every triangle points at a vertex that is there and is wound
	/// clockwise, as the others, so that none is culled.
	/// </summary>
	private static Mesh AssertMesh(Component meshObject, int vertexCount, int indexCount) {
		Mesh mesh = meshObject.GetComponent<MeshFilter>().mesh;
		Assert.Equal(vertexCount, mesh.vertices.Length);
		Assert.Equal(indexCount, mesh.triangles.Length);
		Assert.All(mesh.triangles, index => Assert.InRange(index, 0, vertexCount - 1));
		for(int i = 0; i < indexCount; i += 3) {
			Vector3 a = mesh.vertices[mesh.triangles[i]];
			Vector3 b = mesh.vertices[mesh.triangles[i + 1]];
			Vector3 c = mesh.vertices[mesh.triangles[i + 2]];
			// This is the z of (b - a) × (c - a); a negative value means clockwise with y up. For
			// a (0,0), b (0,1), c (1,0): 0·0 − 1·1 = −1.
			Assert.True((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x) < 0f, "triangle " + i / 3 + " is wound anticlockwise");
		}
		return mesh;
	}
}
