using UnityEngine;
using ProBuilder2.Common;

/// <summary>
/// Moves this object over a subdivided plane with Perlin noise and colours the plane face closest
/// to it blue each frame.
/// </summary>
public class HighlightNearestFace : MonoBehaviour
{
	pb_Object target;

	public float travel = 50f;
	public float speed = .2f;

	pb_Face nearest;

	void Start()
	{
		// Builds a 25 x 25 subdivided plane with sides of length travel. Offsetting it by half of
		// travel lines it up with the target's 0..travel range.
		target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);
		target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
		target.transform.position = new Vector3(travel * .5f, 0f, travel * .5f);
		target.ToMesh();
		target.Refresh();

		Camera cam = Camera.main;
		cam.transform.position = new Vector3(25f, 40f, 0f);
		cam.transform.localRotation = Quaternion.Euler(new Vector3(65f, 0f, 0f));
	}

	void Update()
	{
		/* Move target with Pearlin noise */
		float delta = Time.time * speed;
		// PerlinNoise returns roughly 0..1, so with travel 50 the target wanders about 0..50 on x
		// and z at a fixed height of 2.
		Vector3 movingTarget = new Vector3(Mathf.PerlinNoise(delta, delta) * travel, 2f, Mathf.PerlinNoise(delta + 1f, delta + 1f) * travel);
		transform.position = movingTarget;
		// The target still moves when the mesh is missing; only the highlighting is skipped.
		if (target == null)
		{
			Debug.LogWarning("Missing the ProBuilder Mesh target!");
			return;
		}

		// transform the world space to the objects local space
		Vector3 movingTarget_relative = target.transform.InverseTransformPoint(transform.position);

		/* if we have previously found a nearest face, revert it's color back to the normal color */
		if (nearest != null)
			target.SetFaceColor(nearest, Color.white);

		int len = target.faces.Length;
		float nearestDistance = Mathf.Infinity;
		// Starting from face 0 means the plane must have at least one face.
		nearest = target.faces[0];

		for (int i = 0; i < len; i++)
		{
			// get the center point of the face
			Vector3 center = FaceCenter(target, target.faces[i]);

			// use Vector3.Distance (Euclidian) to say how far from the movingTarget the face is
			float dst = Vector3.Distance(movingTarget_relative, center);

			// if this face is closer, save it as the closest face
			if (dst < nearestDistance)
			{
				nearestDistance = dst;

				nearest = target.faces[i];
			}
		}

		/* highlight the nearest face */
		target.SetFaceColor(nearest, Color.blue);

		// Colour changes made by SetFaceColor reach the rendered mesh only after this call.
		target.RefreshColors();
	}

	/// <summary>
	/// Averages the face's distinct vertices in local space, so vertices shared by its triangles
	/// are counted once. With no indices the result is NaN.
	/// </summary>
	Vector3 FaceCenter(pb_Object pb, pb_Face face)
	{
		Vector3[] vertices = pb.vertices;
		Vector3 center = Vector3.zero;

		foreach (int i in face.distinctIndices)
		{
			center.x += vertices[i].x;
			center.y += vertices[i].y;
			center.z += vertices[i].z;
		}

		float len = face.distinctIndices.Length;

		center.x /= len;
		center.y /= len;
		center.z /= len;

		return center;
	}
}
