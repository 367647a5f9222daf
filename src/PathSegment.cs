/*
 * Serializable path data. PathSegment holds a zone id, bezier points, position and width-vector
 * arrays, width, height and emboss values, and a material. It also holds a PathMeshSegment, which
 * keeps the holder object, the mesh, its renderer and its colliders.
 */
using System;
using UnityEngine;

[Serializable]
public struct PathMeshSegment
{
    public GameObject goHolder;
    public Mesh mesh;
    public MeshRenderer meshRenderer;
    public MeshCollider[] meshColliders;
}

[Serializable]
public struct PathSegment
{
    public Transform parent;

    public string zoneId;
    public BezPoint[] bezPoints;
    public Vector3[] positions;
    public Vector3[] widthVectors;

    public float width;
    public float heightOffset;
    public float embossWidth;
    public float embossHeightOffset;

    public Material material;

    [SerializeField]
    public PathMeshSegment meshSegment;

}
