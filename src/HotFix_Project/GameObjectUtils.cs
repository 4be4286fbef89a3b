/*
 * Helpers that create or clone scene objects under the shared game root and set their depth value.
 * The creation methods parent each new object under GameRoot.GameRootGo without keeping world
 * position, then place it. The sprite variants also fetch artwork through a manager and add a 3D
 * box collider sized to the sprite. The RefreshPos overloads set an object's z in proportion to
 * the y of its bottom edge, so z follows how high the object stands in the scene.
 */
using UnityEngine;
using System;

namespace HotFix_Project
{
	public class GameObjectUtils
	{
		/// <summary>
		/// Slope for the z offset: tan(36°) ≈ 0.7265, so each world unit of bottom-edge height adds
		/// about 0.73 to z.
		/// </summary>
		private static readonly float m_tan36 = Mathf.Tan(36 * Mathf.Deg2Rad);
		
		/// <summary>
		/// The parent is set with worldPositionStays false, then the world position is assigned, so
		/// v2 becomes the world position with z 0 whatever the root's transform is.
		/// </summary>
		public static T CreatGameObject<T>(string name, Vector2 v2) where T : UnityEngine.Component
		{
			var go = new GameObject(name);
			var t = go.AddComponent<T>();
			go.transform.SetParent(GameRoot.GameRootGo.transform,false);
            go.transform.position = v2;
			return t;
		}

		public static SpriteRenderer CreateSprite(string name, Vector2 v2, string res, Enum_Altas enumAltas)
        {
			SpriteRenderer sr = CreatGameObject<SpriteRenderer>(name, v2);
			sr.sortingOrder = 1;
			sr.drawMode = SpriteDrawMode.Sliced;
			// The enum value's name is used as the atlas key.
			ManagerBase<SpriteManager>.instance.SetSpriteRenderer(sr, enumAltas.ToString(), res);
			// The collider is sized from the renderer's size after the sprite is set, with depth
			// 1, so 3D raycasts can hit the flat sprite.
			sr.gameObject.AddComponent<BoxCollider>().size = new Vector3(sr.size.x,sr.size.y,1f);
			return sr;
		}

		public static SpriteRenderer CreateSprite(string name, Vector2 v2, string res)
        {
			SpriteRenderer sr = CreatGameObject<SpriteRenderer>(name, v2);
			sr.sortingOrder = 1;
			sr.drawMode = SpriteDrawMode.Sliced;
			// This overload takes a standalone sprite from the texture manager instead of an
			// atlas.
			sr.sprite = ManagerBase<TextureManager>.instance.GetSprite(res);
			sr.gameObject.AddComponent<BoxCollider>().size = new Vector3(sr.size.x, sr.size.y, 1f);
			return sr;
		}


		public static GameObject Instantiate(GameObject go, Vector2 v2)
        {
			// Null input is logged as an exception and returns null instead of throwing.
			if (go == null)
            {
				Debug.LogException(new System.Exception("生成Game Object为空"));
				return null;
			}

			GameObject newGo = GameObject.Instantiate(go);
			newGo.transform.SetParent(GameRoot.GameRootGo.transform,false);
			newGo.transform.position = v2;
			return newGo;
		}
		public static GameObject Instantiate(GameObject go) 
		{
			if (go == null) 
			{
				Debug.LogException(new System.Exception("生成Game Object为空"));
				return null;
			}

			GameObject newGo = GameObject.Instantiate(go);
			newGo.transform.SetParent(GameRoot.GameRootGo.transform,false);
			// Unlike the other overload, the clone is placed at the world origin.
			newGo.transform.position = Vector3.zero;
			return newGo;
		}

		public static void AddBoxCollider(MeshFilter meshFilter)
        {
			// The collider matches the mesh's local x/y extent with depth 1. Reading
			// meshFilter.mesh makes Unity create a per-object mesh instance.
			meshFilter.gameObject.AddComponent<BoxCollider>().size = new Vector3(meshFilter.mesh.bounds.size.x, meshFilter.mesh.bounds.size.y, 1f);
		}

		/// <summary>
		/// z = (y of the bottom edge) × tan36, where the bottom edge is position.y minus half the
		/// rendered height. Example: y 2 and sprite height 1 give (2 − 0.5) × 0.7265 ≈ 1.09. If no
		/// renderer is passed, the object's own SpriteRenderer is used, and nothing changes when
		/// none is found.
		/// </summary>
		public static void RefreshPos(Transform transform,  SpriteRenderer _spriteRenderer = null)
        {
			if (_spriteRenderer == null)
            {
				_spriteRenderer = transform.GetComponent<SpriteRenderer>();
			}
			if (_spriteRenderer != null && transform != null)
			{
				var h = _spriteRenderer.bounds.size.y * 0.5f;
				transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.y - h) * m_tan36);
			}
		}
		/// <summary>
		/// Same formula, but the given y replaces the transform's y as the reference height. The
		/// renderer is dereferenced without a check, so it must not be null.
		/// </summary>
		public static void RefreshPos(Transform transform, SpriteRenderer _spriteRenderer, float y)
        {
			if (transform != null)
			{
				var h = _spriteRenderer.bounds.size.y * 0.5f;
				transform.position = new Vector3(transform.position.x, transform.position.y, (y - h) * m_tan36);
			}
		}

		/// <summary>
		/// Adds the offset y to the transform's own y before subtracting half the height. Example:
		/// y 2, offset 1, height 1 give 2.5 × 0.7265 ≈ 1.82.
		/// </summary>
		public static void RefreshPos(Transform transform, float y, SpriteRenderer _spriteRenderer = null)
        {
			if (_spriteRenderer == null)
            {
				_spriteRenderer = transform.GetComponent<SpriteRenderer>();
			}
			if (_spriteRenderer != null && transform != null)
			{
				var h = _spriteRenderer.bounds.size.y * 0.5f;
				transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.y + y - h) * m_tan36);
			}
		}

		/// <summary>
		/// Mesh version: half the height comes from the local mesh bounds, so the object's scale
		/// does not enter the result.
		/// </summary>
		public static void RefreshPos(Transform transform, MeshFilter meshFilter)
        {
			if (meshFilter == null)
            {
				meshFilter = transform.GetComponent<MeshFilter>();
			}
			if (meshFilter != null && transform != null)
			{
				var h = meshFilter.mesh.bounds.size.y * 0.5f;
				transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.y - h) *m_tan36);
			}
		}


	}
}
