/*
 * Adds a new collider to a target GameObject, matching a source box, sphere or capsule collider.
 * It copies the shape, physics material, enabled flag and trigger flag. Any other collider type,
 * such as a mesh collider, is skipped and nothing is added.
 */
using UnityEngine;

public class ColliderHelper {

	public static void CopyColliderTo (Collider source, GameObject target) {
		if (source is BoxCollider) {
			CopyColliderTo(source as BoxCollider, target);
		} else if (source is SphereCollider) {
			CopyColliderTo(source as SphereCollider, target);
		} else if (source is CapsuleCollider) {
			CopyColliderTo(source as CapsuleCollider, target);
		}
	}

	private static void CopyColliderTo(BoxCollider collider, GameObject target) {
		BoxCollider c = target.AddComponent<BoxCollider>();
		c.center = collider.center;
		// Box size is copied through extents, which are half of the size on each axis.
		c.extents = collider.extents;
		c.sharedMaterial = collider.sharedMaterial;
		c.enabled = collider.enabled;
		c.isTrigger = collider.isTrigger;

	}

	private static void CopyColliderTo(SphereCollider collider, GameObject target) {
		SphereCollider c = target.AddComponent<SphereCollider>();
		c.center = collider.center;
		c.radius = collider.radius;
		c.sharedMaterial = collider.sharedMaterial;
		c.enabled = collider.enabled;
		c.isTrigger = collider.isTrigger;
		
	}

	private static void CopyColliderTo(CapsuleCollider collider, GameObject target) {
		CapsuleCollider c = target.AddComponent<CapsuleCollider>();
		c.center = collider.center;
		// direction is the capsule's axis index: 0 for X, 1 for Y and 2 for Z.
		c.direction = collider.direction;
		c.height = collider.height;
		c.radius = collider.radius;
		c.sharedMaterial = collider.sharedMaterial;
		c.enabled = collider.enabled;
		c.isTrigger = collider.isTrigger;
		
	}
}
