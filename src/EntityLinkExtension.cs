/*
 * GameObject extensions that find, attach or reuse an EntityLink and forward Link and Unlink to
 * it.
 */
using Entitas;
using UnityEngine;


/// Extends gameObject by EntityLink.
public static class EntityLinkExtension {

	public static EntityLink GetEntityLink(this GameObject gameObject) {
		return gameObject.GetComponent<EntityLink> ();
	}

	/// <summary>
	/// Adds an EntityLink only when one is missing; an existing link that is still bound makes
	/// EntityLink.Link throw.
	/// </summary>
	public static EntityLink Link(this GameObject gameObject, Entity entity, Pool pool) {
		var entityLink = gameObject.GetEntityLink ();

		if (entityLink == null) {
			entityLink = gameObject.AddComponent<EntityLink> ();
		}
		entityLink.Link (entity, pool);

		return entityLink;
	}
	/// <summary>
	/// Expects an EntityLink to be present already, since GetEntityLink never adds one.
	/// </summary>
	public static void Unlink(this GameObject gameObject) {
		gameObject.GetEntityLink ().Unlink ();
	}
}
