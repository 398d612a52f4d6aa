// Stand-in for ProBuilder2.Common (ProBuilder's mesh tools), with what HighlightNearestFace calls: a
// real subdivided plane whose face colours are kept, and shown once RefreshColors publishes them.
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis
    {
        Up
    }

    public static class pb_Constant
    {
        public static readonly Material DefaultMaterial = new Material { name = "Default" };
    }

    public class pb_Face
    {
        public int[] distinctIndices;
        public Material material;
    }

    public class pb_Object : Component
    {
        public pb_Face[] faces;
        public Vector3[] vertices;
        Color[] colors;

        public void SetFaceMaterial(pb_Face[] faces, Material material)
        {
            foreach (pb_Face face in faces)
            {
                face.material = material;
            }
        }

        public void SetFaceColor(pb_Face face, Color color)
        {
            foreach (int i in face.distinctIndices)
            {
                colors[i] = color;
            }
        }

        /// <summary>
        /// Builds the shown mesh, with the colours as they stand.
        /// </summary>
        public void ToMesh()
        {
            GetComponent<MeshFilter>().mesh = new Mesh { name = gameObject.name };
            RefreshColors();
        }

        /// <summary>
        /// Normals and UVs are for drawing, which is not done here.
        /// </summary>
        public void Refresh()
        {
        }

        public void RefreshColors()
        {
            GetComponent<MeshFilter>().mesh.colors = (Color[])colors.Clone();
        }

        /// <summary>
        /// A width x height plane centred on a new object, on the plane that the axis names (Up: x
        /// and z), cut into widthCuts x heightCuts faces, each with its own four vertices.
        /// </summary>
        internal static pb_Object Plane(float width, float height, int widthCuts, int heightCuts)
        {
            Vector3[] vertices = new Vector3[widthCuts * heightCuts * 4];
            pb_Face[] faces = new pb_Face[widthCuts * heightCuts];
            float w = width / widthCuts;
            float h = height / heightCuts;
            for (int row = 0; row < heightCuts; row++)
            {
                for (int column = 0; column < widthCuts; column++)
                {
                    int face = row * widthCuts + column;
                    float x = column * w - width / 2f;
                    float z = row * h - height / 2f;
                    vertices[face * 4] = new Vector3(x, 0f, z);
                    vertices[face * 4 + 1] = new Vector3(x + w, 0f, z);
                    vertices[face * 4 + 2] = new Vector3(x, 0f, z + h);
                    vertices[face * 4 + 3] = new Vector3(x + w, 0f, z + h);
                    faces[face] = new pb_Face { distinctIndices = new[] { face * 4, face * 4 + 1, face * 4 + 2, face * 4 + 3 } };
                }
            }
            GameObject go = new GameObject("pb_Plane");
            go.AddComponent<MeshFilter>();
            pb_Object pb = go.AddComponent<pb_Object>();
            pb.vertices = vertices;
            pb.faces = faces;
            pb.colors = Enumerable.Repeat(Color.white, vertices.Length).ToArray();
            return pb;
        }
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>
        /// Smoothing only changes normals, which are not drawn here.
        /// </summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
        {
            return pb_Object.Plane(width, height, widthCuts, heightCuts);
        }
    }
}
