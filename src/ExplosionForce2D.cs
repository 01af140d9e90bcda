using UnityEngine;

/// <summary>
/// Pushes this object's Rigidbody2D away from any trigger tagged "ExplosionForce", with strength
/// falling off linearly with distance.
/// </summary>
public class ExplosionForce2D : MonoBehaviour
{
	private float Power = 15.0f;
    private float Radius = 10.0f;
	
	void Start()
	{
	}

    // 2D FORCE
    public static void AddExplosionForce (Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius)
	{
            var dir = (body.transform.position - expPosition);
            // Example: with a distance of 5 and a radius of 10, falloff is 0.5, so a call with
            // Power*100 = 1500 applies 750 along the outward direction. A distance at or beyond
            // the radius gives zero force.
            float falloff = 1 - (dir.magnitude / expRadius);
            if (falloff <= 0) {
                falloff = 0;
            }
            body.AddForce (dir.normalized * expForce * falloff);
	}

    void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("ExplosionForce"))
		{
            AddExplosionForce (this.GetComponent<Rigidbody2D>(), Power*100, col.transform.position, Radius);
        }
    }
}
