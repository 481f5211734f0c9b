/*
 * Builds a two-bone skinned quad in code and plays a clip that moves its lower bone. The mesh is a
 * 2 by 5 rectangle; the bottom two vertices follow bone Lower and the top two follow bone Upper,
 * each with full weight.
 */
using UnityEngine;

public class TestBones : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.AddComponent<Animation>();
		base.gameObject.AddComponent<SkinnedMeshRenderer>();
		SkinnedMeshRenderer skinRenderer = base.GetComponent<SkinnedMeshRenderer>();
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(-1f, 5f, 0f), new Vector3(1f, 5f, 0f) };
		mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
		// Two triangles, 0-1-2 and 1-3-2, cover the quad.
		mesh.triangles = new int[] { 0, 1, 2, 1, 3, 2 };
		mesh.RecalculateNormals();
		skinRenderer.material = new Material(Shader.Find("Diffuse"));
		BoneWeight[] boneWeight = new BoneWeight[4];
		boneWeight[0].boneIndex0 = 0;
		boneWeight[0].weight0 = 1f;
		boneWeight[1].boneIndex0 = 0;
		boneWeight[1].weight0 = 1f;
		boneWeight[2].boneIndex0 = 1;
		boneWeight[2].weight0 = 1f;
		boneWeight[3].boneIndex0 = 1;
		boneWeight[3].weight0 = 1f;
		mesh.boneWeights = boneWeight;
		Transform[] bones = new Transform[2];
		Matrix4x4[] bindPoses = new Matrix4x4[2];
		bones[0] = new GameObject("Lower").transform;
		bones[0].parent = base.transform;
		bones[0].localRotation = Quaternion.identity;
		bones[0].localPosition = Vector3.zero;
		// The bind pose maps mesh space into the bone's local space; Lower sits at the origin.
		bindPoses[0] = bones[0].worldToLocalMatrix * base.transform.localToWorldMatrix;
		bones[1] = new GameObject("Upper").transform;
		bones[1].parent = base.transform;
		bones[1].localRotation = Quaternion.identity;
		bones[1].localPosition = new Vector3(0f, 5f, 0f);
		// Upper sits 5 units up, matching the top vertices' y, so they start where they were
		// built.
		bindPoses[1] = bones[1].worldToLocalMatrix * base.transform.localToWorldMatrix;
		mesh.bindposes = bindPoses;
		skinRenderer.bones = bones;
		skinRenderer.sharedMesh = mesh;
		AnimationCurve animationCurve = new AnimationCurve()
		{
			keys = new Keyframe[] { new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 3f, 0f, 0f), new Keyframe(2f, 0f, 0f, 0f) }
		};
		AnimationClip animationClip = new AnimationClip();
		// Drives Lower's local z from 0 to 3 at one second and back to 0 at two seconds, carrying
		// the bottom edge with it.
		animationClip.SetCurve("Lower", typeof(Transform), "m_LocalPosition.z", animationCurve);
		base.animation.AddClip(animationClip, "test");
		base.animation.Play("test");
	}
}
