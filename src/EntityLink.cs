using System;
using Entitas;
using UnityEngine;


/// Adds Entity reference to every GameObject representation having it as a property of the UX/representation.
/// Marker/Tagging for our MonoBehaviour-based approach to link our Entitas Entities with UX-Elements.
public class EntityLink : MonoBehaviour {


	#region Properties

	Entity _entity;
	Pool _pool;

	public Entity entity { get { return _entity; }}
	public Pool pool { get { return _pool; } }

	#endregion


	#region Editor

	public void Link(Entity entity, Pool pool) {
		if (_entity != null) {
			throw new Exception ("EntityLink is already linked to " + _entity + "!");
		}

		_entity = entity;
		_pool = pool;
		_entity.Retain (this);
	}

	public void Unlink() {
		if (_entity == null) {
			throw new Exception ("EntityLink is already unlinked!");
		}

		_entity.Release (this);
		_entity = null;
		_pool = null;
	}

	#endregion

}
